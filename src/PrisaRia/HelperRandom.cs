/*
 * Turns one Random.Range draw into a coin flip: a bool that is true above 0.5, or a sign of +1 or
 * -1.
 */
using UnityEngine;

using System;
namespace PrisaRia
{
	public class HelperRandom
	{
		internal static int GetRandomModifier(){
			return GetRandomBool()? 1 : -1;
		}

		internal static bool GetRandomBool(){
			float f = UnityEngine.Random.Range(0f, 1f);
			return f > 0.5f;
		}
	}
}
