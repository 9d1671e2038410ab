/*
 * Eases interpolation: t is clamped to 0..1, reshaped by Ease, then fed to an unclamped lerp, so
 * eased values past 1 overshoot the target.
 */
using UnityEngine;
using Synobex;

/// <summary>
/// Interpolation with easing. None and Linear are straight lines; Boing overshoots and settles.
/// </summary>
public static class Mathfx
{
	public static float Lerp(float from, float to, float t, EaseType easeType)
	{
		return Mathf.LerpUnclamped(from, to, Ease(Mathf.Clamp01(t), easeType));
	}

	public static Vector3 Lerp(Vector3 from, Vector3 to, float t, EaseType easeType)
	{
		return Vector3.LerpUnclamped(from, to, Ease(Mathf.Clamp01(t), easeType));
	}

	static float Ease(float t, EaseType easeType)
	{
		switch (easeType) {
			case EaseType.EaseIn:
				return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case EaseType.EaseOut:
				return Mathf.Sin(t * Mathf.PI * 0.5f);
			case EaseType.EaseInOut:
				return t * t * (3f - 2f * t);
			case EaseType.Boing:
				// Gives 0 at t=0 and 1 at t=1; between, it overshoots, e.g. t=0.5 gives about
				// 1.05.
				return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + (1.2f * (1f - t)));
			default:
				return t;
		}
	}
}
