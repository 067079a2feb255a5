// The start: does Unity's part for the game's scripts. It builds the scene named on the command line, wired as
// the inspector would, then runs one command a line from standard input and frames as they ask.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "0");
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	// A fresh start of the game, as Android.
	public static void Start(string scene)
	{
		// Engine state is static and outlives a scene, so each start resets the platform, clock,
		// time scale and saved prefs before building; the tests call Start once per case and rely
		// on this.
		Application.platform = RuntimePlatform.Android;
		Time.time = 0;
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
		Build(scene);
	}

	// wait N · click NAME · tap X Y · key NAME · show NAME
	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// The name is everything after the first word, so names with spaces work: "show Main
		// Camera" looks up "Main Camera". Engine.objects also holds inactive objects, so "show"
		// can report a hidden one while "click" refuses it.
		var name = line.Trim().Substring(words[0].Length).Trim();
		var go = Engine.objects.Find(o => o.name == name);
		switch (words[0])
		{
			// wait N runs N frames and returns without the extra frame that the other commands
			// take; "wait 0" runs none.
			case "wait":
				for (int i = int.Parse(name); i > 0; i--)
					Frame();
				return;
			case "tap":
				// A tap or key lasts one frame: Engine.Frame clears mouseDown and the key at its
				// end.
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				Input.mouseDown = true;
				break;
			case "key":
				Input.key = Enum.Parse<KeyCode>(name);
				break;
			// An object with no Button is clicked by tapping its own position, so Physics.Raycast
			// finds its Collider box. A Button's onClick is called directly. A non-interactable
			// Button does nothing, though a frame still runs.
			case "click" when go != null && go.activeSelf:
				var button = go.GetComponent<Button>();
				if (button == null)
				{
					Input.mousePosition = go.transform.position;
					Input.mouseDown = true;
				}
				else if (button.interactable)
					button.onClick();
				break;
			case "show" when go != null:
				Console.WriteLine($"{name} at {go.transform.position} facing {go.transform.rotation.y:F1} active {go.activeSelf}");
				return;
			// Unknown commands land here and run no frame. So do click or show on a missing name,
			// and click on an inactive object.
			default:
				Console.WriteLine("no " + line);
				return;
		}
		// Scripts see the input during this frame, through Input.GetMouseButtonDown or GetKeyDown.
		Frame();
	}

	static void Frame()
	{
		Engine.Frame();
		// LoadLevel only records the level, and the scene is rebuilt once the whole frame is over.
		// The old scene's scripts finish their frame, and the new scene's Start calls come on the
		// next frame.
		if (Application.levelToLoad is int level)
		{
			Application.levelToLoad = null;
			Build(level.ToString());
		}
	}

	static void Build(string scene)
	{
		// Clearing first drops the old scene's objects and repeating invokes. TryParse leaves
		// loadedLevel at 0 for a name that is not a number, such as "testscene".
		Engine.Clear();
		int.TryParse(scene, out Application.loadedLevel);
		switch (scene)
		{
			case "0": Menu(); break;
			case "1": Picker(); break;
			case "testscene": Make("testscene").AddComponent<testscene>(); break;
			case "effects": Effects(); break;
			// Any other name, such as "2" or "3", builds the same playing level.
			default: Level(); break;
		}
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		// GameObject's constructor adds the object to Engine.objects, so making it is enough to
		// put it in the scene.
		var go = new GameObject(name) { activeSelf = active };
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject MakeButton(string name, Action onClick)
	{
		var go = Make(name);
		go.AddComponent<Button>().onClick = onClick;
		return go;
	}

	// An object that takes mouse-downs over a 2 x 2 box.
	static GameObject MakeTarget(string name, float x, float y)
	{
		var go = Make(name, x, y);
		go.AddComponent<Collider>().size = new Vector3(2, 2, 0);
		return go;
	}

	/// <summary>
	/// The dog and the thief share this component layout and one target list, and differ only in
	/// act, z and speed.
	/// </summary>
	static MainMenuScene MakeCharacter(string name, MainMenuScene.Actions act, GameObject[] targets, float z, float speed)
	{
		var go = Make(name, 0, 0, z);
		go.AddComponent<CharacterController>();
		go.AddComponent<Animator>();
		go.AddComponent<Animation>();
		var character = go.AddComponent<MainMenuScene>();
		character.act = act;
		character.Targets = targets;
		character.speed = speed;
		return character;
	}

	static void Menu()
	{
		var menu = Make("Menu");
		menu.AddComponent<AudioSource>();
		var buttons = menu.AddComponent<MainMenuButtons>();
		buttons.touch = new AudioClip { name = "touch" };
		buttons.ExitDialoge = Make("ExitDialoge", active: false);
		buttons.play = MakeButton("play", buttons.PlayClick);
		buttons.Moreapps = MakeButton("Moreapps", buttons.MoreApps);
		buttons.rateus = MakeButton("rateus", buttons.RateUS);
		buttons.Yes = MakeButton("Yes", buttons.On_YesClick);
		buttons.No = MakeButton("No", buttons.On_Noclick);

		// Both targets lie on the z axis, 200 apart. The dog starts at z 0 and the thief 30 ahead
		// of it, and the dog's speed is twice the thief's.
		var targets = new[] { Make("Target0"), Make("Target1", 0, 0, 200) };
		var dog = MakeCharacter("Dog", MainMenuScene.Actions.Dog, targets, 0, 0.2f);
		dog.Thief = MakeCharacter("Thief", MainMenuScene.Actions.thief, targets, 30, 0.1f).transform;
		dog.Pivot = Make("Pivot").transform;

		var camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		var follow = camera.AddComponent<SmoothFollow>();
		follow.distance = 8;
		follow.height = 5;
		// The camera follows the pivot, not a character, so turning the pivot swings the view
		// round. Rotate also holds the follow, whose distance and height change as the scene runs.
		var rotate = Make("CameraPivot").AddComponent<Rotate>();
		rotate.Sf = follow;
		follow.target = rotate.transform;
	}

	static void Picker()
	{
		Make("Main Camera").AddComponent<Camera>();
		var go = Make("LevelSelection");
		go.AddComponent<AudioSource>();
		var picker = go.AddComponent<LevelSelectionScript>();
		picker.touch = new AudioClip { name = "touch" };
		picker.Images = new[] { new Sprite { name = "Level1" }, new Sprite { name = "Level2" }, new Sprite { name = "Level3" } };
		// The four 2 x 2 boxes don't overlap, so a click at one's centre hits only it.
		picker.Left = MakeTarget("Left", -5, 0);
		picker.Right = MakeTarget("Right", 5, 0);
		picker.Select = MakeTarget("Select", 0, -5);
		picker.BackButton = MakeTarget("BackButton", -8, 5);
		picker.Loading = Make("Loading", active: false);
		picker.Locks = Make("Locks", active: false);
		picker.CenterImage = Make("CenterImage").AddComponent<SpriteRenderer>();
	}

	static void Level()
	{
		var camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<GameOverScript>().GameOver = Make("GameOver", active: false);

		var player = Make("Player", 0, 0, 40);
		player.tag = "Player";
		var health = player.AddComponent<HealthManager>();
		health.HP = 30;
		health.Died = Make("Died", active: false);
		health.healthbar = new[] { Make("Bar1"), Make("Bar2"), Make("Bar3") };

		var enemy = Make("Enemy");
		enemy.AddComponent<CharacterController>();
		enemy.AddComponent<Animator>();
		enemy.AddComponent<AudioSource>();
		var script = enemy.AddComponent<EnemyScript>();
		script.Bulletposition = enemy;
		// The bullet is an inactive template that gets no Start or Update calls; Instantiate's
		// copies are active and fly.
		script.bullet = Make("Bullet", active: false);
		script.bullet.AddComponent<BulletMove>();
		script.Enemy = player.transform;
		script.Gunshotspund = new AudioClip { name = "gunshot" };
		script.waypoints = new[] { Make("Waypoint1", 20, 0, 0), Make("Waypoint2", 20, 0, 20), Make("Waypoint3", 0, 0, 20) };

		var car = Make("Car", 50, 0, 0);
		car.AddComponent<NavMeshAgent>();
		car.AddComponent<Traffic>().Targets = new[] { Make("Street1", 50, 0, 50), Make("Street2", 80, 0, 0) };
	}

	static void Effects()
	{
		var camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<SepiaToneEffect>().shader = new Shader { name = "Sepia" };
		camera.AddComponent<TwirlEffect>().shader = new Shader { name = "Twirl" };
		// Engine.Frame sends OnRenderImage to Camera.main's components in the order they were
		// added, so each frame blits through Sepia, then Twirl, then Vortex.
		camera.AddComponent<VortexEffect>().shader = new Shader { name = "Vortex" };
	}
}
