/*
 * Applies debug settings at start and handles debug keys each frame. In the editor, Start pushes
 * the inspector time scale and log flags to Time, TriggerListener and CheckPoint and applies the
 * mute setting. In a build it resets the fields instead. Update does nothing unless the
 * debug-build flag is set. When it is set, R resets achievement stats and, in the editor only, M
 * toggles mute.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public float		timeScale		= 1f;
	public bool			logStates;
	public bool			logTriggerListeners;
	public bool			logCheckPoints;

	public bool			muteSound = false;

	////////// PUBLIC //////////
	internal InputSampler_Debug01	sampler_Debug01;

	void Start ()
	{
		if(Application.isEditor)
		{
			Time.timeScale					= timeScale;
			TriggerListener.log				= logTriggerListeners;
			CheckPoint.log					= logCheckPoints;

			MuteSound(muteSound);
		}
		else
		{
			// Only the fields change here; Time.timeScale and the audio are left as they are in
			// builds.
			timeScale						= 1.0f;
			muteSound = false;
		}


		sampler_Debug01					= new InputSampler_Debug01();
	}

	////////// PRIVATE //////////
	void ForceQualitySettings()
	{
	}

	void SetPhysic2DQuality()
	{
	}

	void MuteSound(bool value)
	{
		if(value)
			Synobex.AudioBridge.MuteAllAudio();
		else
			Synobex.AudioBridge.UnMuteAllAudio();

		// The field is kept in step so that the M key flips from the current state.
		muteSound = value;
	}

	void Update()
	{
		if(!Synobex.Globals.DEBUG_BUILD) {	return;	}

		CheckForDebugInput();

		// keys
        if (Application.isEditor && Input.GetKeyDown(KeyCode.M))
        {
            MuteSound(!muteSound);
        }
    }

	void CheckForDebugInput()
	{
        if (Synobex.Globals.DEBUG_KEYS && Input.GetKeyDown(KeyCode.R) && AchievementManager.Initialized)
        {
	        AchievementManager.GetInterface().ResetAllStats();
			Logger.Info("Resseting all Achievements!");
		}
    } // CheckForDebugInput
} // Class Game Manager
