using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the start's scenes through the engine stand-in, as the host does.</summary>
public abstract class Play
{
	protected Play()
	{
		Host.Reset();
		Host.Quiet = true;
		UnityEngine.Random.InitState(1);
		Scenes.Register();
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Step();
	}

	/// <summary>The main menu first (Settings lives there), then the round; no help popups.</summary>
	protected static void LoadGame(bool helpSeen = true)
	{
		Load("main_menu");
		Host.Step();
		if (helpSeen)
		{
			PlayerPrefs.SetInt("isHelpPowerupsTriggered", 1);
			PlayerPrefs.SetInt("isHelpChargeBarTriggered", 1);
		}
		Load("game_scene");
		Host.Step();
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static void Click(string name) => Find(name).SendMessage("OnClick");
	protected static string Label(string name) => Find(name).GetComponent<UILabel>().text;
	protected static bool Logged(string line) => Host.Log.Contains(line);
	protected static void Seconds(float seconds) => Host.Step((int)System.Math.Round(seconds * 60));
	protected static void Post(string name, object data = null) => NotificationCenter.DefaultCenter().PostNotification(ControlLevel.ins, name, data);
	protected static FunctionsOfStation Station => Find("SpaceStation").GetComponent<FunctionsOfStation>();
	protected static float Charge { get => Find("ChargeBar").GetComponent<UISlider>().value; set => Find("ChargeBar").GetComponent<UISlider>().value = value; }

	/// <summary>A round with no generated enemies and one group placed at position.</summary>
	protected static Transform RoundWith(int group, Vector3 position, bool helpSeen = true)
	{
		LoadGame(helpSeen);
		GenerateEnemies.ins.allowedToGenerate = false;
		var clone = Spawn(group, position);
		Host.Step(2);
		return clone;
	}

	/// <summary>A clone of one of the scene's enemy group prefabs, placed and facing the station.</summary>
	protected static Transform Spawn(int group, Vector3 position)
	{
		var clone = Object.Instantiate(GenerateEnemies.ins.enemyGroupsAll[group]);
		clone.parent = GenerateEnemies.ins.enemyHolder;
		clone.position = position;
		return clone;
	}

	protected static FunctionsOfEnemy[] Enemies(Transform group) => Host.All<FunctionsOfEnemy>().Where(e => Under(e.transform, group)).ToArray();

	static bool Under(Transform t, Transform group)
	{
		for (; t != null; t = t.parent)
			if (t == group) return true;
		return false;
	}

	/// <summary>A touch that begins and ends on the enemy's screen point.</summary>
	protected static void Tap(Component enemy)
	{
		var point = Camera.main.WorldToScreenPoint(enemy.transform.position);
		Host.Touch(TouchPhase.Began, point);
		Host.Step();
		Host.Touch(TouchPhase.Ended, point);
		Host.Step();
	}

	/// <summary>A power-up of the kind dropped onto the station: its button appears in a slot.</summary>
	protected static ButtonPowerup Pickup(string kind)
	{
		var prefab = GameObject.Find("GameController").GetComponent<GeneratePowerups>().powerupsAll.First(p => p.name == "powerup_" + kind);
		Object.Instantiate(prefab, new Vector3(0, 2.4f, 0), Quaternion.identity);
		Host.Step(2);
		return Host.All<ButtonPowerup>().LastOrDefault();
	}

	/// <summary>NGUI's press, click and release on a button.</summary>
	protected static void Press(Component button)
	{
		button.SendMessage("OnPress", true);
		button.SendMessage("OnClick");
		button.SendMessage("OnPress", false);
	}
}
