// HOST SIDE of the Unity engine stand-in: not an engine API. The start and the tests drive the game
// through it, as the engine's player loop would: scenes registered by name, one frame at a time
// (fixed steps with the physics step, Update, animation, LateUpdate, destruction), keys
// pressed and released, and the application's end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, AsyncOperation>> pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
		static List<GameObject> deferred;
		static int deferDepth;

		/// <summary>Every line the game logged, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Exceptions thrown by the game's scripts, which the loop logs and survives as the engine does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Game time of one frame (60 frames a second).</summary>
		public static float FrameTime = 1f / 60f;
		/// <summary>Whether Application.isEditor answers true.</summary>
		public static bool IsEditor;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		public static bool Echo = true;

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
		internal static bool HasScene(string name) { return scenes.ContainsKey(name); }

		/// <summary>Builds a registered scene now, as a scene load does: every object is created and
		/// its fields set before any Awake runs.</summary>
		public static void LoadScene(string name)
		{
			using (DeferAwake()) scenes[name]();
			Time.levelLoadTime = Time.time;
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			var op = new AsyncOperation();
			pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		/// <summary>Runs frames for that much game time, or until the application quits.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += FrameTime) Frame();
		}

		/// <summary>Presses a key for that much game time, then releases it.</summary>
		public static void Hold(KeyCode key, float seconds)
		{
			Input.Press(key);
			Run(seconds);
			Input.Release(key);
			Frame();
		}

		public static void Frame()
		{
			Input.BeginFrame();
			foreach (var load in pendingLoads.ToArray())
			{
				LoadScene(load.Key);
				load.Value.isDone = true;
				pendingLoads.Remove(load);
			}
			Time.BeginFrame(FrameTime);
			StartPass();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.BeginFixedStep();
				Broadcast("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Time.EndFixedStep();
			}
			StartPass();
			Broadcast("Update");
			foreach (var anim in Components<Animation>()) anim.Tick(Time.deltaTime);
			Broadcast("LateUpdate");
			foreach (var d in pendingDestroy.Where(d => d.Value <= Time.time).ToArray())
			{
				pendingDestroy.Remove(d);
				DestroyNow(d.Key);
			}
		}

		/// <summary>Ends the application as the engine does: OnApplicationQuit, then the prefs are written.</summary>
		public static void Quit()
		{
			foreach (var c in all.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()) Messages.Send(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// ---- engine side ----

		internal static IEnumerable<GameObject> AllGameObjects() { return all.Where(g => !g.destroyed).ToArray(); }
		internal static void Register(GameObject go) { all.Add(go); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Components<MonoBehaviour>().Where(b => b.enabled && b.awoken);
		}
		internal static IEnumerable<T> Components<T>() where T : Component
		{
			return all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToArray();
		}

		static void StartPass()
		{
			foreach (var b in Behaviours().Where(b => !b.started).ToArray())
			{
				if (b.started || !b.isActiveAndEnabled) continue;
				b.started = true;
				Messages.Send(b, "Start");
			}
		}

		static void Broadcast(string message)
		{
			foreach (var b in Behaviours().Where(b => b.started && Messages.Has(b, message)).ToArray())
				if (b.isActiveAndEnabled && !b.destroyed) Messages.Send(b, message);
		}

		internal static void SendToObject(GameObject go, string message, object arg)
		{
			if (!go.activeInHierarchy) return;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
				if (b.enabled && b.awoken && !b.destroyed) Messages.Send(b, message, arg);
		}

		internal static IDisposable DeferAwake()
		{
			if (deferDepth++ == 0) deferred = new List<GameObject>();
			return new Deferral();
		}
		sealed class Deferral : IDisposable
		{
			public void Dispose()
			{
				if (--deferDepth > 0) return;
				var list = deferred;
				deferred = null;
				foreach (var go in list.Distinct().ToArray()) if (go.activeInHierarchy) WakeObject(go);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (deferred != null) { deferred.Add(c.gameObject); return; }
			if (c.gameObject.activeInHierarchy) Wake(c);
		}

		static void WakeObject(GameObject go) { foreach (var c in go.components.ToArray()) Wake(c); }
		static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour) Messages.Send(c, "Awake");
			}
			if (c is MonoBehaviour b && b.enabled && b.gameObject.activeInHierarchy) Messages.Send(b, "OnEnable");
		}

		internal static List<GameObject> ActiveSubtree(GameObject go)
		{
			var list = new List<GameObject>();
			Collect(go, list);
			return list;
		}
		static void Collect(GameObject go, List<GameObject> list)
		{
			if (!go.activeInHierarchy) return;
			list.Add(go);
			foreach (Transform child in go.transform) Collect(child.gameObject, list);
		}

		internal static void ActivationChanged(List<GameObject> before, List<GameObject> after)
		{
			foreach (var go in before.Except(after))
				foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
					if (b.enabled && b.awoken) Messages.Send(b, "OnDisable");
			foreach (var go in after.Except(before))
			{
				if (deferred != null) deferred.Add(go);
				else WakeObject(go);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || b.gameObject == null || !b.gameObject.activeInHierarchy || !(b is MonoBehaviour)) return;
			Messages.Send(b, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void ScheduleDestroy(Object o, float delay)
		{
			if (o != null) pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				bool wasActive = go.activeInHierarchy;
				foreach (var c in go.components.ToArray()) DestroyComponent(c, wasActive);
				go.transform.parentT?.children.Remove(go.transform);
				go.destroyed = true;
				all.Remove(go);
			}
			else if (o is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is MonoBehaviour b && b.awoken)
			{
				if (active && b.enabled) Messages.Send(b, "OnDisable");
				Messages.Send(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static void Print(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}
	}

	public sealed class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
