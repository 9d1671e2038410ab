// Stand-in for the Unity engine's rendering side, plain: renderers, materials, meshes, sprites,
// cameras, lights, fog, screen, quality settings and cursor store what they are given and answer
// from it. Nothing is drawn. The camera's pixels are the screen's, 16:9.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) { return colors.TryGetValue(property, out var c) ? c : Color.white; }
		public void SetColor(string property, Color c) { colors[property] = c; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material
		{
			get { return sharedMaterial ?? (sharedMaterial = new Material { name = name }); }
			set { sharedMaterial = value; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public sealed class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 p)
		{
			if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
			positions[index] = p;
		}
	}

	public class Mesh : Object { }
	public sealed class MeshFilter : Component
	{
		public Mesh mesh;
	}
	public class Sprite : Object { }
	public class Texture : Object { }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public sealed class GUIText : Behaviour
	{
		public string text;
	}

	public static class RenderSettings
	{
		public static Color fogColor = Color.gray;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
	}

	/// <summary>Like the engine, keeps the last resolution set in the prefs: read at first use, so it holds at the next start.</summary>
	public static class Screen
	{
		const string WidthKey = "Screenmanager Resolution Width", HeightKey = "Screenmanager Resolution Height", FullKey = "Screenmanager Fullscreen mode";
		static int[] size;
		static int[] Size { get { return size ?? (size = new[] { PlayerPrefs.GetInt(WidthKey, 1920), PlayerPrefs.GetInt(HeightKey, 1080), PlayerPrefs.GetInt(FullKey, 1) }); } }
		public static int width { get { return Size[0]; } }
		public static int height { get { return Size[1]; } }
		public static bool fullScreen { get { return Size[2] != 0; } }
		public static void SetResolution(int w, int h, bool full)
		{
			size = new[] { w, h, full ? 1 : 0 };
			PlayerPrefs.SetInt(WidthKey, w);
			PlayerPrefs.SetInt(HeightKey, h);
			PlayerPrefs.SetInt(FullKey, size[2]);
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}
}
