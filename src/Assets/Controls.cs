/*
 * Each frame, turns arrow keys into player height changes and space into starting the run,
 * swapping between the up and down materials with a sound, and moving the player between depths.
 */
using UnityEngine;

public class Controls : MonoBehaviour {
	public GameObject player;
	private Transform playertrans;
	public GUIText text;
	public Material up;
	public Material down;
	public AudioClip startsound;
	public AudioClip upsound;
	public AudioClip downsound;
	
	// Use this for initialization
	void Start () {
		playertrans = player.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey("up")) {
			// Grows at 5 units per second of frame time, and the limit is checked before the step,
			// so the height can end slightly above 11, or slightly below 1 when shrinking.
			if (player.transform.localScale.y < 11f) {
				Vector3 scaleVec = player.transform.localScale;
				scaleVec.y = scaleVec.y + 5 * Time.deltaTime;
				player.transform.localScale = scaleVec;
			}
		}
		
		if(Input.GetKey("down")) {
			if (player.transform.localScale.y > 1f) {
				Vector3 scaleVec = player.transform.localScale;
				scaleVec.y = scaleVec.y - 5 * Time.deltaTime;
				player.transform.localScale = scaleVec;
			}
		}
		
		if (Input.GetKey("space")) {
			if (MoveBackground.run == false) {
				MoveBackground.run = true;
				text.enabled = false;
				AudioSource.PlayClipAtPoint(startsound, new Vector3(0,0,0));
			}
			// Unity gives an instanced material the " (Instance)" suffix, so this test tells which
			// material is active, and the old instance is destroyed before the swap.
			if (player.renderer.material.name.Equals("down (Instance)")) {
				Destroy(player.renderer.material);
				player.renderer.material = up;
				AudioSource.PlayClipAtPoint(upsound, new Vector3(0,0,0));
			}
			
			Vector3 vec = playertrans.position;
			// Holding space puts the player at z -1.5, and releasing it returns the player to 0.
			vec.z = -1.5f;
			playertrans.position = vec;
		} else {
			if (player.renderer.material.name.Equals("up (Instance)")) {
				Destroy(player.renderer.material);
				player.renderer.material = down;
				AudioSource.PlayClipAtPoint(downsound, new Vector3(0,0,0));
			}
			
			Vector3 vec = playertrans.position;
			vec.z = 0;
			playertrans.position = vec;
		}
	}
}
