// Stand-in for the Unity engine's video player, plain: Play and Stop set whether it is playing.
namespace UnityEngine.Video
{
	public sealed class VideoPlayer : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}

namespace UnityEngine.SceneManagement
{
	// The namespace is imported by the game; no member of it is called.
	public static class SceneManager { }
}
