// Stand-in for the Vectrosity line-drawing library: a line through 3D points with its colours,
// widths and the part of it drawn, as the game sets them. Nothing is drawn; the points and the
// point at a fraction of the line's length are computed.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous }
	public enum Joins { Weld }

	public class VectorLine
	{
		public List<Vector3> points3;
		public bool active = true;
		public bool smoothColor;
		public bool smoothWidth;
		public Transform drawTransform;
		public float maxWeldDistance;
		public float capLength;
		public int drawStart;
		public int drawEnd;
		Color[] colors;
		float[] widths;

		public VectorLine(string name, Vector3[] points, Texture texture, float width, LineType lineType, Joins joins)
		{
			points3 = new List<Vector3>(points);
			Resize(points.Length);
			for (int i = 0; i < widths.Length; i++) widths[i] = width;
		}

		/// <summary>Keeps as many points (and their colours and widths) as given.</summary>
		public void Resize(int count)
		{
			while (points3.Count < count) points3.Add(Vector3.zero);
			if (points3.Count > count) points3.RemoveRange(count, points3.Count - count);
			System.Array.Resize(ref colors, count);
			System.Array.Resize(ref widths, count);
			drawEnd = count - 1;
		}

		public void SetColor(Color c) { for (int i = 0; i < colors.Length; i++) colors[i] = c; }
		public void SetColor(Color c, int index) { colors[index] = c; }
		public void SetWidth(float width, int index) { widths[index] = width; }

		/// <summary>Nothing is drawn.</summary>
		public void Draw3D() { }

		/// <summary>The point at that fraction (0 to 1) of the line's length.</summary>
		public Vector3 GetPoint3D01(float fraction)
		{
			float total = 0;
			for (int i = 1; i < points3.Count; i++) total += Vector3.Distance(points3[i - 1], points3[i]);
			float left = Mathf.Clamp01(fraction) * total;
			for (int i = 1; i < points3.Count; i++) {
				float d = Vector3.Distance(points3[i - 1], points3[i]);
				if (left <= d && d > 0) return Vector3.Lerp(points3[i - 1], points3[i], left / d);
				left -= d;
			}
			return points3.Count > 0 ? points3[points3.Count - 1] : Vector3.zero;
		}
	}
}
