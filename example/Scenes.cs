// The host's part of the two scenes: plain C# that builds the objects and prefabs the scripts
// expect, with the values a scene would hold. Art is blank (empty meshes, textures, materials).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registers two scene builders with the host, under the names main_menu and game_scene. Loading
/// either name runs its builder, which makes that scene's objects from scratch, adds the scripts
/// and fills the fields those scripts read. Small helpers do the repeated work: they place an
/// object at a local position under an optional parent, mark prefabs through Host.Prefab, add
/// sphere colliders and rigidbodies, and build windows that start inactive with one child per
/// button type. Both scenes share the fader from Common and a main camera tagged MainCamera that
/// faces the origin. Register adds the builders, so it comes before loading either name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Read in step with PowerupHazards by index: kind i names the button prefab, the pick-up
	/// prefab and the localization key, and PowerupHazards[i] is its minRequiredHazard. The two
	/// arrays must keep the same length (eleven each) and order, and a shorter hazard array would
	/// throw in GameScene.
	/// </summary>
	public static readonly string[] PowerupKinds = { "life", "freeze", "obliterator", "shield", "push", "laser", "lightning", "plasma_multi", "plasma_strong", "plasma_fast", "plasma_knockback" };
	static readonly float[] PowerupHazards = { 0, 0.25f, 1, 0, 0.5f, 0.5f, 0.5f, 0, 0.25f, 0.25f, 0.5f };

	public static void Register()
	{
		Host.Scene("main_menu", MainMenu);
		Host.Scene("game_scene", GameScene);
	}

	/// <summary>
	/// The parent is set before the local position, so x, y and z are relative to the parent; with
	/// no parent they are world coordinates.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Returns the added component, not the object, so callers reach the object through its
	/// gameObject.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component => Make(name, parent).AddComponent<T>();

	/// <summary>
	/// A root object at the origin marked as a prefab; anything later built under it belongs to the
	/// prefab too, as Host.Prefab describes.
	/// </summary>
	static GameObject Prefab(string name) => Host.Prefab(Make(name));

	/// <summary>
	/// Each button type becomes a child named after the type, so typeof(ButtonRestart) gives a
	/// child ButtonRestart carrying that script, and the button is found by its class name. The
	/// window is made inactive only after its buttons are added.
	/// </summary>
	static GameObject Window(string name, GameObject parent, params Type[] buttons)
	{
		var window = Make(name, parent);
		foreach (var b in buttons) Make(b.Name, window).AddComponent(b);
		window.SetActive(false);
		return window;
	}

	/// <summary>
	/// Returns the object, not the collider, so calls chain, as Body and the prefab lines below do.
	/// </summary>
	static GameObject Sphere(GameObject g, float radius, bool trigger = false)
	{
		var c = g.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// A rigidbody plus a sphere collider; the power-up pick-ups are the only bodies built as
	/// triggers.
	/// </summary>
	static GameObject Body(GameObject g, float radius, bool trigger = false)
	{
		g.AddComponent<Rigidbody>();
		return Sphere(g, radius, trigger);
	}

	/// <summary>
	/// One Fader object holds both fade scripts, each with its own blank texture; both scenes call
	/// this.
	/// </summary>
	static void Common()
	{
		var fader = Make("Fader");
		fader.AddComponent<FadeOutLevel>().theTexture = new Texture2D();
		fader.AddComponent<FadeInLevel>().theTexture = new Texture2D();
	}

	/// <summary>
	/// Tagged MainCamera because Camera.main picks the first active, enabled camera with that tag.
	/// LookAt runs after the parent is set, so it turns the camera toward the world origin from its
	/// world position: (0, 0, -20) in the menu, (0, 0, -15) in the game.
	/// </summary>
	static GameObject MainCamera(GameObject parent, float z)
	{
		var cam = Make("Main Camera", parent, 0, 0, z);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<Skybox>();
		cam.transform.LookAt(Vector3.zero);
		return cam;
	}

	static void MainMenu()
	{
		var settings = Add<Settings>("Settings");
		settings.version = "1.0";
		settings.urlGoogle = "https://example.com/store";
		settings.slotsInLiteVersion = 3;
		settings.slotsInFullVersion = 5;
		Add<GameManager>("GameManager");
		Common();
		var control = Make("ControlMainMenu");
		control.AddComponent<ControlMainMenu>();
		control.AddComponent<ControlKeys>();
		control.AddComponent<ControlPurchase>();
		MainCamera(null, -20).AddComponent<ActionMainMenuCamera>();

		// UI Root sits at y = -1000, far below the origin the main camera looks at.
		var ui = Make("UI Root", null, 0, -1000, 0);
		// The label and its HighScore script share one object, and Program reads the label text
		// under the name HighScore.
		Add<UILabel>("HighScore", ui).gameObject.AddComponent<HighScore>();
		Add<UILabel>("Version", ui).gameObject.AddComponent<Version>();
		Add<ButtonPlay>("ButtonPlay", ui);
		Add<ButtonFullVersion>("ButtonFullVersion", ui);
		// This one object carries both ButtonMainBuyFull and ButtonFullVersion.
		Add<ButtonMainBuyFull>("ButtonMainBuyFull", ui).gameObject.AddComponent<ButtonFullVersion>();
		Add<ButtonRestore>("ButtonRestore", ui);
		Add<ButtonHelp>("ButtonHelp", ui);
		Add<ButtonLoginGPGS>("ButtonLoginGPGS", ui);
		Add<ButtonQuit>("ButtonQuit", ui).gameObject.AddComponent<ActivateGUIButton>();
		Add<LoaderRotate>("Loader", ui);
		var popups = Add<ControlGUIPopups>("Popups", ui);
		var challenges = Window("WindowChallenges", popups.gameObject, typeof(ButtonAcceptChallenge));
		challenges.AddComponent<WindowChallenges>();
		// Each popup joins the Popups pool and gets a toggle button named Button plus the popup's
		// name, so PopupOptions gets ButtonPopupOptions. The challenges window is built first so
		// that it can also get WindowChallenges and its accept button.
		foreach (var popup in new[] { Window("PopupOptions", popups.gameObject), Window("PopupCredits", popups.gameObject), challenges })
		{
			popups.itemsPool.Add(popup.transform);
			Add<ActionShowHide>("Button" + popup.name, ui).itemToToggle = popup.transform;
		}
		// This toggle gets no itemToToggle.
		Add<ActionShowHide>("ButtonCloseAll", ui);
	}

	static GameObject Enemy(Transform explosion, GameObject parent = null, float x = 0, float z = 0)
	{
		// With a parent, the enemy is a scene child at local (x, 0, z); without one it is a
		// standalone prefab named Enemy at the origin, which is what the ring markers use. Either
		// way it has a radius 1 rigidbody body.
		var enemy = Body(parent ? Make("Enemy", parent, x, 0, z) : Prefab("Enemy"), 1);
		enemy.tag = "enemy";
		var functions = enemy.AddComponent<FunctionsOfEnemy>();
		functions.maxLife = 20;
		functions.explosion = explosion;
		// Visibility checks need the Renderer: Program's tap on the nearest visible enemy calls
		// GetComponent<Renderer>().isVisible.
		enemy.AddComponent<Renderer>();
		enemy.AddComponent<AudioSource>();
		return enemy;
	}

	static GameObject Group(string name, float hazard, float approachSpeed)
	{
		var group = Prefab(name);
		group.AddComponent<FunctionsOfEnemyGroups>().hazardOfEnemyGroup = hazard;
		group.AddComponent<ActionMoverApproach>().speed = approachSpeed;
		return group;
	}

	/// <summary>Three formations: a row that approaches, a ring that spins out of markers, and a
	/// swaying cruiser of two parts, one behind the other, that die together.</summary>
	static List<Transform> EnemyGroups(Transform explosion)
	{
		var row = Group("GroupRow", 120, 2);
		// Three enemies side by side, at local x = -3, 0 and 3.
		foreach (var x in new[] { -3f, 0, 3 }) Enemy(explosion, row, x);

		var ringGroup = Group("GroupRing", 60, 2.5f);
		ringGroup.AddComponent<ActionMoverSyncChildren>();
		var ring = Make("Ring", ringGroup);
		var rotate = ring.AddComponent<ActionMoverRotate>();
		rotate.speed = 90;
		rotate.isOrientationOutwards = true;
		// Markers sit on a radius 3 circle in the ring's x-y plane, 120 degrees apart: i = 0 gives
		// (3, 0), i = 1 about (-1.5, 2.6) and i = 2 about (-1.5, -2.6). Each marker gets its own
		// Enemy prefab, so three separate prefabs are made.
		for (int i = 0; i < 3; i++)
		{
			var a = i * 2 * Math.PI / 3;
			Make("Marker", ring, 3 * (float)Math.Cos(a), 3 * (float)Math.Sin(a)).AddComponent<ActionEnemyMarker>().enemyPrefab = Enemy(explosion).transform;
		}

		var cruiserGroup = Group("GroupCruiser", 40, 1);
		// Unlike the ring's, this ActionMoverSyncChildren has sync set to true.
		cruiserGroup.AddComponent<ActionMoverSyncChildren>().sync = true;
		var cruiser = Make("Cruiser", cruiserGroup);
		cruiser.AddComponent<FunctionsOfEnemyCruiser>();
		cruiser.AddComponent<ActionMoverOscillate>();
		// The two halves sit 1.5 units either side of the cruiser's centre on z, 3 units apart.
		Enemy(explosion, cruiser, 0, -1.5f);
		Enemy(explosion, cruiser, 0, 1.5f);
		// Order is row, ring, cruiser.
		return new List<Transform> { row.transform, ringGroup.transform, cruiserGroup.transform };
	}

	static void GameScene()
	{
		Common();
		// All game controllers share this one object; ControlPurchase gets its own Purchase
		// object.
		var controller = Make("GameController");
		var level = controller.AddComponent<ControlLevel>();
		var shoot = controller.AddComponent<ControlShoot>();
		var gui = controller.AddComponent<ControlGUI>();
		var wave = controller.AddComponent<ControlWave>();
		var generateEnemies = controller.AddComponent<GenerateEnemies>();
		var generatePowerups = controller.AddComponent<GeneratePowerups>();
		var powerups = controller.AddComponent<ControlPowerups>();
		var cameraMovement = controller.AddComponent<ControlCameraMovement>();
		controller.AddComponent<ControlSound>();
		controller.AddComponent<ControlKeys>();
		Make("Purchase").AddComponent<ControlPurchase>();

		var environment = Prefab("Environment");
		environment.AddComponent<FunctionsOfEnvironment>().skyboxMaterial = new Material();
		level.environments = new[] { environment.transform };
		level.bonusPrefab = Prefab("BonusSatellite").transform;
		level.bonusPrefab2 = Prefab("BonusFreighter").transform;
		foreach (var bonus in new[] { level.bonusPrefab, level.bonusPrefab2 })
		{
			bonus.gameObject.AddComponent<Rigidbody>();
			bonus.gameObject.AddComponent<VelocityStart>();
		}

		// A kinematic radius 2 body on layer 11, the same layer the shield effect gets below.
		var station = Body(Make("SpaceStation"), 2);
		station.layer = 11;
		station.GetComponent<Rigidbody>().isKinematic = true;
		station.AddComponent<MeshFilter>().mesh = new Mesh();
		var functionsOfStation = station.AddComponent<FunctionsOfStation>();
		functionsOfStation.maxLife = 40;
		functionsOfStation.meshUpgraded = new Mesh();
		functionsOfStation.gameOverExplosion = Prefab("GameOverExplosion").transform;
		var stationExplosion = functionsOfStation.gameOverExplosion.gameObject.AddComponent<FunctionsOfExplosion>();
		stationExplosion.radius = 30;
		stationExplosion.power = 50;
		// Turrets sit 2.5 units above and below the station's centre, just outside its radius 2
		// collider.
		shoot.turretMain = Make("TurretMain", station, 0, 2.5f, 0).transform;
		shoot.turretMain.gameObject.AddComponent<AudioSource>();
		shoot.turretSecondary = Make("TurretSecondary", station, 0, -2.5f, 0).transform;

		// One explosion prefab (radius 5, power 10) is shared by every enemy. It is far smaller
		// than the station's game-over blast (radius 30, power 50).
		var explosion = Prefab("Explosion");
		var functionsOfExplosion = explosion.AddComponent<FunctionsOfExplosion>();
		functionsOfExplosion.radius = 5;
		functionsOfExplosion.power = 10;
		// The enemy generator and the power-up controller get the same holder transform.
		var enemyHolder = Make("EnemyHolder").transform;
		generateEnemies.enemyHolder = enemyHolder;
		powerups.enemyHolder = enemyHolder;
		generateEnemies.enemyGroupsAll = EnemyGroups(explosion.transform);

		// Plasma shots are radius 0.4 bodies tagged bullet, on layer 10 rather than the station's
		// layer 11.
		var plasma = Body(Prefab("PlasmaShot"), 0.4f);
		plasma.tag = "bullet";
		plasma.layer = 10;
		plasma.AddComponent<FunctionsOfProjectile>();
		shoot.plasmaShot = plasma.transform;
		shoot.plasmaShotDamage = 10;
		shoot.plasmaShotSpeed = 60;
		shoot.plasmaShotMass = 1;
		shoot.chargeConsume = 10;
		shoot.chargeRate = 5;
		shoot.beamMat = new Material();
		var laser = Prefab("LaserShot");
		laser.AddComponent<Xft.XffectComponent>();
		laser.AddComponent<FunctionsOfLaser>();
		shoot.laserShot = laser.transform;
		var lightning = Prefab("LightningShot");
		lightning.AddComponent<Xft.XffectComponent>();
		lightning.AddComponent<FunctionsOfLightning>();
		shoot.lightningShot = lightning.transform;

		powerups.lifeEffect = Prefab("life").transform;
		powerups.freezeEffect = Prefab("freeze").transform;
		powerups.obliteratorEffect = Prefab("obliterator").transform;
		// Of the effects, only the shield gets a collider: a radius 4 sphere, twice the station's
		// radius, on the station's layer 11.
		powerups.shieldEffect = Sphere(Prefab("shield"), 4).transform;
		powerups.shieldEffect.gameObject.layer = 11;
		powerups.pushEffect = Prefab("push").transform;
		powerups.laserGlowEffect = Prefab("laserGlow").transform;
		powerups.lightningGlowEffect = Prefab("lightningGlow").transform;
		generatePowerups.powerupsAll = new List<Transform>();
		// Each kind links a button prefab to a trigger pick-up prefab. For example, i = 1 makes
		// button_powerup_freeze and powerup_freeze, with key powerup_name_freeze and minimum
		// hazard 0.25.
		for (int i = 0; i < PowerupKinds.Length; i++)
		{
			var button = Prefab("button_powerup_" + PowerupKinds[i]);
			button.AddComponent<ButtonPowerup>().duration = 8;
			button.AddComponent<UITexture>();
			var powerup = Body(Prefab("powerup_" + PowerupKinds[i]), 0.5f, true);
			var functionsOfPowerup = powerup.AddComponent<FunctionsOfPowerup>();
			functionsOfPowerup.powerupButton = button.transform;
			functionsOfPowerup.powerupLocalizationKey = "powerup_name_" + PowerupKinds[i];
			functionsOfPowerup.minRequiredHazard = PowerupHazards[i];
			generatePowerups.powerupsAll.Add(powerup.transform);
		}

		// Each of the three group hazards (120, 60 and 40) is below startMaxGroupHazard, 130.
		wave.startTotalHazardToGenerate = 600;
		wave.startMaxHazardOnStage = 400;
		wave.startMaxGroupHazard = 130;

		// Rig, shaker and camera are nested in that order, and the shaker carries the Animation.
		// With the rig at the origin, the camera ends up 15 units behind the station.
		var rig = Make("CameraRig");
		var shaker = Make("CameraShaker", rig);
		shaker.AddComponent<Animation>();
		MainCamera(shaker, -15);
		cameraMovement.spaceStation = station.transform;
		cameraMovement.cameraRig = rig.transform;
		cameraMovement.cameraShaker = shaker.transform;
		cameraMovement.camFloor = -5;
		cameraMovement.camCeil = 5;

		var ui = Make("UI Root", null, 0, -1000, 0);
		// These label names match the ones Program prints.
		gui.scoreText = Add<UILabel>("ScoreText", ui).gameObject;
		gui.alertText = Add<UILabel>("AlertText", ui).gameObject;
		gui.waveText = Add<UILabel>("WaveText", ui).gameObject;
		gui.powerupAlertText = Add<UILabel>("PowerupAlertText", ui).gameObject;
		var chargeBar = Add<UISlider>("ChargeBar", ui).gameObject;
		chargeBar.AddComponent<ActionChargeBar>();
		chargeBar.AddComponent<Animation>();
		shoot.chargeBar = chargeBar.transform;
		Add<UISlider>("HealthBar", ui).gameObject.AddComponent<ActionHealthBar>().functionsOfStation = functionsOfStation;
		// The pause button gets a radius 0.1 sphere collider. Sphere returns the object, and that
		// object is what gui.buttonPause holds.
		gui.buttonPause = Sphere(Add<ButtonPause>("ButtonPause", ui).gameObject, 0.1f);
		var pausePlace = gui.buttonPause.AddComponent<PositionGUI>();
		// The GUI camera is not tagged MainCamera, so Camera.main still returns the scene's main
		// camera.
		pausePlace.guiCamera = Add<Camera>("GUI Camera", ui);
		pausePlace.guiCamera.orthographic = true;
		pausePlace.posX = positionX.right;
		pausePlace.posY = positionY.top;
		pausePlace.offsetX = -1;
		pausePlace.offsetY = 1;
		gui.slotHolder = Make("SlotHolder", ui);
		gui.slotPrefab = Prefab("Slot").transform;
		Make("PowerupButtons", ui);

		// The GetFull variants keep the same main menu and restart buttons and add a
		// ButtonFullVersion and WindowGetFull.
		gui.guiWindowPauseDefault = Window("WindowPause", ui, typeof(ButtonMainMenu), typeof(ButtonRestart));
		gui.guiWindowPauseGetFull = Window("WindowPauseGetFull", ui, typeof(ButtonMainMenu), typeof(ButtonRestart), typeof(ButtonFullVersion));
		gui.guiWindowPauseGetFull.AddComponent<WindowGetFull>();
		gui.guiWindowGameOverDefault = Window("WindowGameOver", ui, typeof(ButtonMainMenu), typeof(ButtonRestart));
		gui.guiWindowGameOverGetFull = Window("WindowGameOverGetFull", ui, typeof(ButtonMainMenu), typeof(ButtonRestart), typeof(ButtonFullVersion));
		gui.guiWindowGameOverGetFull.AddComponent<WindowGetFull>();
		gui.guiWindowGameoverFeedback = Window("WindowFeedback", ui, typeof(ButtonFeedbackYes), typeof(ButtonFeedbackNo), typeof(ButtonFeedbackLater));
		gui.guiWindowHelpChargeBar = Window("WindowHelpChargeBar", ui, typeof(ButtonResumeFromHelp));
		gui.guiWindowHelpPowerups = Window("WindowHelpPowerups", ui, typeof(ButtonResumeFromHelp));
		gui.guiWindowShowAd = Window("WindowShowAd", ui, typeof(ButtonShowAd), typeof(ButtonDontShowAd));
		var popups = Add<ControlGUIPopups>("Popups", ui);
		// Only the help and ad windows join this pool; each of their button children also gets an
		// ActionShowHide with no itemToToggle set.
		foreach (var window in new[] { gui.guiWindowHelpChargeBar, gui.guiWindowHelpPowerups, gui.guiWindowShowAd })
		{
			popups.itemsPool.Add(window.transform);
			foreach (Transform button in window.transform) button.gameObject.AddComponent<ActionShowHide>();
		}
	}
}
