// Stand-in for Unity's player: builds the levels and plays them.
using System;
using System.Reflection;
using UnityEngine;

public static class Player {
	public static MonoBehaviour script;

	public static void Main() {
		Load("title");
		for (string line; (line = Console.ReadLine()) != null;) Frame(line);
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, bool collider = false, Transform parent = null) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		g.transform.parent = parent;
		if (collider) g.AddComponent<Collider>();
		return g;
	}

	static GameObject Enemy(string name, float x) {
		GameObject e = Make(name, x, 5, 8, true);
		Make("Spotlight", parent: e.transform).AddComponent<Light>();
		return e;
	}

	static GameObject Tile(string name, float x, float z) {
		GameObject t = Make(name, x, 4.4F, z, true);
		t.transform.localScale = new Vector3(3, 0.2F, 3);
		return t;
	}

	public static void Load(string level) {
		Application.objects.Clear();
		GameObject g = new GameObject(level);
		if (level == "title") script = g.AddComponent<title>();
		else if (level == "victory") script = g.AddComponent<LevelExitTrigger>();
		else if (level == "maingame") {
			maingame m = g.AddComponent<maingame>();
			m.apple = Make("apple", 0, 0, 0, true);
			m.apple.AddComponent<Rigidbody>();
			m.apple_center = Make("apple_center");
			m.desired_camera_pos = Make("desired_camera_pos", 0, 2, -5, false, m.apple_center.transform).transform;
			m.main_camera = Make("main_camera", 3, 7, -5);
			m.roll_ref = Make("roll_ref").transform;
			m.tree = Make("tree");
			m.dead_apple_prefab = Make("dead_apple");
			m.dead_apple_prefab.AddComponent<AudioSource>();
			m.scream = new AudioClip { name = "scream" };
			m.enemy1 = Enemy("enemy1", -5);
			m.enemy2 = Enemy("enemy2", 11);
			m.goal = Tile("goal", 0, 0);
			m.lava = Tile("lava", 6, 0);
			m.soil = Tile("soil", 3, 3);
			Make("sparkles", parent: m.soil.transform);
			script = m;
		}
		Call("Start");
	}

	static void Call(string method) {
		script.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(script, null);
	}

	public static void Frame(string held) {
		Input.Hold(held);
		Call("Update");
		foreach (GameObject g in Application.objects) {
			Rigidbody r = g.rigidbody;
			if (r != null) {
				Vector3 w = r.angularVelocity;
				// Objects move only by rolling: each frame they travel angular velocity times half
				// their height times deltaTime. Rigidbody velocity and gravity are ignored, unlike
				// Unity's physics.
				g.transform.position = g.transform.position + new Vector3(-w.z, 0, w.x) * (g.transform.localScale.y / 2 * Time.deltaTime);
			}
		}
		string next = Application.levelAsked;
		if (next != null) {
			Console.WriteLine("level " + next);
			Application.levelAsked = null;
			Load(next);
		}
		if (script is maingame m) {
			Console.WriteLine($"apple {m.apple.transform.position} size {m.apple.transform.localScale.x:0.00} camera {m.main_camera.transform.position}");
		}
	}
}
