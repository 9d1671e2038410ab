/*
 * Fires a ground beam at the player in timed pulses. NewRay is called from outside and looks for a
 * strip of ground below the player's chest. If it finds one, it moves rayMove there and starts
 * phase 1, a one-second flicker of raysFlash. Update then moves phase 1 into phase 2: a two-second
 * solid beam with bursts and a looping beam sound. At the end of phase 2 it clears isRayOn and
 * sets a random cooldown in nextRayAt. Both phases use timeNextFlash as their jitter timer, and
 * MyReset cancels any beam and sets a two-second cooldown.
 */
using UnityEngine;

public class LightHouse : MonoBehaviour 
{
	public MeshAnimator burstLightHouse;
	public MeshAnimator burstGround;
	public GameObject[] raysFlash;
	public GameObject[] rays;
	public GameObject rayMove;
	bool isRayOn;
	float nextRayAt;
	/// <summary>
	/// It holds one entry, so RaycastNonAlloc keeps only the first hit, which is the one ScanAt
	/// reads.
	/// </summary>
	RaycastHit2D[] results = new RaycastHit2D[1];
	EntityPlayer player;
	Vector2 hit_center;
	float timeNextFlash;
	bool phase1;
	float endPhase1;
	Synobex.AudioSpawn audio_beam;
	bool phase2;
	float endPhase2;

	// Use this for initialization
	void Start () 
	{
		GameObject go = Synobex.GoRegistry.Find (Synobex.RegisterUniqueTag.Player);
		player = go.GetComponent<EntityPlayer> ();
		isRayOn = false;
		nextRayAt = 0;
	}

	internal void NewRay()
	{
		if (isRayOn) return;
		if (Time.time < nextRayAt) return;
		bool found = ScanRange ();
		if (!found)
		{
			// If no spot is found, the scan is retried half a second later rather than on every
			// frame.
			nextRayAt = Time.time + 0.5f;
			return;
		}
		
		Vector3 move = rayMove.transform.position;
		move.x = hit_center.x;
		move.y = hit_center.y;
		move.z = 0.5f;
		rayMove.transform.position = move;
		
		
		isRayOn = true;
		phase1 = true;
		endPhase1 = Time.time + 1;
		
		Synobex.AudioBridge.PlayFx(Synobex.AudioEnvironment.LightHouse_PulseLoop_01, GetBeamPosition(), -1);
	}

	internal void MyReset()
	{
		isRayOn = false;
		phase1 = false;
		phase2 = false;
		SetGOActive (raysFlash, false);
		SetGOActive (rays, false);
		burstLightHouse.Stop ();
		burstGround.Stop ();
		// NewRay cannot scan again until two seconds after a reset.
		nextRayAt = Time.time + 2;
		StopAudioBeam ();
	}

	bool ScanRange()
	{
		Vector3 center = player.physic.GetChestPosition ();
		if (ScanBeam (center))
			return true;
		// Probes the chest x first, then alternates right and left at a growing distance: +1, -1,
		// +2, -2, and so on, reaching ±10 by the twentieth iteration.
		int side = 0;
		float distance = 1;
		for (int i=0; i<20; i++)
		{
			Vector3 pos = center;
			if (side == 0)
				pos.x += distance;
			else if (side == 1)
				pos.x -= distance;
			if (ScanBeam(pos))
				return true;
			side ++;
			if (side > 1)
			{
				distance ++;
				side = 0;
			}
		}
		return false;
	}

	bool ScanBeam(Vector3 center)
	{
		// Each ray starts 20 units above the given point and is cast straight down.
		center.y += 20;
		bool isHit = ScanAt (center);
		if (isHit)
		{
			hit_center = results[0].point;
			Debug.DrawLine(center, hit_center, Color.yellow, 5);
		}
		else
			return false;
		// A spot qualifies only if rays 0.75 to the right and 0.75 to the left (after the 1.5 step
		// back) also hit ground below the chest; hit_center keeps the middle ray's point.
		center.x += 0.75f;
		isHit = ScanAt (center);
		if (!isHit)
			return false;
		Debug.DrawLine(center, results[0].point, Color.blue, 5);
		center.x -= 1.5f;
		isHit = ScanAt (center);
		if (!isHit)
			return false;
		Debug.DrawLine(center, results[0].point, Color.blue, 5);
		return true;
	}

