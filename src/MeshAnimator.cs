/*
 * Plays a flipbook at framerate frames per second. It either swaps meshes on one MeshFilter or
 * enables one renderer at a time out of a set. Update advances a frame each time the scheduled
 * moment passes, in order or at random. At the end of the frames it stops for Once, and wraps for
 * the other types, except that BounceLoop stops after numberOfLoops wraps when that count is
 * nonzero. On stopping, hideOnStop decides whether the object is hidden or left showing its first
 * renderer or its single renderer.
 */
using UnityEngine;

public class MeshAnimator : MonoBehaviour {
	public string animName = "MyAnim";
	public int framerate = 12;
	public int numberOfLoops;
	public bool playOnAwake;
	public bool hideOnStop;
	public bool randomFirstFrame;
	public bool randomPlayBack;

	public Synobex.MovementType movementType = Synobex.MovementType.Once;

	public Renderer[] renderers;
	public bool useOneRenderer;
	public MeshFilter myMeshFilter;
	public Renderer myRenderer;
	public Mesh[] meshes;

	bool isPlaying;
	int currentFrame;
	int totalFrames;
	float playNextFrameAt;
	float frameInterval;
	/// <summary>
	/// Counts the wraps back to frame 0 since Play. Only BounceLoop checks it.
	/// </summary>
	int loopCounter;

	void Awake() {
		if (!useOneRenderer) {
			HideAll();
		}
		if (useOneRenderer) {
			totalFrames = meshes.Length;
		} else {
			totalFrames = renderers.Length;
		}
		playNextFrameAt = 0;

		if (framerate <= 0) {
			framerate = 1;
		}
		// Example: framerate 12 gives about 0.083 seconds per frame.
		frameInterval = 1f / framerate;

		if (playOnAwake) {
			Play();
		} else {
			Stop();
		}
	}

	internal void Reset() {
		if (playOnAwake) {
			if (!isPlaying) {
				Play();
			}
		} else {
			if (isPlaying) {
				Stop();
			}
		}
	}
	
	internal void Play() {
		if (randomFirstFrame) {
			// Random.Range with int bounds excludes the upper bound, so the result is a valid
			// index whenever there is at least one frame.
			currentFrame = Random.Range(0, totalFrames);
		} else {
			currentFrame = 0;
		}
		loopCounter = 0;
		isPlaying = true;
		// The first frame shows for a whole interval before Update moves on.
		playNextFrameAt = Time.time + frameInterval;

		if (useOneRenderer) {
			myRenderer.enabled = true;
			myMeshFilter.mesh = meshes[currentFrame];
		} else {
			renderers[currentFrame].enabled = true;
		}
	}

	internal void Stop() {
		isPlaying = false;
		if (useOneRenderer) {
			// With a single renderer the current mesh stays as it was and is not reset to the
			// first frame.
			myRenderer.enabled = !hideOnStop;
		} else {
			HideAll();
			if (!hideOnStop) {
				renderers[0].enabled = true;
			}
		}
	}
	
	void Update() {
		if (!isPlaying) {
			return;
		}
		if (Time.time > playNextFrameAt) {

			// precalc next frame
			if (!useOneRenderer) {
                renderers[currentFrame].enabled = false;
            }

			// Random playback never reaches the end, so it runs until Stop is called, and it may
			// pick the same frame twice in a row.
			if (randomPlayBack) {
				currentFrame = Random.Range(0, totalFrames);
			} else {
				currentFrame++;
				if (currentFrame >= totalFrames) { //reached the end
					if (movementType == Synobex.MovementType.Once) {
						Stop();
						return;
					} else if (movementType == Synobex.MovementType.BounceLoop) {
						// Example: numberOfLoops 2 plays the sequence three times. The counter
						// goes 0, 1, 2 over the first two wraps, and the third arrival at the end
						// stops playback.
						if ((numberOfLoops != 0) && (loopCounter >= numberOfLoops)) {
							Stop();
							return;
						}
					}

					loopCounter++;
					currentFrame = 0;
				}
			}
			

			if (useOneRenderer) {
				myMeshFilter.mesh = meshes[currentFrame];
			} else {
				renderers[currentFrame].enabled = true;
			}
			
			// Scheduled from the current time, so a slow frame delays every later frame instead of
			// skipping frames.
			playNextFrameAt = Time.time + frameInterval;
		}
	}

    void HideAll() {
		for (int i = 0; i < renderers.Length; i++) {
			renderers[i].enabled = false;
		}
	}

}
