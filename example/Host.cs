using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the host's part that Unity does for the game: lays out the build's scenes in code, the way the
/// game's scenes would, and drives frames from typed steps. Art is a blank placeholder.
/// </summary>
public static class Host {

	/// <summary>
	/// Registers the build's scenes: 0 the main menu, 1 the level.
	/// </summary>
	public static void Register() {
		SceneManager.build.Clear();
		SceneManager.build.Add(("MainMenu", MainMenu));
		SceneManager.build.Add(("Level", Level));
	}

	/// <summary>
	/// Loads the scene at the end of one frame, then runs the scene's first frame.
	/// </summary>
	public static void Load(int buildIndex) {
		SceneManager.LoadScene(buildIndex);
		EngineLoop.Step();
		EngineLoop.Step();
	}

	/// <summary>
	/// One step: "click METHOD" presses a UI button and runs its frame and the next; otherwise
	/// "[N] [KEY ...] [X,Y]" runs N frames holding the keys, with the mouse at screen pixel X,Y.
	/// </summary>
	public static void Play(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "click") {
			Click(words[1]);
			return;
		}
		int frames = 1;
		HashSet<KeyCode> keys = new HashSet<KeyCode>();
		foreach (string word in words) {
			string[] xy = word.Split(',');
			if (xy.Length == 2) {
				Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
			} else if (int.TryParse(word, out int n)) {
				frames = n;
			} else {
				keys.Add(Enum.Parse<KeyCode>(word, true));
			}
		}
		Input.keys = keys;
		for (int i = 0; i < frames; i++) {
			EngineLoop.Step();
		}
	}

	/// <summary>
	/// Calls the method on the first behaviour of the active scene that has it, as a button's OnClick.
	/// </summary>
	static void Click(string method) {
		foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) {
			MethodInfo m = b.GetType().GetMethod(method, Type.EmptyTypes);
			if (m != null) {
				m.Invoke(b, null);
				EngineLoop.Step();
				EngineLoop.Step();
				return;
			}
		}
		Console.WriteLine("no button calls " + method);
	}

	/// <summary>
	/// The active scene, each slime, enemy and active Text, and the camera, a line each.
	/// </summary>
	public static void Report() {
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
		foreach (SlimeController s in Object.FindObjectsOfType<SlimeController>()) {
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  slime {0} biomass {1:F1} at {2}", s.gameObject.name, s.biomass, s.transform.position));
		}
		foreach (EnemyBehavior e in Object.FindObjectsOfType<EnemyBehavior>()) {
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  enemy {0} health {1:F1} item health {2:F1} at {3}", e.gameObject.name, e.health, e.itemHealth, e.transform.position));
		}
		foreach (Text t in Object.FindObjectsOfType<Text>()) {
			Console.WriteLine("  text " + t.gameObject.name + " \"" + t.text.Replace("\n", "\\n") + "\" at " + t.transform.position);
		}
		Camera cam = Camera.main;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  camera at {0} size {1:F2}", cam.transform.position, cam.orthographicSize));
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		g.transform.parent = parent;
		return g;
	}

	static Text MakeText(GameObject g, string text = "") {
		g.AddComponent<RectTransform>();
		Text t = g.AddComponent<Text>();
		t.text = text;
		return t;
	}

	static void MakeCamera() {
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 20;
	}

	static void MainMenu() {
		MakeCamera();
		GameObject canvas = Make("Canvas");
		GameObject instructions = Make("Instructions", canvas.transform);
		MakeText(instructions, "W/A/S/D move. Left mouse slaps and eats, right mouse takes biomass from a slime. Q divides. Hold LeftShift to lead your slimes, Space to look ahead. Slimes: F slaps, E consolidates.");
		instructions.SetActive(false);
		Make("Buttons", canvas.transform).AddComponent<MainMenuButtonScript>().instructionsPanel = instructions;
	}

	/// <summary>
	/// The parts of a slime: layer 9, a unit circle, and the slap it makes.
	/// </summary>
	static T MakeSlime<T>(GameObject g, string tag, SlimeSlapBehavior slap) where T : SlimeController, new() {
		g.tag = tag;
		g.layer = 9;
		T slime = g.AddComponent<T>();
		slime.slapHitbox = slap;
		g.AddComponent<Animator>();
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<CircleCollider2D>().radius = 1;
		g.AddComponent<SpriteRenderer>();
		return slime;
	}

	/// <summary>
	/// A short-lived trigger circle that reaches a target at its maker's attack distance.
	/// </summary>
	static T MakeHitbox<T>(string name, float radius) where T : MonoBehaviour, new() {
		GameObject g = GameObject.CreatePrefab(name);
		T hitbox = g.AddComponent<T>();
		g.AddComponent<SpriteRenderer>();
		CircleCollider2D circle = g.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		circle.isTrigger = true;
		return hitbox;
	}

	static void Level() {
		SlimeSlapBehavior slap = MakeHitbox<SlimeSlapBehavior>("Slap", 2.5f);
		GameObject slash = MakeHitbox<EnemySlashBehavior>("Slash", 1.5f).gameObject;
		SlimeUnitBehavior slimePrefab = MakeSlime<SlimeUnitBehavior>(GameObject.CreatePrefab("Slime"), "Slime", slap);
		Text textPrefab = MakeText(GameObject.CreatePrefab("Biomass"));

		MakeCamera();
		SlimeManager manager = Make("SlimeManager").AddComponent<SlimeManager>();
		manager.slimePrefab = slimePrefab;
		GameObject player = Make("Player");
		PlayerController matriarch = MakeSlime<PlayerController>(player, "Player", slap);
		player.AddComponent<PlayerCameraController>();
		MakeSlime<SlimeUnitBehavior>(Make("Slime", null, 4, 0), "Slime", slap);
		foreach (Vector2 at in new[] { new Vector2(30, 5), new Vector2(-25, -15) }) {
			GameObject villager = Make("Villager", null, at.x, at.y);
			villager.tag = "Enemy";
			villager.AddComponent<VillagerBehavior>().slash = slash;
			villager.AddComponent<Animator>();
			villager.AddComponent<Rigidbody2D>();
			villager.AddComponent<CircleCollider2D>().radius = 1.5f;
		}

		GameObject canvas = Make("Canvas");
		GameObject bar = Make("Healthbar", canvas.transform);
		bar.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 30);
		bar.AddComponent<Healthbar>().subject = matriarch;
		Make("HealthbarFront", bar.transform).AddComponent<RectTransform>().sizeDelta = new Vector2(0, 30);
		MakeText(Make("HealthLabel", bar.transform));
		BiomassDisplayScript display = Make("BiomassDisplay", canvas.transform).AddComponent<BiomassDisplayScript>();
		display.manager = manager;
		display.textPrefab = textPrefab;
		GameObject panel = Make("GameOverPanel", canvas.transform);
		manager.gameOverPanel = panel.AddComponent<GameOverPanelBehavior>();
		MakeText(Make("Title", panel.transform));
		MakeText(Make("Body", panel.transform));
		MakeText(Make("Text", Make("Button", panel.transform).transform));
	}
}
