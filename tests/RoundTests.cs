/*
 * Plays single rounds of game_scene, from the opening alert to game over, through the Play
 * helpers. It checks the environment and slots built at start, the wave budget, formation
 * movement, plasma shots, scoring, station damage, the ad window and the end of a round. Most
 * tests start from RoundWith, which turns off enemy generation and places one group, so the test
 * chooses the groups on stage.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Jobs 9 to 16: a round from its start to game over.</summary>
public class RoundTests : Play
{
	/// <summary>
	/// Reads the local x of each direct child of SlotHolder, in child order.
	/// </summary>
	static float[] SlotsX() => Find("SlotHolder").transform.Cast<Transform>().Select(s => s.localPosition.x).ToArray();

	[Fact]
	public void LevelStartBuildsEnvironmentSlotsAndStartAlert()
	{
		LoadGame();
		Host.Step();
		var environment = Assert.Single(Host.All<FunctionsOfEnvironment>());
		Assert.Same(environment.skyboxMaterial, Camera.main.GetComponent<Skybox>().material);
		Assert.Null(Find("BonusSatellite(Clone)"));
		// A lite round is expected to have three slots 85 apart; an upgraded round has five.
		Assert.Equal(new[] { 0f, 85, 170 }, SlotsX());
		// The start alert is empty on the first frames and shows its text by 0.7 s, 42 frames.
		Assert.Equal("", Label("AlertText"));
		Seconds(0.7f);
		Assert.Equal("Defend the station!", Label("AlertText"));

		Settings.ins.isUpgraded = true;
		Load("game_scene");
		Host.Step();
		Assert.NotNull(Find("BonusSatellite(Clone)"));
		Assert.NotNull(Find("BonusFreighter(Clone)"));
		Assert.Equal(5, SlotsX().Length);
	}

	[Fact]
	public void WavesSpawnWithinTheBudgetAndFollowEachOther()
	{
		LoadGame();
		var wave = ControlWave.ins;
		var holder = GenerateEnemies.ins.enemyHolder;
		Seconds(2.5f);
		Assert.Equal("Wave 1", Label("WaveText"));
		Seconds(1.6f);
		// By 4.1 s the first wave has spawned. The budget left equals the starting total minus the
		// hazard now in the enemy holder.
		var spawned = GenerateEnemies.ins.CountHazardInGameObject(holder);
		Assert.True(spawned > 0);
		Assert.Equal(wave.startTotalHazardToGenerate - spawned, wave.totalHazardToGenerate);
		Assert.Equal(wave.startMaxHazardOnStage / 7f, GenerateEnemies.ins.hazardToGenerateMax);

		// With the budget emptied, a shield running and every enemy killed, the next wave is
		// awaited for up to ten seconds; its arrival removes the shield and resets its counter.
		wave.totalHazardToGenerate = 0;
		Object.Instantiate(ControlPowerups.ins.shieldEffect);
		ControlPowerups.ins.isShieldActive = 1;
		Post("KillAll");
		Host.StepUntil(() => Label("WaveText") == "Wave 2", 60 * 10);
		Assert.Contains(Label("AlertText"), Enumerable.Range(0, wave.endWaveTexts.length).Select(i => wave.endWaveTexts[i]));
		Assert.Null(Find("shield(Clone)"));
		Assert.Equal(0, ControlPowerups.ins.isShieldActive);
		Assert.True(Logged("Sound new_wave"));
	}

	[Fact]
	public void FormationsMoveSpinSwayAndFaceTheirWay()
	{
		var row = RoundWith(0, new Vector3(0, 0, 20));
		var ring = Spawn(1, new Vector3(0, 20, 0));
		var cruiser = Spawn(2, new Vector3(20, 0, 0));
		Host.Step(2);
		// Every row enemy moves at speed 2, the middle one facing -z toward the origin, and the
		// group is expected 2.4 units closer after one second.
		Assert.All(Enemies(row), e => Assert.Equal(2f, e.speed));
		var middle = Enemies(row)[1];
		Assert.True(Vector3.Dot(middle.transform.rotation * Vector3.forward, -Vector3.forward) > 0.99f);
		var distance = row.position.magnitude;
		Seconds(1);
		Assert.Equal(distance - 2.4f, row.position.magnitude, 1);

		Assert.Empty(Host.All<ActionEnemyMarker>());
		Assert.Equal(3, Enemies(ring).Length);
		Assert.True(ring.Find("Ring").GetComponent<ActionMoverRotate>().isMoving);
		var spinning = Enemies(ring)[0].transform;
		var up = spinning.rotation * Vector3.up;
		// Each ring enemy's up axis points away from the ring's centre.
		Assert.True(Vector3.Dot(up, (spinning.position - ring.Find("Ring").position).normalized) > 0.95f);

		var sway = cruiser.Find("Cruiser").GetComponent<ActionMoverOscillate>();
		Assert.True(sway.isMoving);
		// Killing the cruiser's enemy destroys the oscillating mover along with it.
		Enemies(cruiser)[0].EnemyDeath(false);
		Host.Step(2);
		Assert.False(sway);
		Assert.Empty(Enemies(cruiser));

		// A synced cruiser still waiting for its turn stays still through a freeze.
		var pair = Spawn(2, new Vector3(20, 0, 0));
		// The copy sits 10 units behind the first cruiser in the same group. After a 15.1 s freeze
		// the first oscillates again, but the copy has not yet started.
		var late = Object.Instantiate(pair.Find("Cruiser"));
		late.parent = pair;
		late.localPosition = new Vector3(0, 0, -10);
		Host.Step(2);
		Post("Freeze");
		Seconds(15.1f);
		Assert.True(pair.Find("Cruiser").GetComponent<ActionMoverOscillate>().isMoving);
		Assert.False(late.GetComponent<ActionMoverOscillate>().isMoving);
	}

	[Fact]
	public void PlasmaTapShootsTheEnemyDamagesFlashesAndKills()
	{
		var row = RoundWith(0, new Vector3(0, 0, 20));
		var target = Enemies(row)[1];
		Tap(target);
		Assert.True(Logged("Sound plasmaShot"));
		// One shot costs a tenth of the bar. The hit at 0.35 s leaves the target at 10 life and
		// sets _RimPower to 0.5, which is back at 0 by 0.5 s. A second hit kills it for 20 points.
		Assert.Equal(0.9f, Charge, 2);
		Seconds(0.35f);
		Assert.Equal(10, target.life);
		Assert.Equal(0.5f, target.GetComponent<Renderer>().material.GetFloat("_RimPower"));
		Seconds(0.15f);
		Assert.Equal(0, target.GetComponent<Renderer>().material.GetFloat("_RimPower"));
		Tap(target);
		Seconds(0.4f);
		Assert.False(target);
		Assert.Equal("20", Label("ScoreText"));
		Assert.NotNull(Find("Explosion(Clone)"));

		// A shot fired straight up from 45 units at 60 per second is destroyed within ten frames,
		// and it counts as a miss that zeroes killedWithoutMiss.
		ControlLevel.ins.killedWithoutMiss = 5;
		var shot = Object.Instantiate(ControlShoot.ins.plasmaShot, new Vector3(0, 45, 0), Quaternion.identity);
		shot.GetComponent<Rigidbody>().velocity = Vector3.up * 60;
		Host.Step(10);
		Assert.False(shot);
		Assert.Equal(0, ControlLevel.ins.killedWithoutMiss);

		// A held touch fires nothing, and a later tap beside the enemies does not fire at it.
		var point = Camera.main.WorldToScreenPoint(Host.All<FunctionsOfEnemy>()[0].transform.position);
		Host.Touch(TouchPhase.Began, point);
		for (int i = 0; i < 16; i++)
		{
			Host.Step();
			Host.Touch(TouchPhase.Stationary, point);
		}
		Host.Touch(TouchPhase.Ended, point);
		Host.Step();
		Tap(Station);
		Assert.Empty(Host.All<FunctionsOfProjectile>());
	}

	[Fact]
	public void ScoreAddsKillsPaysCombosAndSavesTheKillTotal()
	{
		var enemies = Enemies(RoundWith(0, new Vector3(0, 0, 25)));
		enemies[0].life = 0;
		Host.Step();
		// Kills half a second apart give 20 and then 40. The combo paid at 1.1 s is comboScore
		// times combo over two, 40 × 2 / 2 = 40, for 80.
		Assert.Equal("20", Label("ScoreText"));
		Seconds(0.5f);
		enemies[1].life = 0;
		Host.Step();
		Assert.Equal("40", Label("ScoreText"));
		Seconds(1.1f);
		Assert.Equal("80", Label("ScoreText"));
		Assert.Equal("2 combo", Label("AlertText"));
		Post("LoadMainMenu");
		Assert.Equal(2, PlayerPrefs.GetInt("killed"));
		Assert.Equal(80, PlayerPrefs.GetInt("highScore"));
	}

	[Fact]
	public void StationHitCostsTheEnemysLifeAndAtZeroOpensTheAdWindow()
	{
		RoundWith(0, new Vector3(0, 0, 6));
		// The row placed 6 units out reaches the station within two seconds and takes 20 of its 40
		// life, so the health bar reads 0.5. Its explosion has power 0, and the hit scores
		// nothing.
		Assert.True(Host.StepUntil(() => Station.life < 40, 120));
		Assert.Equal(20, Station.life);
		Assert.Equal(0.5f, Find("HealthBar").GetComponent<UISlider>().value);
		Assert.True(Find("CameraShaker").GetComponent<Animation>().isPlaying);
		Assert.Equal(0, Find("Explosion(Clone)").GetComponent<FunctionsOfExplosion>().power);
		Assert.Equal(0, ControlLevel.ins.score);

		// A second row from the other side finishes the station. This opens the ad window, stops
		// time and disables the pause button's collider.
		Spawn(0, new Vector3(0, 0, -6));
		Assert.True(Host.StepUntil(() => Station.life <= 0, 120));
		Assert.NotNull(Find("WindowShowAd"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(ControlGUI.ins.buttonPause.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void ContinueAfterAWatchedAdAndEndAfterASkippedOne()
	{
		LoadGame();
		// A watched ad restores 40 life, restarts time and keeps the round going. A skipped ad,
		// passed straight to the callback, ends the round with time still running.
		Station.life = 0;
		Post("ShowAdWindow");
		Click("ButtonShowAd");
		Assert.Equal(40, Station.life);
		Assert.Equal(1, Time.timeScale);
		Assert.True(ControlGUI.ins.buttonPause.GetComponent<Collider>().enabled);
		Assert.Null(Find("WindowShowAd"));
		Assert.False(ControlLevel.ins.isGameOver);

		Post("ShowAdWindow");
		Find("ButtonShowAd").GetComponent<ButtonShowAd>().AdCallbackHandler(ShowResult.Skipped);
		Assert.True(ControlLevel.ins.isGameOver);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverExplodesSavesShowsTheWindowAndStops()
	{
		LoadGame();
		var near = Spawn(0, new Vector3(0, 0, 20));
		var behind = Spawn(2, new Vector3(0, 0, -40));
		Host.Step(2);
		var nearEnemy = Enemies(near)[0];
		var behindEnemies = Enemies(behind);
		// Dismissing the ad ends the round. Score 50 becomes the saved high score, the feedback
		// countdown is written as 1, game-over GUI replaces the round GUI, generation stops and
		// the cruiser 40 units behind is destroyed. A later kill adds nothing to the score.
		ControlLevel.ins.score = 50;
		Post("ShowAdWindow");
		Click("ButtonDontShowAd");
		Host.Step();
		Assert.NotNull(Find("GameOverExplosion(Clone)"));
		Assert.Equal("New high score!", Label("AlertText"));
		Assert.Equal(50, PlayerPrefs.GetInt("highScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("roundsBeforeFeedbackWindow"));
		Assert.NotNull(Find("WindowGameOverGetFull"));
		Assert.Null(Find("SlotHolder"));
		Assert.Null(Find("ButtonPause"));
		Assert.False(GenerateEnemies.ins.allowedToGenerate);
		Assert.All(behindEnemies, e => Assert.False(e));
		nearEnemy.life = 0;
		Host.Step();
		Assert.Equal(50, ControlLevel.ins.score);
	}
}
