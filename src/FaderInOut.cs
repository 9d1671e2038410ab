/*
 * Fades a foreground object in or out by blending one color property of a material between opaque
 * and transparent black, stepping the mixer in Update while the foreground is active. A finished
 * fade-in hides the foreground; a finished fade-out leaves it shown until Hide is called.
 */
using UnityEngine;
using PrisaRia;

public class FaderInOut : MonoBehaviour {

	public GameObject foreground;
	public Material myMaterial;

	private PrisaRia.ColorMixerShader mixerAmbiantColor;
	private Color black = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	private Color transparent = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	private bool isFadingOut;

	internal static FaderInOut Instance = null;

	void SetInstance() {
		// Only the first Awake registers, because the static count is never lowered; later
		// instances log a warning and leave Instance pointing at the first.
		if (initCount > 0) {
			Logger.Warning("Registering MainMenu Singleton");
			return;
		}
		initCount++;
		Instance = this;
	}


	void Awake() {
		SetInstance();


		mixerAmbiantColor = new ColorMixerShader(myMaterial, "_node_2");
		isFadingOut = false;
		foreground.SetActive(false);
	}

	internal void Hide() {
		foreground.SetActive(false);
		isFadingOut = false;
	}

	internal void FadeIn(float duration) {
		mixerAmbiantColor.SetTargetColor(black, 0);
		// Running the zero-duration target at once fixes the start color before the timed target
		// is set.
		mixerAmbiantColor.MyUpdate();

		mixerAmbiantColor.SetTargetColor(transparent, duration);

		foreground.SetActive(true);
		isFadingOut = false;
	}

	internal void FadeOut(float duration) {
		mixerAmbiantColor.SetTargetColor(transparent, 0);
		mixerAmbiantColor.MyUpdate();

		mixerAmbiantColor.SetTargetColor(black, duration);

		foreground.SetActive(true);
		isFadingOut = true;
	}


	void Update() {
		if (!foreground.activeInHierarchy) {
			return;
		}

		if (mixerAmbiantColor.hasReachedDestination) {
			if (!isFadingOut) {
				foreground.SetActive(false);
			}
		} else {
			mixerAmbiantColor.MyUpdate();
		}
	}

	void OnApplicationQuit() {
		foreground.SetActive(false);
	}

	static int initCount = 0;
}
