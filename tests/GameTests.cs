/*
 * xUnit tests that build the "basic" level through Game.Basic, drive it with Engine frame by frame
 * and check the scripts' fields, positions and texts. The constructor sets the shared static
 * fields to fixed values, reloads the level and runs one idle frame, so each script has had Start
 * before a test acts. Frame steps 0.1 s per frame with the given keys held, Find takes the first
 * matching component among the root objects only, and Children lists the objects parented under
 * one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the scripts keep their state in static fields, so the tests run one after another.
public class GameTests {
	public GameTests() {
		MoveBackground.run = false;
		MoveBackground.scrollspeed = 5;
		points.lifecount = 3;
		Engine.levels["basic"] = Game.Basic;
		Engine.Load("basic");
		Frame(1);
	}

	static void Frame(int count, params string[] keys) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(0.1f, keys);
		}
	}

	static T Find<T>() where T : Component {
		return Engine.scene.Select(obj => obj.GetComponent<T>()).First(component => component != null);
	}

	static GameObject[] Children(GameObject obj) {
		return obj.transform.Cast<Transform>().Select(child => child.gameObject).ToArray();
	}

	[Fact]
	public void ControlsChangeHeightAndSpaceStartsAndLifts() {
		Controls controls = Find<Controls>();
		Transform player = controls.player.transform;
		// From height 1, three frames give 2.5, that is 0.5 a frame; thirty more would pass 11, so
		// the next check shows a cap at 11, and thirty frames down a floor at 1.
		Frame(3, "up");
		Assert.Equal(2.5f, player.localScale.y, 3);
		Frame(30, "up");
		Assert.Equal(11f, player.localScale.y, 3);
		Frame(30, "down");
		Assert.Equal(1f, player.localScale.y, 3);
		// Only in the frame with space are the up material and z -1.5 shown; the next frame
		// without it gives back the down material and z 0.
		Frame(1, "space");
		Assert.True(MoveBackground.run);
		Assert.False(controls.text.enabled);
		Assert.Equal("up (Instance)", controls.player.renderer.material.name);
		Assert.Equal(-1.5f, player.position.z);
		Frame(1);
		Assert.Equal("down (Instance)", controls.player.renderer.material.name);
		Assert.Equal(0f, player.position.z);
	}

	[Fact]
	public void BackgroundsScrollAndWrapWithANewBlock() {
		MoveBackground move = Find<MoveBackground>();
		GameObject[] backgrounds = { move.background1, move.background2, move.background3 };
		// Each background starts with one zone block as its only child.
		Assert.Equal(new[] { "Levelblock1", "Levelblock2", "Levelblock3" }, backgrounds.Select(background => Children(background).Single().name));
		Frame(1);
		Assert.Equal(0f, move.background1.transform.position.x);
		Frame(1, "space");
		// From 0, 12 and 24, each moves by 0.5, the scroll speed 5 times the 0.1 s frame.
		Assert.Equal(new[] { -0.5f, 11.5f, 23.5f }, backgrounds.Select(background => background.transform.position.x));
		GameObject old = Children(move.background1).Single();
		// Past the left edge, the next frame replaces the child with a new block at 18.7, which
		// equals -16.8 less one 0.5 step plus 36.
		move.background1.transform.position = new Vector3(-16.8f, 0, 0);
		Frame(1, "space");
		GameObject block = Children(move.background1).Single();
		Assert.NotSame(old, block);
		Assert.Equal(18.7f, block.transform.position.x, 3);
	}

	[Fact]
	public void CubeCostsALifeAndStayingResetsHeightAndMultiplier() {
		Transform player = Find<Controls>().player.transform;
		MoveBackground move = Find<MoveBackground>();
		((GameObject)Object.Instantiate(move.levelblock4, player.position, player.rotation)).transform.parent = move.background1.transform;
		player.localScale = new Vector3(1, 5, 1);
		points.multiplier = 7;
		Frame(1);
		Assert.Equal(2, points.lifecount);
		Assert.Equal(7f, points.multiplier);
		Frame(1);
		Assert.Equal(2, points.lifecount);
		Assert.Equal(1f, player.localScale.y);
		Assert.Equal(1f, points.multiplier);
	}

	[Theory]
	[InlineData(1, 2f, 3f, 5f, 8f)]
	[InlineData(2, 1.5f, 2f, 4f, 6f)]
	[InlineData(3, 1.05f, 1.5f, 2.5f, 4f)]
	public void ZonesRaiseTheMultiplierByTheStepOfTheHeight(int zone, params float[] heights) {
		Transform player = Find<Controls>().player.transform;
		GameObject background = Engine.scene.First(obj => obj.name == "Background" + zone);
		background.transform.position = player.position;
		// steps[i] is the multiplier gain expected at height tried[i]; in zone 1, height 8 gives 1
		// + 1 = 2.
		float[] steps = { 0f, 0.2f, 0.3f, 0.4f, 1f };
		float[] tried = new[] { 1f }.Concat(heights).ToArray();
		Frame(1);
		for (int i = 0; i < tried.Length; i++) {
			points.multiplier = 1;
			player.localScale = new Vector3(1, tried[i], 1);
			Frame(1);
			Assert.Equal(1 + steps[i], points.multiplier, 3);
		}
	}

	[Fact]
	public void PointsScoreAndGameOverSavesTheHighscoreAndReloads() {
		PlayerPrefs.SetInt("highscore", 42);
		Engine.Load("basic");
		Frame(1);
		points score = Find<points>();
		Assert.Equal("highscore: 42", score.highscoretext.text);
		// With run on and multiplier 2, one 0.1 s frame adds 2 to the score.
		MoveBackground.run = true;
		points.multiplier = 2;
		Frame(1);
		Assert.Equal(2f, points.score, 3);
		Assert.Equal("2\nmultiplier: 2\nlife x 3", score.guitext.text);
		// With no lives left the next frame saves 100 plus that frame's 2 as highscore 102 and
		// resets lives, run and speed; a frame later a new points object shows the saved value.
		points.score = 100;
		points.lifecount = 0;
		MoveBackground.scrollspeed = 9;
		Frame(1);
		Assert.Equal(102, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(3, points.lifecount);
		Assert.False(MoveBackground.run);
		Assert.Equal(5f, MoveBackground.scrollspeed);
		Frame(1);
		Assert.NotSame(score, Find<points>());
		Assert.Equal("highscore: 102", Find<points>().highscoretext.text);
	}

	[Fact]
	public void PointsCapTheMultiplierSpeedUpAfter15sAndKeepAHigherHighscore() {
		PlayerPrefs.SetInt("highscore", 1000000);
		points.multiplier = 5000;
		// One 16 s frame caps 5000 at 1000; 160000 and the earlier 2 both fit 10 points a second
		// times the multiplier, and passing 15 s raises the speed from 5 to 6.
		Engine.Frame(16, "space");
		Assert.Equal(1000f, points.multiplier);
		Assert.Equal(160000f, points.score);
		Assert.Equal(6f, MoveBackground.scrollspeed);
		// A game over below the stored 1000000 leaves the highscore unchanged.
		points.lifecount = 0;
		Frame(1);
		Assert.Equal(1000000, PlayerPrefs.GetInt("highscore"));
	}
}
