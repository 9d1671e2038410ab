/*
 * Drives a lava-temple sequence. Once the big door sinks below a local y of -2, the puzzle counts
 * as solved and this object starts sinking toward posSolved at a constant speed, with camera shake
 * and a held sound. MyUpdate advances the sink and checks for the solve every frame. A hit on the
 * detector during the sink quarters the remaining time, once per reset. Checkpoint resets choose a
 * state: settled at the bottom, sinking from zero or from posStage2, or unsolved with the doors
 * and this object back at zero.
 */
using UnityEngine;
using Synobex;

public class CheckIfPuzzleSolved_Lavatemple : ResetGate_CheckPoints
{
	public GameObject checkpoint_Unsolved00;
	public GameObject checkpoint_Unsolved01;
	public GameObject checkpoint_Unsolved02;
	public GameObject checkpoint_Solved01;
	public GameObject checkpoint_Solved02;
	public GameObject checkpoint_Solved03;

	public GameObject bigDoorLava;
	public GameObject sliderDoor;


	public Trigger detector;
	bool solved;

	SmoothCamera2DXtremeLiteRad camRad;
	readonly Vector3 posSolved = new Vector3(0, -25f, 0);
	readonly Vector3 posStage2 = new Vector3(0, -8.5F, 0);
	readonly Vector3 posDoorSolved = new Vector3(-0.07808062F, -2.528745F, 0);
	readonly Vector3 posSliderSolved = new Vector3(0.7887988F , 0.000125885F, 0);
	EntityPlayer player;

	protected override void MyAwake()
	{
		player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
		detector.TriggerEnter += TriggerOn;
		camRad = GoRegistry.Find(RegisterUniqueTag.GameCamera).GetComponent<SmoothCamera2DXtremeLiteRad>();
	}

	/// <summary>
	/// Keeps the speed-up to once per reset; every reset handler clears it.
	/// </summary>
	bool goDownFast;
	#region TRIGGER
	private void TriggerOn()
	{
		if(goDownFast) { return;}
		if(animate)
		{
			goDownFast = true;
			// Quarters the remaining time and restarts the lerp from the current position, so 40 s
			// left becomes 10 s.
			float currentDuration = duration - (Time.time - timeStartedAnimation);
			duration = currentDuration * 0.25F;
			timeStartedAnimation = Time.time;
			startPos = transform.localPosition;
			
			AudioBridge.PlayFx(AudioEnvironment.lava_temple_puzzle_slider_alarm);

			Logger.Info("GO DOWN FAST");
		}
	}
	#endregion

	#region RESETS
	protected override void ResetOnCheckpoints_Solved()
	{
		Logger.Info("++++++++++++++++++++++++++++++++ Solved");
		goDownFast = false;
		// Places the doors at their solved spots without changing the player's spawn point.
		SetSolved(false, true);
		transform.localPosition = posSolved;
		StopdAnimationDown();
	}

	protected override void ResetOnCheckpoints_Stage1()
	{
		Logger.Info("++++++++++++++++++++++++++++++++ Stage1");
		goDownFast = false;
		SetSolved(false, true);
		transform.localPosition = Vector3.zero;
		StartAnimationDown();
	}

	protected override void ResetOnCheckpoints_Stage2()
	{
		Logger.Info("++++++++++++++++++++++++++++++++ Stage2");
		goDownFast = false;
		SetSolved(false, true);
		transform.localPosition = posStage2;
		StartAnimationDown();
	}
	
	protected override void ResetOnOtherCheckpoints_Unsolved()
	{
		Logger.Info("++++++++++++++++++++++++++++++++ Unsolved");
		goDownFast = false;
		SetUnSolved();
		transform.localPosition = Vector3.zero;
		StopdAnimationDown();
	}

	private void StopdAnimationDown()
	{
		animate = false;
		StopAudio(true);
		camRad.cameraShake.Stop();
	}
	#endregion

