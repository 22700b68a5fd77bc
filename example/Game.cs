// The start: builds the scene "basic" in code, as Unity's scene file would, and plays it from
// standard input: each line is one frame of 0.1 s with the keys named on it held (up, down, space).
using System;
using UnityEngine;

public static class Game {
	public static void Main() {
		Engine.levels["basic"] = Basic;
		Engine.Load("basic");
		// ReadLine gives null at the end of input, which ends the game; an empty line is a frame
		// with no key held.
		for (string line; (line = Console.ReadLine()) != null;) {
			Engine.Frame(0.1f, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
	}

	public static void Basic() {
		Material down = new Material { name = "down" };
		GameObject player = Place("Player", -12);
		player.AddComponent<Collider>();
		// This is the same material as controls.down, so the player starts out as down.
		player.AddComponent<Renderer>().material = down;
		player.AddComponent<BlockTouch>();
		GameObject game = Place("Game", 0);
		Controls controls = game.AddComponent<Controls>();
		controls.player = player;
		controls.text = Text("press space");
		controls.up = new Material { name = "up" };
		controls.down = down;
		controls.startsound = new AudioClip { name = "start" };
		controls.upsound = new AudioClip { name = "up" };
		controls.downsound = new AudioClip { name = "down" };
		MoveBackground move = game.AddComponent<MoveBackground>();
		for (int i = 1; i <= 3; i++) {
			// Backgrounds go at x 0, 12 and 24. The fields are found by name, so renaming one in
			// MoveBackground makes this line throw.
			typeof(MoveBackground).GetField("background" + i).SetValue(move, Place("Background" + i, 12 * (i - 1)));
		}
		// The level block prefabs stay out of the scene: 1 to 3 are zones taller than the player can grow, the rest are cubes.
		for (int i = 1; i <= 12; i++) {
			GameObject block = new GameObject(i <= 3 ? "Levelblock" + i : "Cube");
			block.AddComponent<Collider>();
			if (i <= 3) {
				block.transform.localScale = new Vector3(10, 30, 1);
			}
			typeof(MoveBackground).GetField("levelblock" + i).SetValue(move, block);
		}
		points score = game.AddComponent<points>();
		score.guitext = Text(null);
		score.highscoretext = Text(null);
	}

	static GameObject Place(string name, float x) {
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, 0, 0);
		Engine.scene.Add(obj);
		return obj;
	}

	static GUIText Text(string text) {
		GUIText gui = Place("Text", 0).AddComponent<GUIText>();
		gui.text = text;
		return gui;
	}
}
