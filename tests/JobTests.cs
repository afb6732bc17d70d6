/*
 * Each test drives the levels frame by frame through Player. It loads a level, feeds strings of
 * held keys to Frame, and compares positions printed to two decimals with expected text. Player,
 * Input and Application are static, so each test starts by reloading a level and resetting input.
 */
using UnityEngine;
using Xunit;

public class JobTests {
	static maingame m;

	static void Load(string level = "maingame") {
		Player.Load(level);
		// This resets both of Input's histories. A key given to the next Run then counts as newly
		// pressed, not as one held over from an earlier test.
		Input.Hold("");
		m = Player.script as maingame;
	}

	static string Run(string held, int frames = 1) {
		for (int i = 0; i < frames; i++) Player.Frame(held);
		// This gives null when the loaded level is not maingame, because m is null then.
		return m?.apple.transform.position.ToString();
	}

	static string Place(float x, float y, float z) {
		m.apple.transform.position = new Vector3(x, y, z);
		// Two frames with nothing held let the level act on the new position before it is read
		// back.
		return Run("", 2);
	}

	/// <summary>
	/// This reads the object created most recently. Each GameObject appends itself to
	/// Application.objects when it is constructed.
	/// </summary>
	static string Newest() => Application.objects[^1].transform.position.ToString();

	[Fact]
	public void KeysLeaveTitleAndVictory() {
		foreach (string key in new[] { "Space", "Return", "Fire1" }) {
			Load("title");
			Run(key);
			Assert.IsType<maingame>(Player.script);
			Load("victory");
			Run(key);
			Assert.IsType<title>(Player.script);
		}
	}

	[Fact]
	public void AppleRollsAndGrowsAndCameraSwings() {
		Load();
		m.apple_max_size = 1.005F;
		Run("Vertical=1", 40);
		Assert.Equal("(3.33, 5.00, 0.97)", Run("Horizontal=1", 40));
		Assert.Equal(1.005F, m.apple.transform.localScale.x, 3);
		Load();
		Run("Comma", 100);
		Assert.Equal("(4.33, 7.05, -4.89)", m.main_camera.transform.position.ToString());
	}

	[Fact]
	public void KLavaAndSearchlightsKillApple() {
		Load();
		Run("Horizontal=1", 40);
		Assert.Equal("(3.00, 5.00, 0.00)", Run("K"));
		Assert.Equal(1, m.apple.transform.localScale.x, 3);
		Assert.Equal("(6.00, 5.50, 0.00)", Place(6, 5.5F, 0));
		Assert.Equal("(3.00, 5.00, 0.00)", Place(6, 5, 0));
		m.enemy1.transform.LookAt(m.apple.transform);
		Run("");
		Assert.Equal(11.31F, m.enemy1.transform.Find("Spotlight").GetComponent<Light>().range, 2);
		Assert.Equal("(3.00, 5.00, 0.00)", Newest());
	}

	[Fact]
	public void SoilPlantsOneTreeAndGoalWins() {
		Load();
		Assert.Equal("(6.00, 9.40, 3.00)", Place(3, 5, 3));
		Assert.False(m.soil.transform.Find("sparkles").gameObject.active);
		Assert.Equal("(3.00, 4.40, 3.00)", Newest());
		Assert.Equal("(3.00, 5.00, 3.00)", Place(3, 5, 3));
		Place(0, 5, 0);
		Assert.IsType<LevelExitTrigger>(Player.script);
	}
}
