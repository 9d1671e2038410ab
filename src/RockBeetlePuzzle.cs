/*
 * Runs a puzzle where a squid opens an eye wall once enough light bugs gather at its eye magnet.
 * The light plant is kept stocked: whenever its magnet holds fewer than five bugs, one bug is
 * spawned two seconds later, one at a time. More than four bugs at the eye opens the wall and
 * turns on the eye sounds, the look animation and the line renderer. Fewer than four closes the
 * wall again, so exactly four keeps whichever state is current. MyReset restocks five bugs and
 * restores the patrol state.
 */
using UnityEngine;

public class RockBeetlePuzzle : ResetMe_CheckPoint
{
	public Animation animSquid;
	public Animation animEyeWall;
	public SpawnPool lightBugPool;
	public Magnet_Master lightPlantMagnet;
	public Magnet_Master eyeMagnet;
	public LineRenderer_Tracker lineRenderer;
	public Transform centerSquid;
	public Transform centerEyeWall;
	private bool spawningPlanned;
	private float spawnAtTime;
	private bool puzzleSolved;
	private bool hasSecondLaserPlayed;
	private float playSecondLaserAt;
	Synobex.AudioSpawn audio_patrol;
	Synobex.AudioSpawn audio_eye;
	Synobex.AudioSpawn audio_eyeWall;


	public override void OnInit ()
	{
		lightBugPool.MyInit ();
		animSquid ["Patrol"].speed = 0.3f;
		animSquid ["EyeLook"].speed = 0.3f;
		audio_patrol = Synobex.AudioBridge.PlayFx (Synobex.AudioPuzzle.RockBeetle_Tentacle, centerSquid, -1);
		audio_patrol.PreventDespawn (true);
		audio_patrol.audioSource.maxDistance = 25;
		ResetValues ();
	}

	void ResetValues ()
	{
		spawningPlanned = false;
		puzzleSolved = false;
		// True means no eye-wall sound is pending; the opening branch in Update clears it.
		hasSecondLaserPlayed = true;
	}

	public override void MyReset ()
	{
		ResetValues ();
		lightBugPool.MyReset ();
		for (int i = 0; i<5; i++)
			SpawnAtLight (false);
		Synobex.HelperAnimation.PlayAnim (animSquid, 0.3f, "Patrol");
		Synobex.HelperAnimation.PlayAnim (animEyeWall, 1, "Closed");
		audio_patrol.Play ();
		if (audio_eye != null)
		{
			audio_eye.RequestStop ();
			audio_eye = null;
		}
		if (audio_eyeWall != null)
		{
			audio_eyeWall.RequestStop ();
			audio_eyeWall = null;
		}
		lineRenderer.SetOff ();
	}

	void SpawnAtLight (bool below)
	{
		// Each axis gets its own offset, so bugs land in a square with sides twice the radius, not
		// in a circle.
		float 
			offsetX = Random.Range (-lightPlantMagnet.radius, lightPlantMagnet.radius),
			offsetY = Random.Range (-lightPlantMagnet.radius, lightPlantMagnet.radius);
		Vector3 
			pos = lightPlantMagnet.transform.position;
		pos.x += offsetX;
		pos.y += offsetY;
		// Restocked bugs appear one unit lower than the bugs placed on reset.
		if (below)
			pos.y--;
		lightBugPool.Spawn (pos);
	}
	// Update is called once per frame
	void Update ()
	{
		// The delayed eye-wall sound fires only if the wall is still open when its time comes.
		if (hasSecondLaserPlayed == false && Time.time > playSecondLaserAt && puzzleSolved)
		{
			// Must NOT play on exactly the same object that plays looping sounds,
			// because it will interfer with it's VolumeFader.
			hasSecondLaserPlayed = true;
			audio_eyeWall = Synobex.AudioBridge.PlayFx (Synobex.AudioPuzzle.RockBeetle_EyeWall, centerEyeWall, -1);
		}
		if (puzzleSolved)
		{
			if (eyeMagnet.slaves < 4)
			{
				audio_patrol.Play ();
				// The sound references are kept, so the next opening replays them instead of
				// creating new ones.
				if (audio_eye != null)
				{
					
					audio_eye.RequestStop ();
					if (audio_eyeWall != null)
						audio_eyeWall.RequestStop ();
				}
				animSquid.CrossFade ("Patrol", 4);
				Synobex.HelperAnimation.PlayAnim (animEyeWall, 0.2f, "Close");
				puzzleSolved = false;

				lineRenderer.SetOff ();
			}
			// No bugs are restocked while the wall is open.
			return;
		}
		if (eyeMagnet.slaves > 4)
		{
			audio_patrol.RequestStop ();
			if (audio_eye == null)
			{
				audio_eye = Synobex.AudioBridge.PlayFx (Synobex.AudioPuzzle.RockBeetle_Eye, centerSquid, -1);
				// Only the first opening schedules the eye-wall sound, 2.5 s later, held while the
				// wall is closed. Later openings replay the existing sounds.
				hasSecondLaserPlayed = false;
				playSecondLaserAt = Time.time + 2.5f;
			}
			else
			{
				audio_eye.Play ();
				if (audio_eyeWall != null)
					audio_eyeWall.Play ();
			}
			animSquid.CrossFade ("EyeLook", 2);
			Synobex.HelperAnimation.PlayAnim (animEyeWall, 0.2f, "Open");
			puzzleSolved = true;
			lineRenderer.SetOn ();
		}
		
		if (spawningPlanned)
		{
			if (Time.time > spawnAtTime)
			{
				spawningPlanned = false;
				SpawnAtLight (true);
			}
			// Only one spawn is pending at a time, and the bug count is checked again after it
			// lands.
			return;
		}
		if (lightPlantMagnet.slaves < 5)
		{
			spawningPlanned = true;
			spawnAtTime = Time.time + 2.0f;
		}
	}
}
