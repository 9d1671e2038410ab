/*
 * Keeps a registry of audio log pickups and plays a chosen log with a subtitle panel. PlayAudioLog
 * starts the clip, moves the mixer to the audio log snapshot and shows the panel. Update then
 * reveals each subtitle entry once playback passes its start time, and it hides everything when
 * less than a quarter second remains. If no clip object comes back, elapsed game time and an end
 * 60 seconds after the start drive the same checks. NewGame stops any playback and shows or hides
 * every registered pickup according to the skip setting.
 */
using System.Collections.Generic;
using Synobex;
using UnityEngine;
using UnityEngine.UI;

public class AudioLogManager : MonoBehaviour {

	public GameObject canvas_AudioLog;
	public Text audioLogText;
	public Text audioLogName;
	public GameObject audioLogIcon;

	/// <summary>
	/// Static, so only the first instance to wake becomes Instance and builds the registry. Later
	/// instances log a warning and stay uninitialised.
	/// </summary>
	static int initCount;
	SubtitlesData subs;
	Dictionary<AudioLogs, AudioLogTrigger> audioLogs;

	bool isAudioLogPlaying;
	AudioLogs audioLogPlaying;
	AudioLogEntries subEntries;
	int currentEntry;
	AudioSpawn audioObject;
	float timeStarted;
	float timeEnds;

	internal static AudioLogManager Instance = null;

	void SetInstance() {
		if (initCount > 0) {
			Logger.Warning("Registering AudioLogManager Singleton");
			return;
		}
		initCount++;
		Instance = this;
		MyInit();
	}

	internal void RegisterAudioLog(AudioLogTrigger newLog) {
		// For a duplicate key, the first registered trigger is kept.
		if (audioLogs.ContainsKey(newLog.audioLog)) {
			Logger.Warning("This audio log already exist! " + newLog.audioLog);
		} else {
			audioLogs.Add(newLog.audioLog, newLog);
			Logger.Info("Registering AudioLog " + newLog.audioLog);
		}
	}

	void MyInit() {
		audioLogs = new Dictionary<AudioLogs, AudioLogTrigger>();
		subs = new SubtitlesData();
		Reset();
	}

	void Reset() {
		isAudioLogPlaying = false;
		audioLogPlaying = AudioLogs.None;
		canvas_AudioLog.SetActive(false);
	}

	internal void NewGame() {
		if (isAudioLogPlaying) {
			StopAudioLogPlayBack();
		}
		Reset();
		bool status = !Globals.SKIP_AUDIOLOGS;
		foreach (var item in audioLogs) {
			item.Value.SetActive(status);
		}
	}

	void Awake() {
		SetInstance();
	}

	internal void PlayAudioLog(AudioLogs newAudioLog, bool withTapeIcon=true) {
		if (newAudioLog == AudioLogs.None) {
			return;
		}
		// Requesting the log that is already playing does nothing, so it is not restarted.
		if (newAudioLog == audioLogPlaying) {
			return;
		}
		// Another log still playing fades out first.
		if (isAudioLogPlaying) {
			StopAudioLogPlayBack();
		}

		audioLogPlaying = newAudioLog;
		isAudioLogPlaying = true;
		subEntries = subs.GetEntries(newAudioLog);
		currentEntry = 0;
		audioObject = AudioBridge.PlayFx(newAudioLog);
		audioLogText.text = string.Empty;
		string audioLogString = newAudioLog.ToString().ToUpper();
		// Underscore-zero is replaced first so that a padded number loses its zero. For example,
		// LOG_05 reads as LOG  5.
		audioLogString = audioLogString.Replace("_0", "  ");
		audioLogString = audioLogString.Replace("_", "  ");
		audioLogName.text = audioLogString;
		canvas_AudioLog.SetActive(true);
		if (Globals.AUDIOLOG_SUBTITLES) {
			audioLogText.gameObject.SetActive(true);
		} else {
			audioLogText.gameObject.SetActive(false);
		}
		audioLogName.gameObject.SetActive(withTapeIcon);
		audioLogIcon.gameObject.SetActive(withTapeIcon);
		AudioControlU5.Instance.snapShot_AudioLog.TransitionTo(0.5f);
		// Time values are only set when there is no clip. Otherwise Update reads timing from the
		// clip itself.
		if (audioObject == null) {
			timeStarted = Time.time;
			timeEnds = timeStarted + 60f;
		}
	}

	internal void StopAudioLogPlayBack() {
		if (audioObject != null) {
			audioObject.RequestFadeOut(0.2f);
		}
		StopSubtitles();
	}

	void StopSubtitles() {
		isAudioLogPlaying = false;
		canvas_AudioLog.SetActive(false);
		audioLogPlaying = AudioLogs.None;
		AudioControlU5.Instance.snapShot_Game.TransitionTo(1.0f);
	}

	void Update() {
		if (isAudioLogPlaying) {
			if (currentEntry < subEntries.Count()) {
				float time;
				if (audioObject != null) {
					time = audioObject.AudioTime();
				} else {
					time = Time.time - timeStarted;

				}
				// At most one entry advances per frame, so entries closer together than a frame
				// appear on successive frames.
				if (time > subEntries.GetPlayTime(currentEntry)) {
					audioLogText.text = subEntries.GetText(currentEntry);
					currentEntry++;
				}
			}

			float timeUntilEnd;
			if (audioObject != null) {
				timeUntilEnd = audioObject.TimeUntilEnd();
			} else {		
				timeUntilEnd = timeEnds - Time.time;
			}
			if (timeUntilEnd < 0.25f) {
				// Hides the panel and restores the game snapshot without fading the clip.
				StopSubtitles();
			}
		}
	}
}
