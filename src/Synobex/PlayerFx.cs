using UnityEngine;

namespace Synobex {
	/// <summary>
	/// The player's effects, one child object each under the effects root, shown while they play:
	/// Dematerialize, BlueElectricity, Bomb, Laser, Burning and the WaterTrail, which is also turned
	/// to point along the swim and given a bubble rate.
	/// </summary>
	internal class PlayerFx
	{
		readonly GameObject dematerialize, blueElectricity, bomb, laser, burning;
		readonly Transform waterTrail;

		internal float waterTrailParticles { get; private set; }

		internal PlayerFx(Transform root)
		{
			dematerialize = Fx(root, "Dematerialize");
			blueElectricity = Fx(root, "BlueElectricity");
			bomb = Fx(root, "Bomb");
			laser = Fx(root, "Laser");
			burning = Fx(root, "Burning");
			waterTrail = Fx(root, "WaterTrail").transform;
		}

		static GameObject Fx(Transform root, string name)
		{
			GameObject fx = root.Find(name).gameObject;
			fx.SetActive(false);
			return fx;
		}

		internal void StartDematerialize() { dematerialize.SetActive(true); }
		internal void StopDematerialize() { dematerialize.SetActive(false); }
		internal void StartBlueElectricity() { blueElectricity.SetActive(true); }
		internal void StopBlueElectricity() { blueElectricity.SetActive(false); }
		internal void StartBomb() { bomb.SetActive(true); }
		internal void StopBomb() { bomb.SetActive(false); }
		internal void StartLaser() { laser.SetActive(true); }
		internal void StopLaser() { laser.SetActive(false); }
		internal void StartBurning() { burning.SetActive(true); }
		internal void StopBurning() { burning.SetActive(false); }
		internal void PlayWaterTrail() { waterTrail.gameObject.SetActive(true); }
		internal void StopWaterTrail() { waterTrail.gameObject.SetActive(false); }

		/// <summary>
		/// Points the trail along (x, y).
		/// </summary>
		internal void OrientWaterTrail(float x, float y)
		{
			if (x == 0 && y == 0) {
				return;
			}
			waterTrail.eulerAngles = new Vector3(0, 0, Mathf.Atan2(y, x) * Mathf.Rad2Deg);
		}

		internal void SetWaterTrailParticles(float rate)
		{
			waterTrailParticles = rate;
		}
	}
}
