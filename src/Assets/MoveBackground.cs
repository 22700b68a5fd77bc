/*
 * While the static run flag is set, scrolls three background segments left and wraps each one to
 * the right once it passes x -17, swapping its level block for a random one. Start gathers the
 * twelve assigned prefabs into a list and seeds the three segments with the first three prefabs in
 * order. Controls sets run to start play, and points raises scrollspeed over time and resets both
 * on game over.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveBackground : MonoBehaviour {
	public GameObject background1;
	public GameObject background2;
	public GameObject background3;

	public GameObject levelblock1;
	public GameObject levelblock2;
	public GameObject levelblock3;
	public GameObject levelblock4;
	public GameObject levelblock5;
	public GameObject levelblock6;
	public GameObject levelblock7;
	public GameObject levelblock8;
	public GameObject levelblock9;
	public GameObject levelblock10;
	public GameObject levelblock11;
	public GameObject levelblock12;
	/// <summary>
	/// Start fills this in slot order, so indices 0 to 2 are levelblock1 to levelblock3.
	/// </summary>
	private List<GameObject> levelblocks = new List<GameObject>();
	/// <summary>
	/// False until Controls sets it, and Update moves nothing while it is false.
	/// </summary>
	public static bool run;
	public static float scrollspeed = 5f;
	
	// Use this for initialization
	void Start () {
		levelblocks.Add(levelblock1);
		levelblocks.Add(levelblock2);
		levelblocks.Add(levelblock3);
		levelblocks.Add(levelblock4);
		levelblocks.Add(levelblock5);
		levelblocks.Add(levelblock6);
		levelblocks.Add(levelblock7);
		levelblocks.Add(levelblock8);
		levelblocks.Add(levelblock9);
		levelblocks.Add(levelblock10);
		levelblocks.Add(levelblock11);
		levelblocks.Add(levelblock12);
		

		InstantiateGameStartHack1(background1);
		InstantiateGameStartHack2(background2);
		InstantiateGameStartHack3(background3);
	}
	
	void InstantiateGameStartHack1(GameObject background) {
		Vector3 position = background.transform.position;
		// z is set to 0, the depth at which Controls keeps the player while space is released.
		position.z = 0;
		GameObject obj = Instantiate(levelblocks[0], position, background.transform.rotation) as GameObject;
		obj.transform.parent = background.transform;
	}
	
	void InstantiateGameStartHack2(GameObject background) {
		Vector3 position = background.transform.position;
		position.z = 0;
		GameObject obj = Instantiate(levelblocks[1], position, background.transform.rotation) as GameObject;
		obj.transform.parent = background.transform;
	}
	
	void InstantiateGameStartHack3(GameObject background) {
		Vector3 position = background.transform.position;
		position.z = 0;
		GameObject obj = Instantiate(levelblocks[2], position, background.transform.rotation) as GameObject;
		obj.transform.parent = background.transform;
	}
	
	void InstantiateNewLevelblock(GameObject background) {
		Vector3 position = background.transform.position;
		position.z = 0;
		// With int arguments Random.Range leaves out the upper bound, so any index from 0 to 11
		// can be picked.
		GameObject obj = Instantiate(levelblocks[Random.Range(0, levelblocks.Count)], position, background.transform.rotation) as GameObject;
		obj.transform.parent = background.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (run) {
			Vector3 position1 = background1.transform.position;
			position1.x = position1.x - scrollspeed * Time.deltaTime;
			// A segment past -17 jumps 36 units right, e.g. -17.1 becomes 18.9, and then its old
			// children are destroyed and a new random block is made its child.
			if (position1.x < -17) {
				position1.x = position1.x + 36;
				foreach (Transform child in background1.transform) {
					Destroy(child.gameObject);
				}
				InstantiateNewLevelblock(background1);
			}
			background1.transform.position = position1;
			
			Vector3 position2 = background2.transform.position;
			position2.x = position2.x - scrollspeed * Time.deltaTime;
			if (position2.x < -17) {
				position2.x = position2.x + 36;
				foreach (Transform child in background2.transform) {
					Destroy(child.gameObject);
				}
				InstantiateNewLevelblock(background2);
			}
			background2.transform.position = position2;
			
			Vector3 position3 = background3.transform.position;
			position3.x = position3.x - scrollspeed * Time.deltaTime;
			if (position3.x < -17) {
				position3.x = position3.x + 36;
				foreach (Transform child in background3.transform) {
					Destroy(child.gameObject);
				}
				InstantiateNewLevelblock(background3);
			}
			background3.transform.position = position3;
		}
	}
}
