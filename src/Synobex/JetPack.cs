using UnityEngine;

namespace Synobex {
	/// <summary>
	/// The thruster on the robot's back: its flame is an effect object that Reset puts out.
	/// </summary>
	internal class JetPack
	{
		readonly GameObject flame;

		internal JetPack(GameObject flame)
		{
			this.flame = flame;
		}

		internal void Reset()
		{
			if (flame) {
				flame.SetActive(false);
			}
		}
	}
}
