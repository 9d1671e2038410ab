// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with Unity's lifetime rules (Awake/OnEnable when active, Start before the first
// Update, destruction at the end of the frame, a destroyed object compares equal to null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		int instanceId = --lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName ?? ""; } set { objectName = value; } }
		public int GetInstanceID() { return instanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Cloner.Clone(go, null);
			if (original is Component c) return Cloner.Clone(c.gameObject, c);
			// A null original fails here at original.GetType() with a NullReferenceException,
			// unlike Unity, which throws an ArgumentException. With allFields set to true, private
			// fields without SerializeField are copied too, unlike Unity, which copies only
			// serialized state.
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			Cloner.CopyFields(original, copy, null, true);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static void Destroy(Object o) { EngineHost.ScheduleDestroy(o, 0); }
		/// <summary>Nothing to do: scenes are only ever loaded additively here, never unloaded.</summary>
		public static void DontDestroyOnLoad(Object o) { }
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineHost.AllGameObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		Transform t;
		public int layer;
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] componentTypes)
		{
			this.name = name;
			t = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(t);
			EngineHost.Register(this);
			foreach (var type in componentTypes)
				if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag, unlike Unity, which throws when the tag is not defined
		/// in the project.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value; } }
		public bool CompareTag(string other) { return tagName == other; }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfFlag && (t.parent == null || t.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag || destroyed) return;
			var before = EngineHost.ActiveSubtree(this);
			activeSelfFlag = value;
			EngineHost.ActivationChanged(before, EngineHost.ActiveSubtree(this));
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			EngineHost.ComponentAdded(c);
			return c;
		}

		static bool Live(Component c) { return !c.destroyed; }
		public T GetComponent<T>() { return components.Where(Live).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => Live(c) && type.IsInstanceOfType(c)); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var result = new List<T>();
			Collect(this, includeInactive, result);
			return result.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			result.AddRange(go.components.Where(Live).OfType<T>());
			foreach (Transform child in go.transform) Collect(child.gameObject, includeInactive, result);
		}
		public T GetComponentInParent<T>()
		{
			for (var p = t; p != null; p = p.parent)
			{
				var c = p.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			return EngineHost.AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && (g.name == name || PathOf(g).EndsWith("/" + name)));
		}
		static string PathOf(GameObject g) { return g.transform.parent == null ? "/" + g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name; }

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Only a MeshFilter holding an empty Mesh named after the type and a MeshRenderer are
			// added, unlike Unity, which gives the primitive a real mesh and a matching collider.
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
			go.AddComponent<MeshRenderer>();
			return go;
		}
	}

	public enum PrimitiveType { Sphere }

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		// Engine-side lifetime flags.
		internal bool awoken, started;
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (value == enabledFlag) return;
				enabledFlag = value;
				EngineHost.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour { }

	// Calls engine messages by name on private methods too, as the engine does.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			cache[(type, name)] = m;
			return m;
		}

		internal static bool Has(Component c, string name) { return Find(c.GetType(), name) != null; }

		internal static bool Send(Component c, string name, object arg = null)
		{
			var m = Find(c.GetType(), name);
			if (m == null) return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}
	}

	// Copies a hierarchy as Instantiate does: serialized fields are copied, references into the
	// copied hierarchy point to the copies, everything else keeps its initial value.
	internal static class Cloner
	{
		internal static Object Clone(GameObject original, Component wanted)
		{
			var map = new Dictionary<Object, Object>();
			var copies = new List<(Component, Component)>();
			GameObject copy;
			using (EngineHost.DeferAwake())
			{
				copy = CopyTree(original, map, copies);
				copy.name = original.name + "(Clone)";
				foreach (var pair in copies) CopyFields(pair.Item1, pair.Item2, map, pair.Item1.GetType().Assembly == typeof(Object).Assembly);
			}
			return wanted == null ? copy : map[wanted];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> copies)
		{
			var dst = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.activeSelfFlag = src.activeSelfFlag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			copies.Add((src.transform, dst.transform));
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(copy);
				map[c] = copy;
				copies.Add((c, copy));
			}
			foreach (Transform child in src.transform)
			{
				var childCopy = CopyTree(child.gameObject, map, copies);
				childCopy.transform.parentT = dst.transform;
				dst.transform.children.Add(childCopy.transform);
			}
			return dst;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool allFields)
		{
			for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.DeclaringType == typeof(Transform) && f.Name == "parentT") continue;
					bool serialized = allFields || f.IsPublic || f.DeclaringType == typeof(Behaviour) || f.GetCustomAttribute<SerializeField>() != null;
					if (!serialized) continue;
					if (f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (map == null) return value;
			if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference, such as an array of non-Object elements or an instance of a
			// serializable class, is shared between the original and the copy, unlike Unity, which
			// gives the copy its own value.
			return value;
		}
	}
}
