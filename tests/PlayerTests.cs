/*
 * Tests of player movement, shooting, the demo screen's controls and timed destruction, each run
 * by stepping engine frames from SceneTest. Mover and Shooter build a player through
 * SceneTest.Player and then add PlayerMovement, so the InputManager exists before the mover that
 * reads it. Each test sets Input or GUI.click, steps frames, then checks positions, bullet counts
 * or whether an object still exists. The asserted timings, such as 50/60 per frame or gone after
 * 32 frames at 0.5 s, match one sixtieth of a second per frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Types = DirectionControls.InputTypes;

public class PlayerTests : SceneTest {
	private static PlayerMovement Mover () {
		InputManager input = Player(Types.Touching);
		GUI.click = new Vector2(300, 20);// the demo toolbar's "Touching"
		Input.mousePosition = new Vector3(600, 360, 0);// direction (0.5, 0.5)
		return input.gameObject.AddComponent<PlayerMovement>();
	}

	// Fire and Auto fire touch buttons, and the inactive bullet that the player copies.
	private static PlayerMovement Shooter () {
		touch_Button fire = Control<touch_Button>(0.75f);
		touch_Button auto = Control<touch_Button>(0.88f);
		GameObject bullet = new GameObject("Bullet");
		bullet.SetActive(false);
		PlayerMovement player = Player(Types.Touching, null, fire, auto).gameObject.AddComponent<PlayerMovement>();
		player.bullet = bullet.AddComponent<Rigidbody>();
		return player;
	}

	/// <summary>
	/// The template bullet from Shooter is inactive, so the activeSelf filter counts only the
	/// copies that were fired.
	/// </summary>
	private static Rigidbody[] Bullets () {
		return Engine.scene.Where(o => o.name == "Bullet" && o.activeSelf).Select(o => o.GetComponent<Rigidbody>()).ToArray();
	}

	[Fact]
	public void PlayerMovesByDirectionTimesSpeedEachFrame () {
		PlayerMovement player = Mover();
		Frames(2);
		Near(new Vector3(5, 0, 5), player.transform.position);
	}

	[Fact]
	public void RotationMovementTurnsThePlayerInstead () {
		PlayerMovement player = Mover();
		player.rotationMovement = true;
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		Frames(1);
		Near(Vector3.zero, player.transform.position);
		Near(new Vector3(0, 2.5f, 2.5f), player.transform.eulerAngles);
	}

	[Fact]
	public void Rotation2DTurnsByTheDirectionsAngleSignedByItsY () {
		PlayerMovement player = Mover();
		Frames(1);
		Near(new Vector3(0, -35, 0), player.GetRotation2D(new Vector3(0, 10, 0)));
		Input.mousePosition = new Vector3(600, 120, 0);
		Frames(1);
		Near(new Vector3(0, 55, 0), player.GetRotation2D(new Vector3(0, 10, 0)));
	}

	[Fact]
	public void WorldPositionPutsTheDirectionsScreenPointOnThePlane () {
		PlayerMovement player = Mover();
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 10, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		Frames(1);
		// The camera looks straight down from height 10, so the plane at height 2 lies 8 below it;
		// tan(π/6)·8/2 ≈ 2.309 gives z, and x is scaled by the 800/480 aspect to ≈ 3.849.
		float half = (float)System.Math.Tan(System.Math.PI / 6) * 8 / 2;// at 8 below the camera, half the view's height, halved
		Near(new Vector3(half * 800 / 480, 2, half), player.GetWorldPosition(camera, 2));
	}

	[Fact]
	public void HeldFireShootsABulletCopyAlongThePlayersRight () {
		PlayerMovement player = Shooter();
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		// With 800x480, the Fire inset at 0.75 spans pixels 600 to 664 across and 48 to 112 up, so
		// (632, 80) is its middle; (736, 80) is likewise the middle of Auto fire at 0.88.
		Input.touches = new[] { At(632, 80, TouchPhase.Began) };
		Frames(2);
		Rigidbody bullet = Assert.Single(Bullets());
		// The player is yawed 90 degrees, so its right, (1, 0, 0) unturned, becomes (0, 0, -1),
		// and the bullet moves that way at speed 50.
		Near(new Vector3(0, 0, -50), bullet.velocity);
		Vector3 start = bullet.position;
		Frames(1);
		Near(start + new Vector3(0, 0, -50 / 60f), bullet.position);
	}

	[Fact]
	public void FireWaitsThreeTenthsOfASecondWhileAutoFireShootsEveryFrame () {
		Shooter();
		Input.touches = new[] { At(632, 80, TouchPhase.Began) };
		// About 0.3 s pass in 18 frames, so held Fire shoots once within 19 frames and a second
		// time by frame 21.
		Frames(19);
		Assert.Single(Bullets());
		Frames(2);
		Assert.Equal(2, Bullets().Length);
		// This touch replaces the Fire touch, and Auto fire then adds one bullet in each of the 3
		// frames.
		Input.touches = new[] { At(736, 80, TouchPhase.Began) };
		Frames(3);
		Assert.Equal(5, Bullets().Length);
	}

	[Fact]
	public void DemoScreenShowsTheDirectionPicksTheInputTypeAndSwitchesLevel () {
		InputManager input = Mover().GetComponent<InputManager>();
		Frames(1);
		Shown("Label (0, 50, 250, 25) Direction: 0.5, 0.5");
		GUI.click = new Vector2(400, 20);// "Gyroscope"
		Frames(1);
		Assert.Equal(Types.Accelerometer, input.directionControl.inputType);
		GUI.click = new Vector2(400, 455);// "Load another demo"
		Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		// Loading a level empties the scene, so Mover rebuilds the player before the next click
		// loads level 0 again.
		Assert.Empty(Engine.scene);
		Mover();
		GUI.click = new Vector2(400, 455);
		Frames(1);
		Assert.Equal(0, Application.loadedLevel);
	}

	private static TimedDestruction Timed (float lifeTime, bool onlyIfNotVisible = false) {
		TimedDestruction timed = new GameObject("Shot").AddComponent<TimedDestruction>();
		timed.lifeTime = lifeTime;
		timed.onlyIfNotVisible = onlyIfNotVisible;
		return timed;
	}

	[Fact]
	public void ObjectGoesAfterItsLifeTime () {
		TimedDestruction timed = Timed(0.5f);
		// At 30 frames exactly 0.5 s have passed and the object is still there; it is gone by 32
		// frames.
		Frames(30);
		Assert.True(timed.gameObject);
		Frames(2);
		Assert.False(timed.gameObject);
	}

	[Fact]
	public void RandomLifeTimeStaysWithinItsLimits () {
		TimedDestruction timed = Timed(5);
		timed.randomize = true;
		// These limits override lifeTime 5: the object survives 12 frames (0.2 s) and is gone by
		// 20 (about 0.33 s).
		timed.randomized_LifeTime_limits = new Vector2(0.2f, 0.3f);
		Frames(12);
		Assert.True(timed.gameObject);
		Frames(8);
		Assert.False(timed.gameObject);
	}

	[Fact]
	public void ObjectAskedToWaitGoesOnlyWhileUnseen () {
		TimedDestruction unseen = Timed(0, true);
		TimedDestruction seenAgain = Timed(0, true);
		// With onlyIfNotVisible, a lifeTime of 0 is not enough to destroy the object; it must also
		// have been told it became invisible.
		Frames(2);
		Assert.True(unseen.gameObject);
		unseen.gameObject.SendMessage("OnBecameInvisible");
		seenAgain.gameObject.SendMessage("OnBecameInvisible");
		// Becoming visible again after becoming invisible keeps the object alive.
		seenAgain.gameObject.SendMessage("OnBecameVisible");
		Frames(1);
		Assert.False(unseen.gameObject);
		Assert.True(seenAgain.gameObject);
	}
}
