using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Finds a lever the player can pull: a Trigger_Lever collider within reach of a point.
	/// </summary>
	internal class LeverScan
	{
		const float reach = .5f;

		internal Collider2D leverCollider { get; private set; }

		internal bool Scan(Vector3 position)
		{
			leverCollider = null;
			foreach (Collider2D c in Physics2D.OverlapCircleAll(position, reach, Physics2D.AllLayers)) {
				if (c.GetComponent<Trigger_Lever>()) {
					leverCollider = c;
					return true;
				}
			}
			return false;
		}
	}
}
