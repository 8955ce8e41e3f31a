// What the tests share: the stand-in's state reset before each test, and the few objects that a
// scene would hold, built with the stand-in.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so the constructor resets shared static state every
/// time; the assembly attribute turns off parallel runs because that state is shared by all tests.
/// </summary>
public abstract class SceneTest {
	protected SceneTest () {
		// Loading level 0 empties the scene and sets loadedLevel to 0, as the demo-screen test
		// relies on.
		Application.LoadLevel(0);
		Time.time = 0;
		Time.timeScale = 1;
		// Tests give touch and mouse positions as pixels on this 800x480 screen.
		Screen.width = 800;
		Screen.height = 480;
		Input.mousePosition = Input.acceleration = Vector3.zero;
		Input.touches = new Touch[0];
		Input.heldKeys.Clear();
		Input.joystickNames = new string[0];
		Input.stick = Vector2.zero;
		GUI.click = null;
		PlayerPrefs.DeleteAll();
		LevelSettings.IsGameOver = false;
		Debug.isDebugBuild = false;
	}

	protected static void Frames (int count) {
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Without a phase, the touch counts as Moved, so a press needs TouchPhase.Began.
	/// </summary>
	protected static Touch At (float x, float y, TouchPhase phase = TouchPhase.Moved) {
		return new Touch { position = new Vector2(x, y), phase = phase };
	}

	/// <summary>
	/// Each axis must agree to three decimal places.
	/// </summary>
	protected static void Near (Vector3 expected, Vector3 actual) {
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}

	protected static void Shown (string line) {
		Assert.Contains(line, Engine.screenLines);
	}

	protected static int Var (string name) {
		return WorldVariableTracker.GetWorldVariable(name).CurrentIntValue;
	}

	protected static void Set (string name, int value) {
		WorldVariableTracker.GetWorldVariable(name).CurrentIntValue = value;
	}

	// A touch control with a 64x64 inset at (x, 0.1) of the screen.
	protected static T Control<T> (float x) where T : Component, new() {
		GameObject o = new GameObject(typeof(T).Name);
		o.transform.position = new Vector3(x, 0.1f, 0);
		o.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
		return o.AddComponent<T>();
	}

	protected static touch_Stick Stick () {
		touch_Stick stick = Control<touch_Stick>(0.1f);
		stick.activeAreaSize = new Vector2(160, 160);
		stick.scaleOnTouch = new Vector2(1, 1);
		return stick;
	}

	protected static InputManager Player (DirectionControls.InputTypes type, touch_Stick stick = null, params touch_Button[] buttons) {
		InputManager input = new GameObject("Player").AddComponent<InputManager>();
		input.directionControl = new DirectionControls { keyboard = new KeyboardDirectionControls(), touch_stick = stick, inputType = type };
		// Buttons get gamepad keys JoystickButton0, JoystickButton1 and so on, in the order they
		// are passed.
		input.buttonsControl = buttons.Select((b, i) => new ButtonControls { touch = b, gamepad = KeyCode.JoystickButton0 + i }).ToArray();
		return input;
	}

	protected static MenuWindow Window (int elements) {
		MenuWindow window = new GameObject("Window").AddComponent<MenuWindow>();
		// Captions run from "Element 1" to "Element n".
		window.Elements = Enumerable.Range(1, elements).Select(i => new MenuElement { caption = "Element " + i }).ToArray();
		return window;
	}
}
