using UnityEngine;

/// <summary>
/// The velocity of a transform, measured from where it was over the last frames, for things that
/// are moved without a rigid body or whose body's velocity does not tell it (a carried player, a
/// moving ladder). MyLateUpdate takes one sample a frame.
/// </summary>
class VelocityTracker
{
	const int samples = 4;

	readonly Transform tracked;
	readonly Vector2[] positions = new Vector2[samples];
	readonly float[] times = new float[samples];
	int count;
	int last;

	internal VelocityTracker(Transform tracked)
	{
		this.tracked = tracked;
	}

	internal void MyLateUpdate()
	{
		last = (last + 1) % samples;
		positions[last] = tracked.position;
		times[last] = Time.time;
		if (count < samples) {
			count++;
		}
	}

	/// <summary>
	/// Distance over time between the oldest and the newest sample; zero before two samples.
	/// </summary>
	internal Vector2 GetVelocity()
	{
		if (count < 2) {
			return Vector2.zero;
		}
		int first = (last - count + 1 + samples) % samples;
		float dt = times[last] - times[first];
		if (dt <= 0) {
			return Vector2.zero;
		}
		return (positions[last] - positions[first]) / dt;
	}
}
