/*
 * Drives a power core's open and closed animations and sounds through checkpoint resets, and
 * TurnOff closes it once. While the core is on, MyUpdate watches checkScaling's x scale and plays
 * a pulse sound each time it rises past 1.5. The loop and pulse sounds are created once with
 * despawn prevented, then replayed or stopped.
 */
using UnityEngine;

public class PowerCore : ResetGate_CheckPoints
{
	public bool emitSound = true;
	public Animation rayAnim;
	public Animation powerCoreAnim;
	public Transform checkScaling;
	bool isOn;
	Synobex.AudioSpawn audioSpawnLoop;
	Synobex.AudioSpawn audioSpawnPulse;
	bool isBig;

	protected override void MyStart ()
	{
		if (emitSound)
		{
			audioSpawnLoop = Synobex.AudioBridge.PlayFx(Synobex.AudioEnvironment.PowerCore_Loop_01, transform.position, 1.5f);
			audioSpawnLoop.audioSource.maxDistance = 18;
			audioSpawnLoop.PreventDespawn(true);
		}
	}

	protected override void ResetOnCheckpoints_Solved ()
	{
		Synobex.HelperAnimation.StopAnim (rayAnim, true);
		Synobex.HelperAnimation.PlayAnim (powerCoreAnim, 1, "Closed");
		if (emitSound)
		{
			audioSpawnLoop.RequestStop();
			if (audioSpawnPulse != null) audioSpawnPulse.RequestStop();
		}
		isOn = false;
	}

	protected override void ResetOnOtherCheckpoints_Unsolved ()
	{
		Synobex.HelperAnimation.PlayAnim (rayAnim, 1, "Ray_Pong");
		Synobex.HelperAnimation.PlayAnim (powerCoreAnim, 1, "Open");
		if (emitSound)
		{
			audioSpawnLoop.Play();
			if (audioSpawnPulse != null) audioSpawnPulse.RequestStop();
		}
		isOn = true;
	}

	internal void TurnOff()
	{
		// Repeat calls do nothing until the unsolved reset turns the core on again.
		if (isOn == false) return;
		isOn = false;
		Synobex.HelperAnimation.PlayAnim (rayAnim, 1, "Ray_Stop");
		Synobex.HelperAnimation.PlayAnim (powerCoreAnim, 1, "Close");
		if (emitSound)
		{
			Synobex.AudioBridge.PlayFx(Synobex.AudioEnvironment.PowerCore_Loop_Off, transform.position, 1);
			audioSpawnLoop.RequestStop();
		}
	}

	protected override void MyUpdate ()
	{
		if (isOn == false) return;
		// isBig gives edge detection: the pulse fires when the scale crosses 1.5 going up and
		// re-arms only after it drops back below 1.5. For example, going from 1.4 to 1.6 fires
		// once, and staying at 1.6 fires nothing more.
		if (isBig)
		{
			if (checkScaling.localScale.x < 1.5f)
				isBig = false;
		}
		else
		{
			if (checkScaling.localScale.x > 1.5f)
			{
				isBig = true;
				if (emitSound)
				{
					// The pulse sound is created on the first pulse and replayed afterwards.
					if (audioSpawnPulse == null)
					{
						audioSpawnPulse = Synobex.AudioBridge.PlayFx(Synobex.AudioEnvironment.PowerCore_Pulse_01, transform.position, 1);
						audioSpawnPulse.audioSource.maxDistance = 40;
						audioSpawnPulse.PreventDespawn(true);
					}
					else audioSpawnPulse.Play();
				}
			}
		}
	}
}
