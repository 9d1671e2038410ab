/*
 * Plays a footstep sound at root's position, choosing the clip from the surface type held in
 * SoundScan. Any type other than metal or organic falls back to the goo clip.
 */
using Synobex;
using UnityEngine;

public class AnimationAudioEvents : MonoBehaviour {

	public Transform root;

	public void FootStep() {
		if (SoundScan.soundType == InteractionSoundType.Metal) {
			AudioBridge.PlayFx(AudioRobot.FootStep_Metal, root.position);
		} else if (SoundScan.soundType == InteractionSoundType.Organic) {
			AudioBridge.PlayFx(AudioRobot.FootStep_Organic, root.position);
		} else {
			AudioBridge.PlayFx(AudioRobot.FootStep_Goo, root.position);
		}
	}
}