	#region CHECKPOINTS
	private void SetUnSolved()
	{
		solved = false;
		Logger.Info("....>>>>>>>>>>>>> SetUnSolved");
		
		checkpoint_Unsolved00.SetActive(true);
		checkpoint_Unsolved01.SetActive(true);
		checkpoint_Unsolved02.SetActive(true);
		checkpoint_Solved01.SetActive(false);
		checkpoint_Solved02.SetActive(false);
		checkpoint_Solved03.SetActive(false);

		bigDoorLava.transform.localPosition = Vector3.zero;
		sliderDoor.transform.localPosition = Vector3.zero;
	}
	
	private void SetSolved(bool setCheckpoint, bool moveObjects = true)
	{
		Logger.Info("....>>>>>>>>>>>>> SetSolved");
		solved = true;
		
		checkpoint_Unsolved00.SetActive(false);
		checkpoint_Unsolved01.SetActive(false);
		checkpoint_Unsolved02.SetActive(false);
		checkpoint_Solved01.SetActive(true);
		checkpoint_Solved02.SetActive(true);
		checkpoint_Solved03.SetActive(true);

		if(moveObjects)
		{
			bigDoorLava.transform.localPosition = posDoorSolved;
			sliderDoor.transform.localPosition = posSliderSolved;
		}
		
		if(setCheckpoint) {player.RegisterSpawnPoint(checkpoint_Solved01.GetComponent<CheckPoint>().GetCheckPointId());}
	}
	#endregion

	protected override void MyUpdate()
	{
		AnimateDown();
		TryToSolve();
	}

	private void TryToSolve()
	{
		if(solved) { return;}

		// A solve by play passes moveObjects false, so the doors stay where the player left them.
		if(bigDoorLava.transform.localPosition.y < -2F)
		{
			SetSolved(false, false);
			StartAnimationDown();
		}
	}

	Vector3 endPos;
	bool animate;
	float timeStartedAnimation;
	Vector3 startPos;
	float duration;
	AudioSpawn audio_sinking;
	private void StartAnimationDown()
	{
		startPos = transform.localPosition;
		endPos = posSolved;
		animate = true;
		// Speed is 25 units per 60 seconds: y 0 to -25 takes 60 s, and posStage2 (-8.5) to -25
		// takes 16.5/25*60 = 39.6 s.
		float totalLength = startPos.y - endPos.y;
		float minutes = totalLength / 25F;
		duration = minutes * 60f;
		timeStartedAnimation = Time.time;

		// The sinking sound is kept from despawning and reused while this reference holds it.
		// StopAudio clears the reference, so the next start spawns the sound again.
		if(audio_sinking == null)
		{
			AudioBridge.PlayFx(AudioEnvironment.lava_temple_puzzle_slider);
			audio_sinking = AudioBridge.PlayFx(AudioPuzzle.lava_temple_puzzle_mover_sinking);
			audio_sinking.PreventDespawn(true);
		}
		else
		{
			audio_sinking.Play();
		}
	}
	
	private void AnimateDown()
	{
		if(!animate) { return;}

		// Restarts the camera shake whenever it ends during the sink.
		if(!camRad.cameraShake.isShaking) { camRad.cameraShake.Medium();}

		float delta = (Time.time - timeStartedAnimation) / duration;

		// Snaps exactly to the end, then ends the sound and the shake.
		if(delta >= 1F)
		{
			transform.localPosition = endPos;
			animate = false;
			StopAudio(true);
			camRad.cameraShake.Stop();
		}
		else
		{
			transform.localPosition = Vector3.Lerp(startPos, endPos, delta);
			
		}
	}

	/// <summary>
	/// PreventDespawn is released before the fade or stop; with the default, the sound fades out
	/// over 0.3 s.
	/// </summary>
	private void StopAudio(bool withFade = true)
	{
		if(audio_sinking != null)
		{
			audio_sinking.PreventDespawn(false);
			if(withFade) {audio_sinking.RequestFadeOut(0.3F);}
			else {audio_sinking.RequestStop();}
			audio_sinking = null;
		}
	}
}
