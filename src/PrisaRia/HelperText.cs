/*
 * Adds a Clear extension that empties a StringBuilder before setting its capacity, since .NET
 * forbids a capacity below the current length.
 */
using UnityEngine;
using System.Text;

namespace PrisaRia
{
	public static class HelperText{
		internal  static void Clear(this StringBuilder value, int capacity = 256)
		{
			value.Length = 0;
			value.Capacity = capacity;
		}
	}
}