	bool ScanAt(Vector3 pos)
	{
		int count = Physics2D.RaycastNonAlloc (pos, -Vector2.up, results, 200, Synobex.Globals.layerGroundScan);
		if (count > 0)
		{
			// Ground at or above chest height is rejected, so the beam never targets a surface
			// level with or over the player's chest.
			if (results[0].point.y < player.physic.GetChestPosition().y)
			{
				return true;
			}
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Update_Phase1 ();
		Update_Phase2 ();
	}

	void StopAudioBeam()
	{
		// Undoes the PreventDespawn(true) from Update_Phase1 before the 0.1 s fade, then drops the
		// reference so the next beam spawns a new sound.
		if (audio_beam != null)
		{
			audio_beam.PreventDespawn(false);
			audio_beam.RequestFadeOut(0.1f);
			audio_beam = null;
		}
	}

	void Update_Phase1()
	{
		if (phase1 == false) return;
		if (Time.time > endPhase1)
		{
			SetGOActive(raysFlash, false);
			SetGOActive(rays, true);
			phase1 = false;
			phase2 = true;
			burstLightHouse.Play();
			burstGround.Play();
			// The beam holds for two seconds, and Update_Phase2 extends it while the player is in
			// the game-over state.
			endPhase2 = Time.time + 2;
			if (audio_beam == null)
			{
				audio_beam = Synobex.AudioBridge.PlayFx(Synobex.AudioEnvironment.LightHouse_Beam_01, GetBeamPosition(), -1);
				audio_beam.PreventDespawn(true);
			}
			else
				audio_beam.Play();
		}
		else if (Time.time > timeNextFlash)
		{
			// Sets every flash ray to the opposite of the first one's state, so the group flickers
			// in step.
			SetGOActive(raysFlash, !raysFlash[0].activeInHierarchy);
			timeNextFlash = Time.time + Random.Range(0.01f, 0.04f);
		}
	}

	void Update_Phase2()
	{
		if (phase2 == false) return;
		if (Time.time > endPhase2)
		{
			var state = player.GetCurrentState();
			if (state is Synobex.AIState_GameOver)
			{
				endPhase2 = Time.time + 4;
				// player died or is dying, keep the beam up as long as it's dying.
				return;
			}
			
			SetGOActive(raysFlash, false);
			SetGOActive(rays, false);
			phase1 = false;
			phase2 = false;
			burstLightHouse.Stop();
			burstGround.Stop();
			isRayOn = false;
			// NewRay waits a random 1.8 to 2.5 seconds before it may scan again.
			nextRayAt = Time.time + Random.Range(1.8f, 2.5f);

			StopAudioBeam();
		}
		else if (Time.time > timeNextFlash)
		{
			// A random x scale between 0.9 and 1.1, re-rolled every 0.01 to 0.04 s, makes the
			// solid beam shimmer in width.
			float r = Random.Range(0.9f, 1.1f);
			ScaleGOScale(rays, new Vector3(r, 1, 1));
			timeNextFlash = Time.time + Random.Range(0.01f, 0.04f);
		}
	}

	Vector3 GetBeamPosition()
	{
		// The sound position takes the player's height and depth with the beam's x.
		Vector3 pos = player.motionWheel.position;
		pos.x = rayMove.transform.position.x;
		return pos;
	}

	void ScaleGOScale(GameObject[] go, Vector3 newScale)
	{
		for (int i=0; i<go.Length; i++)
		{
			go[i].transform.localScale = newScale;
		}
	}

	void SetGOActive(GameObject[] go, bool value)
	{
		for (int i=0; i<go.Length; i++)
		{
			go[i].SetActive(value);
		}
	}
}
