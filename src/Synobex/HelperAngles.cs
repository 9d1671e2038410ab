using UnityEngine;

using System;

namespace Synobex{
	public class HelperAngles
	{
		internal static float GetAngle(Transform origin, Transform target){

			var dir = target.transform.position - origin.transform.position;
			// The direction is taken in target's local space, so the result also depends on
			// target's rotation.
			dir = target.transform.InverseTransformDirection(dir);
			// going from 2d vectors to an angle
			float angle = (Mathf.Atan2(dir.y, dir.x)) * Mathf.Rad2Deg;
			
			// Subtracting 90 measures from +Y. Straight up (0,1) gives 0 and right (1,0) gives
			// -90.
			return angle- 90f;

		}

		internal static float GetAngleAtan(Vector3 point1, Vector3 point2){

			double under = point2.y - point1.y;
			
			double adjacent = point2.x - point1.x;				
			
			// Same offset in world XY: point2 directly above point1 gives 0.
			double zrot = Math.Atan2(under,adjacent) * Mathf.Rad2Deg - 90;
			
			return (float)zrot;
		}

		//-----------------------------------------------------------------------
		internal static Vector2 AngleToVector(float angle) {
			// angle is in radians. 0 gives (1,0).
			return new Vector2 ((float)Math.Cos (angle), (float)Math.Sin (angle));
		}
		//-----------------------------------------------------------------------
		internal static float VectorToAngle(Vector2 vector) {
			return (float)Math.Atan2 (vector.y, vector.x);
		}

		internal static float VectorToDegrees(float x, float y)
		{

			return Mathf.Atan2 (y,x) * 180 / Mathf.PI;
		}

		internal static float VectorToRadian(float x, float y)
		{
			return Mathf.Atan2 (y,x);
		}

		/// <summary>
		/// Rotates in the XY plane around the pivot. The returned Vector2 drops z.
		/// </summary>
		internal static Vector2 RotatePoint(Vector3 pivot, Vector3 point, float angle){
			return RotatePoint (pivot.x,pivot.y, angle, point);
		}
		
		// Returns a position vector 'p' that has been rotated around point (cx,cy)
		// by a specified angle amount in radians
		internal static Vector3 RotatePoint(float cx, float cy, float angle, Vector3 p)
		{
			float s = Mathf.Sin(angle);
			float c = Mathf.Cos(angle);
			
			// translate point back to origin:
			p.x -= cx;
			p.y -= cy;
			
			// rotate point
			float xnew = p.x * c - p.y * s;
			float ynew = p.x * s + p.y * c;
			
			// translate point back:
			p.x = xnew + cx;
			p.y = ynew + cy;
			return p;
		}

		// Returns vector 'v' rotated around the origin by an angle in degrees
		internal static Vector3 Rotate(Vector3 v, float degrees) {
			
			// Rotating (1,0,0) by 90 degrees gives about (0,1,0). z is unchanged.
			var sin = Mathf.Sin(degrees*Mathf.Deg2Rad);
			var cos = Mathf.Cos(degrees*Mathf.Deg2Rad);
			
			var tx = v.x;
			var ty = v.y;
			
			v.x = (cos * tx) - (sin * ty);
			v.y = (sin * tx) + (cos * ty);
			return v;
		}
	}

}
