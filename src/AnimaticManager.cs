using UnityEngine;
using Synobex;

/// <summary>
/// Plays the animatic of the scene it sits in: one animation clip, found by the end sequence
/// through the registry.
/// </summary>
public class AnimaticManager : MonoBehaviour
{
	public Animation animatic;

	void Awake()
	{
		GoRegistry.Register(RegisterUniqueTag.AnimaticManager, gameObject);
	}

	internal void Play()
	{
		animatic.Play();
	}

	internal void Stop()
	{
		animatic.Stop();
	}

	internal float GetAnimaticLength()
	{
		return animatic.clip.length;
	}
}
