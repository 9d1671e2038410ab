using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Plane geometry on Vector2.
	/// </summary>
	internal static class Vector2Utilities
	{
		/// <summary>
		/// Whether segment a1-a2 crosses segment b1-b2; where they cross goes in point. Parallel
		/// segments do not cross.
		/// </summary>
		internal static bool LineIntersectionPoint(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2, ref Vector2 point)
		{
			Vector2 a = a2 - a1;
			Vector2 b = b2 - b1;
			float denominator = a.x * b.y - a.y * b.x;
			if (denominator == 0) {
				return false;
			}
			Vector2 c = b1 - a1;
			float t = (c.x * b.y - c.y * b.x) / denominator;
			float u = (c.x * a.y - c.y * a.x) / denominator;
			if (t < 0 || t > 1 || u < 0 || u > 1) {
				return false;
			}
			point = a1 + a * t;
			return true;
		}
	}
}
