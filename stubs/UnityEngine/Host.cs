// The host's side of the engine stand-in, in one place: the start (example/) and the tests build
// scenes and prefabs, step frames, give touches and keys, and reset the world between runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Every line logged (Debug.Log, print, sounds, opened addresses).</summary>
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested;
		public static bool Quiet;

		internal static void Write(string line)
		{
			Log.Add(line);
			if (!Quiet) Console.WriteLine(line);
		}

		/// <summary>Registers the builder that Application.LoadLevel(name) runs.</summary>
		public static void Scene(string name, Action builder) => World.scenes[name] = builder;

		/// <summary>Marks a built object, with all that is or will be built under it, as an asset:
		/// outside the scene, never woken, kept on loads.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			prefab.asset = true;
			return prefab;
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) World.Step();
		}

		/// <summary>Steps until the condition holds, at most the given number of frames.</summary>
		public static bool StepUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !condition(); i++) World.Step();
			return condition();
		}

		/// <summary>The touches of the next frame.</summary>
		public static void Touch(TouchPhase phase, Vector2 position)
		{
			Input.touches = new[] { new Touch { phase = phase, position = position } };
			Input.lastPosition = position;
		}

		/// <summary>A key released in the next frame.</summary>
		public static void KeyUp(KeyCode key) => Input.keysUp.Add(key);

		/// <summary>Live components of a type in the scene.</summary>
		public static List<T> All<T>() where T : Component =>
			World.Live().SelectMany(g => g.components.OfType<T>()).Where(c => c).ToList();

		public static void Reset()
		{
			World.Reset();
			Physics.Reset();
			NotificationCenter.Reset();
			UnityEngine.Purchasing.Store.Reset();
			PlayerPrefs.ints.Clear();
			Input.touches = new Touch[0];
			Input.keysUp.Clear();
			Input.lastPosition = Vector3.zero;
			Time.now = 0;
			Time.timeScale = 1;
			Log.Clear();
			QuitRequested = false;
		}
	}
}
