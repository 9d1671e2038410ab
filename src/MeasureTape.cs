using UnityEngine;

/// <summary>
/// Measures along a ladder: its line runs through its transform along its up axis.
/// </summary>
static class MeasureTape
{
	/// <summary>
	/// The point of the ladder's line nearest to the given point.
	/// </summary>
	internal static Vector3 GetPointOnLadder(Transform ladder, Vector3 point)
	{
		Vector3 up = ladder.up;
		float along = Vector3.Dot(point - ladder.position, up);
		return ladder.position + up * along;
	}
}
