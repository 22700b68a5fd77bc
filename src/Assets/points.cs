/*
 * Keeps the static score, multiplier and life count that the other scripts share. While running,
 * it adds to the score, speeds up scrolling every 15 seconds and shows the values. When no lives
 * are left it saves a higher score and reloads the scene.
 */
using UnityEngine;

public class points : MonoBehaviour {
    public GUIText guitext;
    public GUIText highscoretext;
	public static float score;
	public static float multiplier;
	public static int lifecount = 3;
	private float oldtime;
	
	// Use this for initialization
	void Start () {
		score = 0;
		int highscore = PlayerPrefs.GetInt("highscore");
		if (highscore > 0) {
			highscoretext.text = "highscore: " + highscore;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (MoveBackground.run) {
			// Capped at 1000, and the score then grows by 10 times the multiplier per second, e.g.
			// a multiplier of 2 adds 20 per second.
			if (multiplier > 1000) {
				multiplier = 1000;
			}
			score = score + 10 * Time.deltaTime * multiplier;
			float newtime = Time.timeSinceLevelLoad;
			if (newtime - oldtime > 15) {
				MoveBackground.scrollspeed = MoveBackground.scrollspeed + 1;
				oldtime = newtime;
				Debug.Log("speed");
			}
			guitext.text = "" + (int)score + "\n" + "multiplier: " + (int)multiplier + "\n" + "life x " + lifecount;
		}
		if (lifecount <= 0) {
			if ((int)score > PlayerPrefs.GetInt("highscore")) {
				PlayerPrefs.SetInt("highscore", (int)score);
			}
			lifecount = 3;
			MoveBackground.run = false;
			MoveBackground.scrollspeed = 5;
			Application.LoadLevel("basic");
		}
	}
}
