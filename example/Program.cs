// The start: loads the main menu, clicks Play and plays a round as a user would, printing what a
// player sees as it changes. After three minutes the player stops defending; the station falls,
// and the player leaves the game-over window for the main menu.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	const int MaxFrames = 60 * 600;
	/// <summary>After three minutes the player stops shooting, so the station falls.</summary>
	const int DefendFrames = 60 * 180;
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	public static void Main()
	{
		Host.Quiet = true;
		UnityEngine.Random.InitState(7);
		Scenes.Register();
		Application.LoadLevel("main_menu");
		Host.Step(2);
		GameObject.Find("Main Camera").SendMessage("AnimationDone");
		Show("HighScore", "Version");
		Click("ButtonPlay");
		Host.StepUntil(() => Application.loadedLevelName == "game_scene", 120);
		Console.WriteLine("-- game_scene");
		int ads = 0, frame = 0, lastTap = 0;
		var leaving = false;
		for (; frame < MaxFrames && Application.loadedLevelName == "game_scene"; frame++)
		{
			Show("WaveText", "AlertText", "ScoreText", "PowerupAlertText");
			if (Active("WindowShowAd"))
			{
				Console.WriteLine(ads == 0 ? "Station down: watching an ad to continue" : "Station down again: no more ads");
				Click(ads++ == 0 ? "ButtonShowAd" : "ButtonDontShowAd");
			}
			else if (Active("WindowHelpChargeBar") || Active("WindowHelpPowerups"))
			{
				Console.WriteLine("Help window: resuming");
				Click("ButtonResumeFromHelp");
			}
			else if ((Active("WindowGameOverGetFull") || Active("WindowGameOver")) && !leaving)
			{
				leaving = true;
				Console.WriteLine("Game over window: back to the main menu");
				Click("ButtonMainMenu");
			}
			else if (frame >= DefendFrames) { }
			else if (UsePowerup()) { }
			else if (frame - lastTap >= 60 && TapNearestEnemy())
				lastTap = frame;
			Host.Step();
		}
		Host.StepUntil(() => Application.loadedLevelName == "main_menu", 120);
		Host.Step(2);
		Console.WriteLine("-- " + Application.loadedLevelName + " after " + frame + " frames");
		Show("HighScore");
		foreach (var error in Host.Log.Where(l => l.StartsWith("Error")).Distinct()) Console.WriteLine(error);
	}

	static bool Active(string name) => GameObject.Find(name);

	static void Click(string name) => GameObject.Find(name).SendMessage("OnClick");

	static void Show(params string[] labels)
	{
		foreach (var name in labels)
		{
			var label = GameObject.Find(name)?.GetComponent<UILabel>();
			if (label == null || (shown.TryGetValue(name, out var old) && old == label.text)) continue;
			shown[name] = label.text;
			if (label.text != "") Console.WriteLine(name + ": " + label.text);
		}
	}

	/// <summary>Presses and clicks a power-up button that has not been used yet.</summary>
	static bool UsePowerup()
	{
		var button = Host.All<ButtonPowerup>().FirstOrDefault(b => !used.Contains(b));
		if (button == null) return false;
		used.Add(button);
		Console.WriteLine("Using " + button.name);
		button.SendMessage("OnPress", true);
		button.SendMessage("OnClick");
		button.SendMessage("OnPress", false);
		return true;
	}

	static readonly HashSet<ButtonPowerup> used = new HashSet<ButtonPowerup>();

	/// <summary>A tap (Began, then Ended) on the screen point of the enemy nearest the station.</summary>
	static bool TapNearestEnemy()
	{
		var camera = Camera.main;
		var enemy = Host.All<FunctionsOfEnemy>().Where(e => e.isAlive && e.GetComponent<Renderer>().isVisible)
			.OrderBy(e => e.transform.position.magnitude).FirstOrDefault();
		if (enemy == null) return false;
		var point = camera.WorldToScreenPoint(enemy.transform.position);
		Host.Touch(TouchPhase.Began, point);
		Host.Step();
		Host.Touch(TouchPhase.Ended, point);
		return true;
	}
}
