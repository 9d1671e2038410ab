using UnityEngine;

/// <summary>
/// The scenes the engine would load, built as their scene data would: each builder creates the
/// objects and sets the fields that the inspector would set. Missing art and sound are blank
/// placeholders. The tests build their scenes with these same builders.
/// </summary>
public static partial class Scenes
{
	public const string Splash = "Splash";
	public const string MainMenu = "MainMenu";

	public static void RegisterAll()
	{
		EngineHost.RegisterScene(Splash, BuildSplash);
		EngineHost.RegisterScene(MainMenu, BuildMainMenu);
		RegisterLevels();
		EngineHost.RegisterScene(LevelName.CE3_Animatic.ToString(), BuildAnimatic);
	}

	/// <summary>The first scene: the splash screen with its camera, sound, listener and fader.</summary>
	static void BuildSplash()
	{
		var camera = new GameObject("SplashCamera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		var listener = new GameObject("AudioListener");
		listener.AddComponent<AudioListener>();
		var screen = new GameObject("SplashScreen");
		screen.AddComponent<MeshRenderer>();
		var sound = new GameObject("SplashSound").AddComponent<AudioSource>();
		sound.clip = AudioClip.Create("Splash", 2f);

		BuildFader();

		var loader = new GameObject("MenuLoader").AddComponent<MenuLoader>();
		loader.screen = screen.transform;
		loader.myCamera = camera;
		loader.myAudio = sound;
		loader.audioListerner = listener;
	}

	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
