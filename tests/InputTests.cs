/*
 * Drives the device state that the Input stub exposes as plain fields, runs frames, and checks
 * what the InputManager and its touch, stick, button, keyboard, joystick and tilt controls report.
 * Scenes, controls, touches and checks come from the base class's helpers. Each test sets its
 * input before the frames that must read it.
 */
using UnityEngine;
using Xunit;
using Types = DirectionControls.InputTypes;

public class InputTests : SceneTest {
	[Fact]
	public void PointerGivesItsOffsetFromTheScreenCentre () {
		InputManager input = Player(Types.Touching);
		Input.mousePosition = new Vector3(600, 120, 0);
		Frames(1);
		// The screen is 800 by 480, so its centre is (400, 240). (600, 120) lies (200, -120) from
		// it, which is (0.5, -0.5) of the half sizes.
		Near(new Vector2(0.5f, -0.5f), input.GetDirection());
		Input.mousePosition = new Vector3(1000, -100, 0);
		Frames(1);
		// (1000, -100) lies beyond the screen, and the result is held to (1, -1).
		Near(new Vector2(1, -1), input.GetDirection());
	}

	[Fact]
	public void KeyboardKeysReadTheAxes () {
		InputManager input = Player(Types.Keyboard);
		Input.heldKeys.Add(KeyCode.W);
		Frames(1);
		Near(new Vector2(0, 1), input.GetDirection());
		Input.heldKeys = new() { KeyCode.A };
		Frames(1);
		Near(new Vector2(-1, 0), input.GetDirection());
		Input.heldKeys.Clear();
		Frames(1);
		Near(Vector2.zero, input.GetDirection());
	}

	[Fact]
	public void GamepadStickGivesTheDirectionAndItsKeysPressTheButtons () {
		InputManager input = Player(Types.Joystick, null, Control<touch_Button>(0.75f));
		Input.joystickNames = new[] { "Pad" };
		Input.stick = new Vector2(0.5f, -1);
		Input.heldKeys.Add(KeyCode.JoystickButton0);
		Frames(1);
		// GetAxisRaw adds the stick only while a joystick name is listed, and no direction keys
		// are held.
		Near(new Vector2(0.5f, -1), input.GetDirection());
		Assert.True(input.buttonsControl[0].isPressed());
	}

	[Fact]
	public void FingerDraggedOnTheStickMovesThePlayerUntilReleased () {
		touch_Stick stick = Stick();
		stick.debugInfo = true;
		Transform player = Player(Types.TouchStick, stick).gameObject.AddComponent<PlayerMovement>().transform;
		// The click is cleared after the first frame's OnGUI, so only that frame sees it.
		GUI.click = new Vector2(200, 20);// the demo toolbar's "TouchStick"
		foreach (Touch finger in new[] { At(112, 80, TouchPhase.Began), At(132, 90), At(152, 100), At(152, 100) }) {
			Input.touches = new[] { finger };
			Frames(1);
		}
		Near(new Vector2(0.5f, 0.25f), stick.position);
		Shown("Label (112, 440, 150, 25) Is touched: True");
		Vector3 before = player.position;
		Frames(1);
		// In one frame the player moved five times the stick's (0.5, 0.25), along x and z.
		Near(before + new Vector3(2.5f, 0, 1.25f), player.position);

		Input.touches = new Touch[0];
		Frames(2);
		before = player.position;
		Frames(1);
		Near(before, player.position);
		Near(Vector2.zero, stick.position);
		Near(new Vector2(0.1f, 0.1f), stick.transform.position);
		Near(Vector3.zero, stick.transform.localScale);
	}

	[Fact]
	public void TiltIsFilteredLessItsCalibratedStartAndSwappedByTheManager () {
		InputManager input = Player(Types.Accelerometer);
		Accelerometer_control tilt = input.directionControl.accelerometer = input.gameObject.AddComponent<Accelerometer_control>();
		tilt.debugInfo = true;
		Input.acceleration = new Vector3(0.1f, 0.2f, -1);
		Frames(1);
		Input.acceleration = new Vector3(0.7f, 0.2f, -1);
		Frames(2);
		// The first frame's reading becomes the start, as the label shows. The manager's value is
		// not the tilt control's own value.
		Near(new Vector2(0.0198f, 0), tilt.GetDirection());
		Near(new Vector2(0, 0.01f), input.GetDirection());
		Shown("Label (0, 40, 250, 25) Start dir: (0.1, 0.2, 0.0)");
	}

	[Fact]
	public void TiltAboveLengthOneIsNormalised () {
		Accelerometer_control tilt = new GameObject("Phone").AddComponent<Accelerometer_control>();
		Frames(1);
		Input.acceleration = new Vector3(300, 0, 0);
		Frames(1);
		// An acceleration of length 300 comes back as length 1.
		Near(new Vector2(1, 0), tilt.GetDirection());
	}

	[Fact]
	public void FingerOnATouchButtonPressesItsButtonControl () {
		touch_Button button = Control<touch_Button>(0.75f);
		button.scaleOnTouch = new Vector2(1.5f, 1.5f);
		button.debugInfo = true;
		InputManager input = Player(Types.Touching, null, button);
		Input.touches = new[] { At(620, 60, TouchPhase.Began) };
		Frames(1);
		Assert.True(input.buttonsControl[0].isPressed());
		Near(new Vector2(1.5f, 1.5f), button.transform.localScale);
		Shown("Label (600, 425, 150, 25) Is touched: True");
	}

	[Fact]
	public void TouchButtonZoneScalesFromTheLayoutScreen () {
		Screen.width = 1600;
		Screen.height = 960;
		touch_Button button = Control<touch_Button>(0.75f);
		// The screen is twice 800 by 480, and this touch lies at twice (660, 105).
		Input.touches = new[] { At(1320, 210) };
		Frames(1);
		Assert.True(button.isTouched());
	}

	[Theory]
	[InlineData(100, TouchPhase.Moved)]
	[InlineData(0, TouchPhase.Ended)]
	[InlineData(0, TouchPhase.Canceled)]
	public void TouchLeavingItsZoneOrEndingReleasesTheControls (float dx, TouchPhase phase) {
		touch_Stick stick = Stick();
		touch_Button button = Control<touch_Button>(0.75f);
		Input.touches = new[] { At(112, 80, TouchPhase.Began), At(632, 80, TouchPhase.Began) };
		Frames(1);
		Assert.True(stick.isTouched() && button.isTouched());
		// Both fingers either move 100 px to the right or end or cancel in place.
		Input.touches = new[] { At(112 + dx, 80, phase), At(632 + dx, 80, phase) };
		Frames(1);
		Assert.False(stick.isTouched() || button.isTouched());
	}

	[Fact]
	public void AutoChoosingPicksJoystickThenTouchStickThenTouching () {
		InputManager touching = Player(Types.AutoChoosing);
		InputManager touchStick = Player(Types.AutoChoosing, Stick());
		Frames(1);
		Input.joystickNames = new[] { "Pad" };
		InputManager joystick = Player(Types.AutoChoosing, Stick());
		Frames(1);
		// The first two kept their choice through a frame with a joystick connected, so the choice
		// is made once, on a player's first frame.
		Assert.Equal(Types.Touching, touching.directionControl.inputType);
		Assert.Equal(Types.TouchStick, touchStick.directionControl.inputType);
		Assert.Equal(Types.Joystick, joystick.directionControl.inputType);
	}
}
