/*
 * Marks an audio log pickup in the level. While active, it pulses a wave animation and a colour
 * fade every 1.6 seconds and plays a short positional cue. When something on the player layer
 * enters its 2D trigger, it plays a pickup sound, starts the log through AudioLogManager if
 * autoplay is on, and deactivates itself. It registers with AudioLogManager in Start, so the
 * manager's Awake must already have set Instance.
 */
using Synobex;
using PrisaRia;
using UnityEngine;

public class AudioLogTrigger : MonoBehaviour {

	const float bipSpeed = 1.6f;
	/// <summary>
	/// Both ends use the same grey and differ only in alpha, going from opaque to clear.
	/// </summary>
	static readonly Color startColor = new Color(0.60784316f, 0.60784316f, 0.60784316f, 1);
	static readonly Color endColor = new Color(0.60784316f, 0.60784316f, 0.60784316f, 0);

	public AudioLogs audioLog;
	public Renderer renderer_tape;
	public Renderer renderer_waves;
	public Transform transform_waves;
	public Material material_waves;

	Anim_AudioTapeWaves animWaves;
	ColorMixerShader mixerColor;

	protected LayerMask myLayerMask;
	float timeNextBip;
	bool isActive;

	void Awake() {
		myLayerMask = Globals.layer_Player;
		animWaves = new Anim_AudioTapeWaves(transform_waves, renderer_waves);
		mixerColor = new ColorMixerShader(material_waves, "_Color");
	}

	void Start() {
		AudioLogManager.Instance.RegisterAudioLog(this);
		timeNextBip = Time.time;
		SetActive(Globals.SKIP_AUDIOLOGS ? false : true);
	}

	void Update() {
		if (isActive) {
			animWaves.MyUpdate();
			mixerColor.MyUpdate();

			if (Time.time > timeNextBip) {
				// The next cue is scheduled from now rather than from the previous cue, so a late
				// frame pushes later cues back instead of bunching them.
				timeNextBip = Time.time + bipSpeed;
				StartAnim();

				AudioSpawn aud = AudioBridge.PlayFx(AudioEnvironment.AudioLogTrigger, transform);
				// Limits how far away the cue can be heard to 12 units.
				aud.audioSource.maxDistance = 12f;
			}
		}
	}

	internal void SetActive(bool value) {
		isActive = value;
		if (isActive) {
			StartAnim();
			renderer_tape.enabled = true;
		} else {
			StopAnim();
			renderer_tape.enabled = false;
		}
	}

	void StartAnim() {
		mixerColor.SetTargetColor(startColor, 0f);
		mixerColor.SetTargetColor(endColor, 1.2f);
		animWaves.Play();
	}

	void StopAnim() {
		animWaves.Stop();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (!isActive) {
			return;
		}
		// Only objects whose layer number equals myLayerMask's value count. Anything else entering
		// the trigger is ignored.
		if (other.gameObject.layer != myLayerMask) {
			return;
		}

		PlaySound();
		// Deactivating right away means a second overlap cannot replay the pickup until NewGame
		// reactivates it.
		SetActive(false);
	}

	void PlaySound() {
		AudioBridge.PlayFx(AudioPuzzle.Puzzle_AudioLogGetOne);
		if (Globals.AUDIOLOG_AUTOPLAY) {
			AudioLogManager.Instance.PlayAudioLog(audioLog, true);
		}
	}
}
