// Stand-in for the NGUI widgets that src/ uses (UILabel, UISlider, UITexture, NGUITools) and its
// Localization, which reads the project's CSV file (Resources/Localization.csv beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UITexture : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float sliderValue = 1;

	/// <summary>Kept within 0..1.</summary>
	public float value { get => sliderValue; set => sliderValue = Mathf.Clamp01(value); }
}

public static class NGUITools
{
	/// <summary>An instance of the prefab under parent, at local zero, identity rotation, unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var child = UnityEngine.Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
		return child;
	}
}

/// <summary>First row: KEY and the language names; a missing key returns the key itself.</summary>
public static class Localization
{
	static string[] languages;
	static Dictionary<string, string[]> rows;
	public static string language = "English";

	public static string[] knownLanguages { get { Load(); return languages; } }

	public static string Get(string key)
	{
		Load();
		var column = Array.IndexOf(languages, language);
		return rows.TryGetValue(key, out var row) && column >= 0 && column < row.Length ? row[column] : key;
	}

	static void Load()
	{
		if (rows != null) return;
		var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv")).Where(l => l.Trim().Length > 0).ToList();
		languages = lines[0].Split(',').Skip(1).ToArray();
		rows = lines.Skip(1).Select(l => l.Split(',')).ToDictionary(cells => cells[0], cells => cells.Skip(1).ToArray());
	}
}
