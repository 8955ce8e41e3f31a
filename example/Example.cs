// The start: does the engine's part for the scripts. It builds the scene that a scene file would
// hold, runs frames, and takes the device's input from standard input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Example {
	private const string Help = @"commands (each but show runs one frame):
  mouse X Y | touch X,Y[,PHASE] ... | key NAME ... | tilt X Y Z | joystick [NAME] | stick X Y
  click X Y | set NAME N | gameover | open NAME | close NAME | visible NAME yes|no | wait N | show";

	/// <summary>
	/// Builds the scene, then reads standard input until it ends. Each line is split on spaces,
	/// runs of spaces included; the first word is the command and the rest are its arguments. The
	/// returned count of frames is then run, so "wait 3" runs three.
	/// </summary>
	public static void Main () {
		BuildScene();
		int level = Application.loadedLevel;
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			int frames = Command(words[0], words.Skip(1).ToArray());
			for (int i = 0; i < frames; i++) {
				Engine.Frame();
				// The level is checked after every frame, not once after the loop.
				// Application.LoadLevel empties the scene, so the rebuild must come before the
				// next frame runs.
				if (level != Application.loadedLevel) {
					level = Application.loadedLevel;
					BuildScene();
				}
			}
		}
	}

	// Sets the device's state; returns how many frames to run.
	private static int Command (string command, string[] args) {
		// Used where a name may hold spaces ("open Most Kills"). Runs of spaces between its words
		// become one space.
		string rest = string.Join(" ", args);
		switch (command) {
			case "mouse":
				Input.mousePosition = new Vector3(Number(args[0]), Number(args[1]), 0);
				return 1;
			case "touch":
				Touch[] touches = new Touch[args.Length];
				for (int i = 0; i < args.Length; i++) {
					string[] parts = args[i].Split(',');
					touches[i].position = new Vector2(Number(parts[0]), Number(parts[1]));
					// An explicit phase is parsed without regard to case. Without one, the finger
					// at index i is Moved if the previous list had an index i, else Began.
					// Input.touchCount still reads the previous list here, because it is replaced
					// only below. Example: "touch 10,20", then "touch 10,20 30,40" gives Moved,
					// then Began.
					touches[i].phase = parts.Length > 2 ? Enum.Parse<TouchPhase>(parts[2], true) : i < Input.touchCount ? TouchPhase.Moved : TouchPhase.Began;
				}
				Input.touches = touches;
				// The first finger also moves the mouse, so code reading the pointer follows it.
				if (touches.Length > 0)
					Input.mousePosition = touches[0].position;
				return 1;
			case "key":
				// Replaces the whole set, so "key" with no names releases every key.
				Input.heldKeys = args.Select(a => Enum.Parse<KeyCode>(a, true)).ToHashSet();
				return 1;
			case "tilt":
				Input.acceleration = new Vector3(Number(args[0]), Number(args[1]), Number(args[2]));
				return 1;
			case "joystick":
				// Any argument connects exactly one joystick, named by the whole rest of the line.
				// No argument disconnects it.
				Input.joystickNames = args.Length > 0 ? new[] { rest } : new string[0];
				return 1;
			case "stick":
				Input.stick = new Vector2(Number(args[0]), Number(args[1]));
				return 1;
			case "click":
				// Engine.Frame clears the click after OnGUI, so it counts for one frame only.
				GUI.click = new Vector2(Number(args[0]), Number(args[1]));
				return 1;
			case "set":
				// The last word is the value and the words before it are the name: "set Most Kills
				// 20" stores 20 under "Most Kills".
				WorldVariableTracker.GetWorldVariable(string.Join(" ", args.SkipLast(1))).CurrentIntValue = int.Parse(args[^1]);
				return 1;
			case "gameover":
				// The same setup that MenuTests.GameOver builds: a Respawn-tagged effect lasting
				// one second, then the end of the run.
				GameObject despawn = new GameObject("Despawn");
				despawn.tag = "Respawn";
				despawn.AddComponent<ParticleSystem>().duration = 1;
				LevelSettings.IsGameOver = true;
				return 1;
			case "open":
				GameObject opened = Find(rest);
				// A name matching no object makes Find return null, and this line throws. "close"
				// below only disables the window and leaves its object active.
				opened.SetActive(true);
				opened.GetComponent<MenuWindow>().enabled = true;
				return 1;
			case "close":
				Find(rest).GetComponent<MenuWindow>().enabled = false;
				return 1;
			case "visible":
				// The matches are copied first, so handlers that add or remove scene objects can't
				// disturb the loop. Any word but "yes" sends OnBecameInvisible.
				foreach (GameObject o in Engine.scene.Where(o => o.name == args[0]).ToArray())
					o.SendMessage(args[1] == "yes" ? "OnBecameVisible" : "OnBecameInvisible");
				return 1;
			case "wait":
				// Zero or a negative count runs no frame.
				return int.Parse(args[0]);
			case "show":
				Show();
				return 0;
		}
		Console.WriteLine(Help);
		return 0;
	}

	private static void Show () {
		Console.WriteLine("screen:");
		foreach (string line in Engine.screenLines)
			Console.WriteLine("  " + line);
		Console.WriteLine("objects:");
		foreach (GameObject o in Engine.scene.Where(o => o.activeSelf))
			Console.WriteLine("  " + o.name + " at " + o.transform.position + " rotation " + o.transform.eulerAngles + " scale " + o.transform.localScale);
		// The invariant culture keeps a period as the decimal point in every locale.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:F2}, timeScale {1}, loadedLevel {2}", Time.time, Time.timeScale, Application.loadedLevel));
		// Sorted by key so the listing comes out in the same order every time.
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All().OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
	}

	private static GameObject Find (string name) {
		return Engine.scene.Find(o => o.name == name);
	}

	private static float Number (string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// What the scene file would hold: the objects, their components and inspector values.
	private static void BuildScene () {
		touch_Stick stick = Control<touch_Stick>("Stick", 0.1f);
		stick.activeAreaSize = new Vector2(160, 160);
		stick.scaleOnTouch = new Vector2(1, 1);
		stick.debugInfo = true;
		touch_Button fire = Button("FireButton", 0.75f);
		touch_Button auto = Button("AutoButton", 0.88f);

		GameObject bulletObject = new GameObject("Bullet");
		// Inactive, so Engine.Frame neither runs its behaviours nor moves its Rigidbody. It stays
		// in the scene as the object PlayerMovement is given below.
		bulletObject.SetActive(false);
		Rigidbody bullet = bulletObject.AddComponent<Rigidbody>();
		TimedDestruction timed = bulletObject.AddComponent<TimedDestruction>();
		timed.lifeTime = 3;
		timed.onlyIfNotVisible = true;

		GameObject player = new GameObject("Player");
		InputManager input = player.AddComponent<InputManager>();
		Accelerometer_control tilt = player.AddComponent<Accelerometer_control>();
		tilt.debugInfo = true;
		input.directionControl = new DirectionControls { keyboard = new KeyboardDirectionControls(), touch_stick = stick, accelerometer = tilt, inputType = DirectionControls.InputTypes.AutoChoosing };
		input.buttonsControl = new ButtonControls[] {
			new ButtonControls { caption = "Fire", touch = fire, gamepad = KeyCode.JoystickButton0 },
			new ButtonControls { caption = "Auto fire", touch = auto, gamepad = KeyCode.JoystickButton1 }
		};
		player.AddComponent<PlayerMovement>().bullet = bullet;

		new GameObject("Background").tag = "Finish";

		MenuWindow gameOver = Window("GameOver", "Game over", "Most kills", "Most tech", "Rank", "Next level", "Next level");
		gameOver.enabled = false;
		OpenByGameOver opener = gameOver.gameObject.AddComponent<OpenByGameOver>();
		opener.MenuObject = gameOver;
		opener.nextLevel = 2;
		opener.mostKills = "Most Kills 1";
		opener.mostTech = "Most Tech 1";

		MenuWindow pause = Window("Pause", "Paused");
		// The whole object is inactive, unlike the game-over window, which is only disabled. So
		// PauseGame does nothing until "open Pause" activates it.
		pause.gameObject.SetActive(false);
		PauseGame pauser = pause.gameObject.AddComponent<PauseGame>();
		pauser.t = 1;
		pauser.menuObject = pause;

		MenuWindow levels = Window("Levels", "Level 1", "Level 2", "Level 3", "Level 4", "Level 5");
		foreach (MenuElement element in levels.Elements)
			element.locked = true;
		levels.gameObject.AddComponent<UnlockLevels>().levelWindow = levels;
		DelayOpen delay = levels.gameObject.AddComponent<DelayOpen>();
		delay.menuObject = levels;
		delay.t = 2;

		UnlockUpgrade upgrade = Window("Upgrades", "Upgrade", "Cost", "Select").gameObject.AddComponent<UnlockUpgrade>();
		upgrade.elementButton = 0;
		upgrade.elementLabel = 1;
		upgrade.elementLabelSelect = 2;
		upgrade.loadoutUpCost = "Loadout 1 cost";
		upgrade.loadoutRank = "Loadout 1 rank";
		upgrade.loadCurrent = 1;
	}

	/// <summary>
	/// The GUITexture is added before T, so it precedes T in the object's component list.
	/// </summary>
	private static T Control<T> (string name, float x) where T : Component, new() {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, 0.1f, 0);
		o.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
		return o.AddComponent<T>();
	}

	private static touch_Button Button (string name, float x) {
		touch_Button button = Control<touch_Button>(name, x);
		button.scaleOnTouch = new Vector2(1, 1);
		button.debugInfo = true;
		return button;
	}

	/// <summary>
	/// One element per caption, in order. The element indexes given to UnlockUpgrade above refer to
	/// this order.
	/// </summary>
	private static MenuWindow Window (string name, params string[] captions) {
		MenuWindow window = new GameObject(name).AddComponent<MenuWindow>();
		window.Elements = captions.Select(c => new MenuElement { caption = c }).ToArray();
		return window;
	}
}
