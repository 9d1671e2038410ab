using UnityEngine;
using Synobex;

/// <summary>
/// Makes the video player on its object findable by the end sequence, through the registry.
/// </summary>
public class VideoPlayerManager : MonoBehaviour
{
	void Awake()
	{
		GoRegistry.Register(RegisterUniqueTag.VideoPlayerManager, gameObject);
	}
}
