/*
 * Checks the numeric rules under the round tests: combo payout, wave hazard growth, weighted group
 * and power-up draws, the feedback-window countdown, the charge cost of a shot, slot capacity and
 * explosion pushes. It also checks what each power-up does to shots and enemies. Several tests
 * call game methods directly or set fields such as combo, waveIndex or deadEnemyGroupHazard by
 * hand, so each result can be traced.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: combos, hazard, draws, countdown, charge, slots, pushes.</summary>
public class RuleTests : Play
{
	[Fact]
	public void ComboPaysOnlyForKillsLessThanASecondApart()
	{
		// Kills 1.1 s apart each score 20 and start no combo.
		var enemies = Enemies(RoundWith(0, new Vector3(0, 0, 25)));
		enemies[0].life = 0;
		Host.Step();
		Seconds(1.1f);
		enemies[1].life = 0;
		Host.Step();
		Seconds(1.1f);
		Assert.Equal("40", Label("ScoreText"));
		Assert.DoesNotContain("combo", Label("AlertText"));

		// After the hand-set combo 9 and comboScore 100, the next kill takes them to 10 and 120.
		// The payout is 120 × 10 / 2 = 600, the score becomes 660, and it counts as one high
		// combo.
		ControlLevel.ins.combo = 9;
		ControlLevel.ins.comboScore = 100;
		enemies[2].life = 0;
		Host.Step();
		Seconds(1.1f);
		Assert.Equal(40 + 20 + 120 * 10 / 2, ControlLevel.ins.score);
		Assert.Equal(1, ControlLevel.ins.countHighCombo);
	}

	[Fact]
	public void HazardGrowsLinearlyWithTheWaveIndex()
	{
		LoadGame();
		var wave = ControlWave.ins;
		Seconds(2.5f);
		// NextWave started from index 2 moves to 3, shown as Wave 4. It scales all three starting
		// budgets by 1.3, one plus a tenth per index.
		wave.waveIndex = 2;
		wave.StartCoroutine(wave.NextWave());
		Seconds(2.5f);
		Assert.Equal(3, wave.waveIndex);
		Assert.Equal("Wave 4", Label("WaveText"));
		Assert.Equal(wave.startTotalHazardToGenerate * 1.3f, wave.totalHazardToGenerate, 2);
		Assert.Equal(wave.startMaxHazardOnStage * 1.3f, wave.maxHazardOnStage, 2);
		Assert.Equal(wave.startMaxGroupHazard * 1.3f, wave.maxGroupHazard, 2);
	}

	[Fact]
	public void GroupsUnderTheCapAreDrawnWithWeightsDoublingByHazard()
	{
		LoadGame();
		var generate = GenerateEnemies.ins;
		// Group hazards span 40 to 120, and a cap of 100 leaves only the cruiser and ring groups.
		Assert.Equal(40, generate.GetMinEnemyGroupHazard());
		Assert.Equal(120, generate.GetMaxEnemyGroupHazard());
		ControlWave.ins.maxGroupHazard = 100;
		generate.RefreshEnemyGroupsToGenerate();
		Assert.Equal(new[] { "GroupCruiser", "GroupRing" }, generate.enemyGroupsToGenerate.Select(g => g.name));
		var draws = Enumerable.Range(0, 3000).Select(_ => generate.DrawEnemy().name).ToList();
		// Out of 3000 draws, the ring group is expected near 2000, two thirds, within the range
		// asserted. An empty list draws null.
		Assert.InRange(draws.Count(n => n == "GroupRing"), 1850, 2150);
		generate.enemyGroupsToGenerate.Clear();
		Assert.Null(generate.DrawEnemy());
	}

	[Fact]
	public void PowerupsFitTheKilledGroupsHazardAndAreNotDrawnTwice()
	{
		LoadGame();
		var generate = Find("GameController").GetComponent<GeneratePowerups>();
		// Collects the distinct non-null names from 300 draws, sorted, so a kind counts as
		// drawable if it appears at least once.
		string[] Draws() => Enumerable.Range(0, 300).Select(_ => generate.DrawPowerup()?.name).Where(n => n != null).Distinct().OrderBy(n => n).ToArray();
		generate.deadEnemyGroupHazard = 40;
		Assert.Equal(new[] { "powerup_life", "powerup_plasma_multi", "powerup_shield" }, Draws());
		generate.deadEnemyGroupHazard = 120;
		Assert.Equal(11, Draws().Length);
		generate.deadEnemyGroupHazard = 40;
		// With a shield in a slot and the list's first prefab placed in the scene, only
		// plasma_multi is left, so a kind already present is not drawn.
		Pickup("shield");
		Object.Instantiate(generate.powerupsAll[0], new Vector3(0, 0, 30), Quaternion.identity);
		Assert.Equal(new[] { "powerup_plasma_multi" }, Draws());
	}

	[Fact]
	public void FeedbackWindowReturnsWhenTheCountdownReachesZero()
	{
		LoadGame();
		// Each game over counts the feedback countdown down, 1 then 0, and the third round shows
		// WindowFeedback. Later sets it back to 2, and an upgraded round shows WindowGameOver
		// instead.
		Post("EndGame");
		Host.Step();
		Assert.Equal("Game over", Label("AlertText"));
		Assert.NotNull(Find("WindowGameOverGetFull"));
		Load("game_scene");
		Host.Step();
		Post("EndGame");
		Assert.Equal(0, PlayerPrefs.GetInt("roundsBeforeFeedbackWindow"));
		Load("game_scene");
		Host.Step();
		Post("EndGame");
		Host.Step();
		Assert.NotNull(Find("WindowFeedback"));
		Click("ButtonFeedbackLater");
		Assert.Equal(2, PlayerPrefs.GetInt("roundsBeforeFeedbackWindow"));

		Settings.ins.isUpgraded = true;
		Load("game_scene");
		Host.Step();
		Post("EndGame");
		Host.Step();
		Assert.NotNull(Find("WindowGameOver"));
	}

	[Fact]
	public void AShotThatWouldEmptyTheBarIsRefusedWithOneAlert()
	{
		var row = RoundWith(0, new Vector3(0, 0, 20), helpSeen: false);
		// chargeRate 0 keeps the bar fixed. At 0.1 a shot would empty it, so it is refused with a
		// sound, a bar animation and the help window; at 0.11 it leaves 0.01 and fires.
		ControlShoot.ins.chargeRate = 0;
		Charge = 0.1f;
		Tap(Enemies(row)[1]);
		Assert.Empty(Host.All<FunctionsOfProjectile>());
		Assert.Equal(0.1f, Charge);
		Assert.True(Logged("Sound outOfPlasma"));
		Assert.True(Find("ChargeBar").GetComponent<Animation>().isPlaying);
		Assert.NotNull(Find("WindowHelpChargeBar"));
		Click("ButtonResumeFromHelp");
		// With the log cleared, a second refused tap makes no sound, so the alert is given once.
		Host.Log.Clear();
		Tap(Enemies(row)[1]);
		Assert.False(Logged("Sound outOfPlasma"));
		Assert.Empty(Host.All<FunctionsOfProjectile>());
		Charge = 0.11f;
		Tap(Enemies(row)[1]);
		Assert.Single(Host.All<FunctionsOfProjectile>());
	}

	[Fact]
	public void SlotsHoldTheLiteCountThenTellSlotsFull()
	{
		LoadGame();
		Pickup("life");
		Pickup("freeze");
		Pickup("push");
		// A lite round fills three slots and refuses a fourth with Slots full!; once upgraded, it
		// accepts a fourth.
		Assert.Equal(new[] { 0f, 85, 170 }, Host.All<ButtonPowerup>().Select(b => b.transform.localPosition.x));
		Pickup("shield");
		Assert.Equal(3, Host.All<ButtonPowerup>().Count);
		Assert.Equal("Slots full!", Label("AlertText"));
		Settings.ins.isUpgraded = true;
		Pickup("shield");
		Assert.Equal(4, Host.All<ButtonPowerup>().Count);
	}

	[Fact]
	public void ExplosionPushFallsWithDistanceAndZeroPowerPushesNothing()
	{
		var enemies = Enemies(RoundWith(0, new Vector3(0, 0, 20)));
		var at = enemies[1].transform.position + Vector3.up;
		Object.Instantiate(enemies[1].explosion, at, Quaternion.identity);
		Host.Step();
		foreach (var e in enemies)
		{
			// r is measured from the enemy's position one frame back, before the push moved it.
			// The push beyond detachVelocity is 10r/(r²+1), so 5 at r = 1 and 3 at r = 3.
			var r = Vector3.Distance(e.transform.position - e.GetComponent<Rigidbody>().velocity / 60, at);
			Assert.True(e.isDetached);
			Assert.Equal(10 * r / (r * r + 1), (e.GetComponent<Rigidbody>().velocity - e.detachVelocity).magnitude, 1);
		}

		var quiet = Enemies(Spawn(0, new Vector3(0, 20, 0)));
		Host.Step(2);
		// An explosion set to power 0 detaches nobody, and every explosion is gone within two
		// seconds.
		Object.Instantiate(quiet[1].explosion, quiet[1].transform.position + Vector3.up, Quaternion.identity).GetComponent<FunctionsOfExplosion>().power = 0;
		Host.Step();
		Assert.All(quiet, e => Assert.False(e.isDetached));
		Seconds(2);
		Assert.Empty(Host.All<FunctionsOfExplosion>());
	}

	[Fact]
	public void PlasmaPowerupsRefillTheBarAndChangeTheShot()
	{
		var enemies = Enemies(RoundWith(0, new Vector3(0, 0, 20)));
		Charge = 0.5f;
		Press(Pickup("plasma_fast"));
		Host.Step();
		// plasma_fast refills the bar to 1 and makes shots fly at 120.
		Assert.Equal(1, Charge, 2);
		Assert.True(Find("ChargeBar").GetComponent<Animation>().isPlaying);
		FunctionsOfProjectile Shot()
		{
			// Taps the first enemy still alive by UnityEngine.Object's bool conversion and returns
			// the newest projectile.
			Tap(enemies.First(e => e));
			return Host.All<FunctionsOfProjectile>().Last();
		}
		Assert.Equal(120, Shot().GetComponent<Rigidbody>().velocity.magnitude, 1);
		Assert.True(Logged("Sound plasmaShotFast"));
		// Knockback gives shots mass 1001 and strong shots deal 20. After the 30-frame wait, one
		// multi shot leaves two projectiles.
		ControlPowerups.ins.isPlasmaKnockbackActive = 1;
		Assert.Equal(1001, Shot().GetComponent<Rigidbody>().mass);
		Assert.True(Logged("Sound plasmaShotKnockback"));
		ControlPowerups.ins.isPlasmaStrongActive = 1;
		Assert.Equal(20, Shot().damage);
		Host.Step(30);
		ControlPowerups.ins.isPlasmaMultiActive = 1;
		Shot();
		Assert.Equal(2, Host.All<FunctionsOfProjectile>().Count);
	}

	[Fact]
	public void FreezeShieldPushAndObliteratorActOnTheEnemies()
	{
		var row = RoundWith(0, new Vector3(0, 0, 20));
		var detached = Enemies(row)[0];
		detached.DetachFromGroup("collision");
		Press(Pickup("freeze"));
		Host.Step();
		// Freeze stops the group's mover and holds the detached enemy kinematic until the 15.1 s
		// have passed.
		Assert.False(row.GetComponent<ActionMoverApproach>().isMoving);
		Assert.True(detached.GetComponent<Rigidbody>().isKinematic);
		Seconds(15.1f);
		Assert.True(row.GetComponent<ActionMoverApproach>().isMoving);
		Assert.False(detached.GetComponent<Rigidbody>().isKinematic);

		Press(Pickup("shield"));
		Host.Step();
		Assert.NotNull(Find("shield(Clone)"));
		// A cruiser placed 8 units behind leaves the station at full 40 life after three seconds
		// under the shield.
		Spawn(2, new Vector3(0, 0, -8));
		Seconds(3);
		Assert.Equal(40, Station.life);

		Press(Pickup("push"));
		// Push detaches every enemy within 25 units, and the obliterator clears all enemies within
		// 0.9 s. Five seconds later the shield is gone too.
		Seconds(0.6f);
		Assert.All(Host.All<FunctionsOfEnemy>().Where(e => e.transform.position.magnitude < 25), e => Assert.True(e.isDetached));

		Press(Pickup("obliterator"));
		Seconds(0.9f);
		Assert.Empty(Host.All<FunctionsOfEnemy>());
		Seconds(5);
		Assert.Null(Find("shield(Clone)"));
		Assert.Equal(0, ControlPowerups.ins.isShieldActive);
	}
}
