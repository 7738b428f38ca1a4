/*
 * Runs rounds through the Play base, which resets the host, seeds Random with 1 and counts time in
 * frames at 60 per second. The tests then check what leaving, pausing, power-ups, enemy movement,
 * the camera rig and the GUI helpers leave behind. Input comes from Click, Press, Tap or posted
 * notifications, and each check follows a counted number of Host steps, so Seconds(0.6f) means 36
 * frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 17 to 24: leaving, pausing, power-ups, enemy physics, camera and GUI helpers.</summary>
public class PlayerTests : Play
{
	[Fact]
	public void LeavingSavesAndGoesToTheMenuOrRestarts()
	{
		// Score and kills are saved when the menu button is clicked and time runs again at once,
		// but the scene only changes after the 0.6 s delay.
		LoadGame();
		ControlLevel.ins.score = 30;
		ControlLevel.ins.killed = 4;
		Click("ButtonPause");
		Click("ButtonMainMenu");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(30, PlayerPrefs.GetInt("highScore"));
		Assert.Equal(4, PlayerPrefs.GetInt("killed"));
		Seconds(0.6f);
		Assert.Equal("main_menu", Application.loadedLevelName);

		// Restart reloads game_scene, so the ControlLevel singleton found afterwards is a new
		// object.
		LoadGame();
		var level = ControlLevel.ins;
		Click("ButtonPause");
		Click("ButtonRestart");
		Seconds(0.6f);
		Assert.Equal("game_scene", Application.loadedLevelName);
		Assert.NotSame(level, ControlLevel.ins);
	}

	[Fact]
	public void PauseStopsTimeShootingAndSlotsUntilResumed()
	{
		// helpSeen false leaves the help flags unset, so TriggerHelpChargeBar can open its window
		// further down.
		LoadGame(helpSeen: false);
		Click("ButtonPause");
		Assert.Equal(0, Time.timeScale);
		Assert.False(ControlShoot.ins.enabled);
		Assert.NotNull(Find("WindowPauseGetFull"));
		Assert.Null(Find("SlotHolder"));
		Assert.Equal(0.2f, ControlCameraMovement.ins.angle);
		var time = Time.time;
		Host.Step(10);
		Assert.Equal(time, Time.time);
		Click("ButtonPause");
		Assert.Equal(1, Time.timeScale);
		Assert.True(ControlShoot.ins.enabled);
		Assert.Null(Find("WindowPauseGetFull"));
		Assert.NotNull(Find("SlotHolder"));

		ControlGUI.ins.TriggerHelpChargeBar();
		Assert.Equal(0, Time.timeScale);
		Click("ButtonResumeFromHelp");
		Assert.Equal(1, Time.timeScale);
		Assert.True(ControlGUI.ins.buttonPause.GetComponent<Collider>().enabled);
		Assert.Null(Find("WindowHelpChargeBar"));

		// Once the round is over, the pause button no longer stops time.
		ControlLevel.ins.isGameOver = true;
		Click("ButtonPause");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void KilledGroupDropsAPowerupThatBecomesAButton()
	{
		var row = RoundWith(0, new Vector3(0, 0, 15), helpSeen: false);
		var cruiser = Spawn(2, new Vector3(0, 15, 0));
		Host.Step(2);
		Enemies(cruiser)[0].EnemyDeath(false);
		Host.Step(4);
		Enemies(row)[0].life = 0;
		Host.Step();
		var powerup = Assert.Single(Host.All<FunctionsOfPowerup>());
		// The button may take up to 300 frames, five seconds, to appear; because help was not
		// marked seen, it also opens the power-ups help, which pauses time.
		Assert.True(Host.StepUntil(() => Host.All<ButtonPowerup>().Count == 1, 300));
		Assert.Equal(powerup.powerupName, Label("PowerupAlertText"));
		Assert.Contains(powerup.powerupName, new[] { "Repair", "Shield", "Multi plasma" });
		Assert.NotNull(Find("WindowHelpPowerups"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void UsedPowerupTakesEffectAndLeavesItsSlot()
	{
		LoadGame();
		Station.life = 10;
		var button = Pickup("life");
		Assert.Equal("Repair", Label("PowerupAlertText"));
		// isButtonHit stays set briefly after a press and is clear by 1.2 s, when Repair has
		// raised the station from 10 to 40 life.
		Press(button);
		Assert.True(ControlGUI.ins.isButtonHit);
		Seconds(1.2f);
		Assert.False(ControlGUI.ins.isButtonHit);
		Assert.Equal(40, Station.life);
		Assert.Equal("Station repaired!", Label("AlertText"));
		// Pressing the used button again changes nothing, and no power-up button is left seven
		// seconds later.
		Press(button);
		Seconds(7);
		Assert.Equal(40, Station.life);
		Assert.Empty(Host.All<ButtonPowerup>());

		// A second shield while the first holds: the shield goes when both have run out.
		Press(Pickup("shield"));
		Seconds(4);
		Press(Pickup("shield"));
		Seconds(9);
		Assert.Null(Find("shield(Clone)"));
	}

	[Fact]
	public void LaserDrainsTheTappedEnemyAndLightningChainsOneChargeATap()
	{
		var row = RoundWith(0, new Vector3(0, 0, 20));
		Press(Pickup("laser"));
		Host.Step();
		// Index 1 is the row's middle enemy. Within half a second both it and the laser are
		// destroyed, which Assert.False checks through UnityEngine.Object's bool conversion.
		var target = Enemies(row)[1];
		Tap(target);
		var laser = Host.All<FunctionsOfLaser>().Single();
		Assert.Same(target.transform, laser.target);
		Seconds(0.5f);
		Assert.False(target);
		Assert.False(laser);

		var ring = Spawn(1, new Vector3(0, 20, 0));
		Press(Pickup("lightning"));
		Host.Step();
		var chained = Enemies(ring);
		Tap(chained[0]);
		// A single tap spends the lightning charge, setting the counter back to 0, and links every
		// enemy of the three-enemy ring.
		Assert.Equal(0, ControlPowerups.ins.isLightningActive);
		Assert.All(chained, e => Assert.True(e.connectedLightning));
		Seconds(0.5f);
		Assert.All(chained, e => Assert.False(e));
		// 80 is 20 per kill: the laser's one and the ring's three.
		Assert.Equal("80", Label("ScoreText"));
	}

	[Fact]
	public void EnemiesDetachScatterAndLeaveBeyondFifty()
	{
		var row = RoundWith(0, new Vector3(0, 0, 20));
		Host.Step();
		var enemies = Enemies(row);
		var enemy = enemies[0];
		// Detaching reparents the enemy to EnemyHolder, gives it detachVelocity times 100 and
		// schedules homing 1 to 2.5 s later.
		enemy.DetachFromGroup("collision");
		Assert.True(enemy.isDetached);
		Assert.Same(Find("EnemyHolder").transform, enemy.transform.parent);
		Assert.Equal(enemy.detachVelocity * 100, enemy.GetComponent<Rigidbody>().velocity);
		Assert.InRange(enemy.startHomingTime, Time.time + 1, Time.time + 2.5f);

		var far = Spawn(2, new Vector3(0, 0, -30));
		Host.Step(2);
		// ConfuseEnemy sends the row's enemies outward from the origin at 1.2 units per second,
		// while the cruiser group 30 units behind keeps its formation.
		Post("ConfuseEnemy");
		Assert.All(enemies, e => Assert.True(e.isDetached));
		var middle = enemies[1];
		Assert.Equal(middle.transform.position.normalized * 1.2f, middle.GetComponent<Rigidbody>().velocity);
		Assert.All(Enemies(far), e => Assert.False(e.isDetached));

		middle.transform.position = new Vector3(0, 0, 51);
		Host.Step();
		Assert.False(middle);
		Assert.Equal(0, ControlLevel.ins.score);

		var passing = RoundWith(0, new Vector3(0, 0, 12));
		var side = Enemies(passing)[0];
		// The group placed 12 units out is gone within ten seconds, but its side enemy survives,
		// and six seconds later that enemy's velocity points back toward the origin.
		Assert.True(Host.StepUntil(() => !passing, 600));
		Assert.True(side);
		Seconds(6);
		Assert.True(Vector3.Dot(side.GetComponent<Rigidbody>().velocity, side.transform.position) < 0);
	}

	[Fact]
	public void CameraDragTurnsAndLiftsTheRigWithMomentumAndShakes()
	{
		LoadGame();
		var rig = Find("CameraRig").transform;
		var point = Settings.ins.point;
		Host.Touch(TouchPhase.Began, new Vector2(640, 360));
		Host.Step();
		// A drag of 10 points left and 5 down turns the rig about 10 degrees and lifts it 0.5.
		// After release it keeps moving for ten frames, past 50 degrees and above 2, with the
		// camera still aimed at the origin.
		Host.Touch(TouchPhase.Moved, new Vector2(640 - 10 * point, 360 - 5 * point));
		Host.Step();
		Assert.Equal(10, Quaternion.Angle(rig.rotation, Quaternion.identity), 1);
		Assert.Equal(0.5f, rig.position.y, 3);
		Host.Touch(TouchPhase.Ended, new Vector2(640 - 10 * point, 360 - 5 * point));
		Host.Step(10);
		Assert.True(Quaternion.Angle(rig.rotation, Quaternion.identity) > 50);
		Assert.True(rig.position.y > 2);
		var camera = Camera.main.transform;
		Assert.True(Vector3.Dot(camera.rotation * Vector3.forward, -camera.position.normalized) > 0.999f);

		Host.Touch(TouchPhase.Began, new Vector2(640, 360));
		Host.Step();
		// A drag down to the bottom edge is expected to leave the rig at height 5.
		Host.Touch(TouchPhase.Moved, new Vector2(640, 0));
		Host.Step();
		Assert.Equal(5, rig.position.y);

		Post("Shake");
		var shake = Find("CameraShaker").GetComponent<Animation>();
		Assert.True(shake.isPlaying);
		Assert.Equal(2, shake["CameraShake"].speed);
	}

	[Fact]
	public void GuiHelpersPlaceScaleSpinPushAndSwapTheStationMesh()
	{
		Load("main_menu");
		var loader = Find("Loader").transform;
		var turned = loader.rotation;
		Host.Step(60);
		Assert.Equal(90, Quaternion.Angle(loader.rotation, turned), 1);
		Click("ButtonWindowChallenges");
		// The challenges window logs its grid reposition one frame after the click, not during it.
		Assert.False(Logged("repos grid"));
		Host.Step();
		Assert.True(Logged("repos grid"));
		var button = Find("ButtonQuit").GetComponent<ActivateGUIButton>();
		button.Activate();
		Assert.Equal(new Vector3(1.2f, 1.2f, 1), button.transform.localScale);
		button.Deactivate();
		Assert.Equal(Vector3.one, button.transform.localScale);

		LoadGame();
		var camera = Find("GUI Camera").GetComponent<Camera>();
		// The pause button is expected one unit in from the GUI camera's top-right corner, at
		// depth 30. The corner's x is orthographicSize times the aspect ratio.
		var corner = camera.transform.position + new Vector3(camera.orthographicSize * Screen.width / Screen.height, camera.orthographicSize, 0);
		Assert.Equal(new Vector3(corner.x - 1, corner.y - 1, 30), Find("ButtonPause").transform.position);
		// Pausing swaps the station's mesh for meshUpgraded, and resuming puts the earlier mesh
		// back.
		var mesh = Station.GetComponent<MeshFilter>().mesh;
		Click("ButtonPause");
		Assert.Same(Station.meshUpgraded, Station.GetComponent<MeshFilter>().mesh);
		Click("ButtonPause");
		Assert.Same(mesh, Station.GetComponent<MeshFilter>().mesh);

		Settings.ins.isUpgraded = true;
		Load("game_scene");
		Host.Step(2);
		Assert.Equal(new Vector3(2, 0, 0), Find("BonusSatellite(Clone)").GetComponent<Rigidbody>().velocity);
	}
}
