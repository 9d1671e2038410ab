// Stand-in for the Unity engine's runtime services: Time (following the host's frame loop),
// Application (scenes registered by the host, Quit), the keyboard and mouse as a device that the
// host presses, PlayerPrefs kept in a file, Resources giving blank placeholders, Debug printing a
// line, Gizmos doing nothing, and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float frameTime, frameDelta, fixedStepTime, unscaled;
		static bool inFixedStep;
		internal static float levelLoadTime;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return inFixedStep ? fixedStepTime : frameTime; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float fixedTime { get { return fixedStepTime; } }
		public static float unscaledTime { get { return unscaled; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

		internal static void BeginFrame(float dt)
		{
			unscaled += dt;
			frameDelta = dt * timeScale;
			frameTime += frameDelta;
		}
		internal static void BeginFixedStep() { fixedStepTime += fixedDeltaTime; inFixedStep = true; }
		internal static void EndFixedStep() { inFixedStep = false; }
	}

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXDashboardPlayer, WindowsEditor, PS3, XBOX360, LinuxPlayer, LinuxEditor, PS4, XboxOne
	}

	public static class Application
	{
		public static bool isEditor { get { return EngineHost.IsEditor; } }
		/// <summary>
		/// Always true in this stub; in Unity it is false while the editor is not in play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Reports only the Linux editor or player, chosen by the host's flag; Unity reports the
		/// platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return EngineHost.IsEditor ? RuntimePlatform.LinuxEditor : RuntimePlatform.LinuxPlayer; } }
		public static void Quit() { EngineHost.QuitRequested = true; }
		public static bool CanStreamedLevelBeLoaded(string name) { return EngineHost.HasScene(name); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return EngineHost.LoadSceneAsync(name); }
	}

	public enum KeyCode
	{
		Return = 13, Escape = 27, Space = 32, Alpha1 = 49,
		A = 97, D = 100, M = 109, R = 114, S = 115, W = 119, Z = 122,
		KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, LeftAlt = 308, Mouse0 = 323
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressing = new HashSet<KeyCode>(), releasing = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		// ---- host side ----
		public static void Press(KeyCode k) { pressing.Add(k); }
		public static void Release(KeyCode k) { releasing.Add(k); }

		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			foreach (var k in pressing) if (held.Add(k)) down.Add(k);
			foreach (var k in releasing) if (held.Remove(k)) up.Add(k);
			pressing.Clear();
			releasing.Clear();
		}

		// ---- engine side ----
		public static bool GetKey(KeyCode k) { return held.Contains(k) || up.Contains(k) && down.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool anyKey { get { return held.Count > 0 || down.Count > 0; } }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		/// <summary>
		/// Only Horizontal and Vertical are read, from the arrow and WASD keys, and any other name
		/// gives 0; Unity throws for an axis not set up in its input manager.
		/// </summary>
		public static float GetAxisRaw(string name)
		{
			if (name == "Horizontal") return Keys(KeyCode.RightArrow, KeyCode.D) - Keys(KeyCode.LeftArrow, KeyCode.A);
			if (name == "Vertical") return Keys(KeyCode.UpArrow, KeyCode.W) - Keys(KeyCode.DownArrow, KeyCode.S);
			return 0;
		}
		static float Keys(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1 : 0; }
	}

	/// <summary>Kept in memory, written to a file at Save and when the application quits, read back
	/// at the next start: the file named by PLAYERPREFS_FILE, else playerprefs.txt in the working folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt"); }
		}
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var i = line.IndexOf('=');
						if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
					}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out var s) && int.TryParse(s, out var v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>
	/// Load never gives null here: any path yields a new blank sprite, while Unity returns null
	/// when no asset lies at the path.
	/// </summary>
	public static class Resources
	{
		/// <summary>Missing art: a blank placeholder sprite named after its path.</summary>
		public static Object Load(string path) { return new Sprite { name = path }; }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Print(message?.ToString()); }
		public static void LogWarning(object message) { EngineHost.Print("Warning: " + message); }
		public static void LogError(object message) { EngineHost.Print("Error: " + message); }
		public static void LogException(Exception e)
		{
			EngineHost.Exceptions.Add(e);
			EngineHost.Print("Exception: " + e);
		}
		/// <summary>
		/// Both DrawLine overloads do nothing here; in Unity they draw in the scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class UnityException : Exception { }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
