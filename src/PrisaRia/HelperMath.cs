/*
 * Scalar helpers for animation and 2D aiming: a double-precision Lerp, ease-in and ease-out curves
 * chosen by EasingType and computed by the private Sine and Power classes, an S-shaped curve split
 * at a midpoint, and a direction-to-degrees conversion. None of these methods clamp their inputs,
 * so a step outside 0..1 extrapolates along the chosen curve.
 */
using UnityEngine;

using System;

namespace PrisaRia
{
	public class HelperMath
	{
		public const float Pi = 3.1415927f;
		public const float HalfPi = 1.5707964f;

		/// <summary>
		/// Computed in double and cast once at the end; from 2, to 6, step 0.25 gives 4 * 0.25 + 2
		/// = 3.
		/// </summary>
		public static float Lerp(double from, double to, double step){
			return (float)((to - from) * step + from);
		}

		public static float EaseOut(float linearStep, EasingType type){
			switch (type){
				// Step snaps at 0.5 inclusive, so a step of exactly 0.5 already yields 1.
				case EasingType.Step: return linearStep < 0.5 ? 0 : 1;
				case EasingType.Linear: return linearStep;
				case EasingType.Sine: return Sine.EaseOut(linearStep);
				case EasingType.Quadratic: return Power.EaseOut(linearStep, 2);
				case EasingType.Cubic: return Power.EaseOut(linearStep, 3);
				case EasingType.Quartic: return Power.EaseOut(linearStep, 4);
				case EasingType.Quintic: return Power.EaseOut(linearStep, 5);
				// Any type without a case yields 1, the fully finished value.
				default: return 1f;
			}
		}

		public static float EaseIn (float linearStep, EasingType type){
			switch (type){
				case EasingType.Step: return linearStep < 0.5 ? 0 : 1;
				case EasingType.Linear: return linearStep;
				case EasingType.Sine: return Sine.EaseIn(linearStep);
				case EasingType.Quadratic: return Power.EaseIn(linearStep, 2);
				case EasingType.Cubic: return Power.EaseIn(linearStep, 3);
				case EasingType.Quartic: return Power.EaseIn(linearStep, 4);
				case EasingType.Quintic: return Power.EaseIn(linearStep, 5);
				default: return 1f;
			}
		}


		/// <summary>
		/// Both branches reduce to a square: p^2 / Midpoint at or below the midpoint, and 1 -
		/// (1-p)^2 / (1-Midpoint) above it, so the two halves meet at the value Midpoint. With
		/// Midpoint 0.5, p 0.25 gives 0.125 and p 0.75 gives 0.875. Midpoint must lie strictly
		/// between 0 and 1 to keep both divisors nonzero.
		/// </summary>
		internal static float GetBellCurvePoint(float Percentage, float Midpoint)
		{
		    if (Percentage > Midpoint)
		    {
		        Percentage = 1f - Percentage;
		        return 1f - (Percentage - (1f - Percentage) * Percentage) * (1f / (1f - Midpoint));
		    }
		    else
		    {
		        return (Percentage - (1f - Percentage) * Percentage) * (1f / Midpoint);
		    }
		}

		internal static float Points2DtoAngle(Vector2 posA, Vector2 posB, bool flipVector){
			float deltaX;
			float deltaY;
			
			if(flipVector){
				deltaY = posA.y - posB.y;
			}else{
				deltaY = posB.y - posA.y;
			}
			
			deltaX = posB.x - posA.x;
			
			float angleRadians = Mathf.Atan2(deltaY,deltaX);
			float angleDegree = angleRadians * Mathf.Rad2Deg;
			// The -90 shift makes a +y direction read 0; B - A = (1,0) gives atan2 0, so the
			// result is -90.
			angleDegree -=90f;

			return angleDegree;
		}

		private static class Sine{
			public static float EaseIn(double s){
				return (float)Math.Sin(s * HalfPi - HalfPi) + 1;
			}
			public static float EaseOut(double s){
				return (float)Math.Sin(s * HalfPi);
			}
			public static float EaseInOut(double s){
				return (float)(Math.Sin(s * Pi - HalfPi) + 1) / 2;
			}
		}

		private static class Power{
			public static float EaseIn(double s, int power){
				return (float)Math.Pow(s, power);
			}
			public static float EaseOut(double s, int power){
				// The sign folds both parities into 1 - (1-s)^n; with n 2 and s 0.5, this is
				// -((-0.5)^2 - 1) = 0.75.
				var sign = power % 2 == 0 ? -1 : 1;
				return (float)(sign * (Math.Pow(s - 1, power) + sign));
			}
			/// <summary>
			/// The step is doubled. The first half follows EaseIn halved and the second half is
			/// mirrored; with n 2 and s 0.75, s becomes 1.5 and the result is -0.5 * (0.25 - 2) =
			/// 0.875.
			/// </summary>
			public static float EaseInOut (double s, int power){
				s *= 2;
				if (s < 1) return EaseIn(s, power) / 2;
				var sign = power % 2 == 0 ? -1 : 1;
				return (float)(sign / 2.0 * (Math.Pow(s - 2, power) + sign * 2));
			}
		}
	}
}
