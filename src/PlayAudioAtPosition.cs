/*
 * On Start, plays audioClip once, either parented to this transform when isMoving or left at its
 * current position. It then sets the audible range and can begin the clip at a random time.
 */
using Synobex;
using UnityEngine.Audio;
using UnityEngine;

public class PlayAudioAtPosition : MonoBehaviour
{
    public AudioEnvironment audioClip;
    public bool isMoving;

    public float volume = 1f;

    public bool randomStart;

    public float range = 25;

    void Start()
    {
        AudioSpawn spawn;
        if (isMoving)
        {
            spawn = AudioBridge.PlayFx(audioClip, transform, volume);
        }
        else
        {
            spawn = AudioBridge.PlayFx(audioClip, transform.position, volume);
        }
        // Replaces the 25 that AudioSpawn.SetAudioClip sets.
        spawn.audioSource.maxDistance = range;

        if (randomStart)
        {
            float clipLength = spawn.audioSource.clip.length;
            // For a 10 s clip the start falls between 0 and 9 s; any negative result is clamped to
            // 0.
            float start = Random.Range(0, clipLength - 1);
            if (start < 0)
            {
                start = 0;
            }

            if (start > clipLength - .5f)
            {
                start = 0;
            }

            spawn.audioSource.time = start;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Icon_Audio_Source.png", false);
    }
}
