// Stand-in for the rest of UnityEngine that src/ calls: camera, input, time, application,
// PlayerPrefs, logging and the plain members that only hold values (renderers, materials, audio,
// animation, GUI drawing).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android, LinuxPlayer }
	public enum SystemLanguage { English }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		internal static double now;
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Write(message?.ToString());
		public static void LogError(object message) => Host.Write("Error: " + message);
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) => World.pendingLevel = name;
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
		public static void Quit()
		{
			Debug.Log("Quit");
			Host.QuitRequested = true;
		}
	}

	/// <summary>In memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static bool HasKey(string key) => ints.ContainsKey(key);
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The host sets the touches and released keys of the next frame; both clear after it.</summary>
	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static Vector3 lastPosition;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static Vector3 mousePosition => touches.Length > 0 ? (Vector3)touches[0].position : lastPosition;
	}

	/// <summary>A perspective camera over Screen.width x Screen.height; its projections invert each other.
	/// When orthographic, ScreenToWorldPoint maps the screen onto a view rectangle orthographicSize high each way.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		public static Camera main => World.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

		float Tan => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		float Aspect => (float)Screen.width / Screen.height;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / (l.z * Tan * Aspect) + 1) * Screen.width / 2, (l.y / (l.z * Tan) + 1) * Screen.height / 2, l.z);
		}

		/// <summary>A screen point on the view rectangle half high at the given depth, in the camera's own axes.</summary>
		Vector3 View(Vector3 screen, float half, float depth) => new Vector3((screen.x * 2 / Screen.width - 1) * half * Aspect, (screen.y * 2 / Screen.height - 1) * half, depth);

		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * View(position, Tan, 1));
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * View(position, orthographic ? orthographicSize : Tan * position.z, position.z);
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Mesh : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : default;
		public void SetColor(string property, Color color) => colors[property] = color;
		public float GetFloat(string property) => floats.TryGetValue(property, out var f) ? f : 0;
		public void SetFloat(string property, float value) => floats[property] = value;
	}

	public class Renderer : Component
	{
		Material own;
		public Material material { get => own ??= new Material(); set => own = value; }

		/// <summary>In front of the main camera and on screen.</summary>
		public bool isVisible
		{
			get
			{
				var cam = Camera.main;
				if (!cam) return false;
				var s = cam.WorldToScreenPoint(transform.position);
				return s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
			}
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying;
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
		public void Play() => isPlaying = true;
	}

	/// <summary>Immediate-mode GUI: keeps depth and color, draws nothing.</summary>
	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
