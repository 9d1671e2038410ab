/*
 * Plays a puzzle or environment sound at this object's position plus sourceOffset when a matching
 * collider enters its 2D trigger, either at once or after delay seconds counted in Update. Update
 * also watches the spawned sound, so MyReset can fade out one that is still playing.
 */
using Synobex;
using UnityEngine;

public class AudioTrigger : AResetMe
{
    public AudioPuzzle audioPuzzle;
    public AudioEnvironment audioEnvironment;

    public bool allObjects;

    public Collider2D onlyThisObject;

    public float delay;

    float timeStarted;

    public Vector3 sourceOffset = Vector2.zero;

    protected LayerMask myLayerMask;

    /// <summary>
    /// Starts true, so Update does nothing until a trigger entry clears it.
    /// </summary>
    bool soundPlayed = true;

    /// <summary>
    /// False while spawnedAudio may still be sounding; MyReset and Update rely on it.
    /// </summary>
    bool soundFinished = true;

    internal bool playSound = true;

    AudioSpawn spawnedAudio;

    public override void OnInit()
    {
        myLayerMask = Globals.layerInt_Dynamic;
        soundFinished = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!playSound)
        {
            return;
        }

        // Colliders on the layer read from Globals.layerInt_Dynamic in OnInit are ignored. The
        // LayerMask converts to int for this comparison.
        if (other.gameObject.layer == myLayerMask)
        {
            return;
        }

        if (!allObjects)
        {
            // The match is by instance ID, so only that exact collider counts.
            if (other.GetInstanceID() != onlyThisObject.GetInstanceID())
            {
                return;
            }
        }

        // With a delay, Update plays the sound once more than delay seconds have passed since
        // this entry.
        soundPlayed = false;
        timeStarted = Time.time;

        if (delay == 0)
        {
            PlaySound();
        }
    }

    void PlaySound()
    {
        // The puzzle sound wins when both fields are set; a field left at 0 is skipped.
        if (audioPuzzle != 0)
        {
            spawnedAudio = AudioBridge.PlayFx(audioPuzzle, transform.position + sourceOffset);
        }
        else if (audioEnvironment != 0)
        {
            spawnedAudio = AudioBridge.PlayFx(audioEnvironment, transform.position + sourceOffset);
        }

        soundPlayed = true;
        soundFinished = false;
        timeStarted = Time.time;
    }

    public override void MyReset()
    {
        // Fades out over 0.2 s, but only a sound still tracked as unfinished and active.
        if (!soundFinished && spawnedAudio.IsActive)
        {
            spawnedAudio.RequestFadeOut(0.2f);
        }

        soundFinished = true;
    }

    void Update()
    {
        //touching - just in case stopping is required
        if (!soundFinished)
        {
            // A stopped or inactive spawn counts as finished, so a later MyReset leaves it alone.
            if (!spawnedAudio.IsPlaying() || !spawnedAudio.IsActive)
            {
                soundFinished = true;
            }
        }

        if (soundPlayed)
        {
            return;
        }

        // For example, with delay 1.5 and an entry at 10.0 s, the sound plays on the first frame
        // after 11.5 s.
        if (Time.time - timeStarted > delay)
        {
            PlaySound();
        }
    }


    void OnDrawGizmos()
    {
        if (Application.isEditor)
        {
            Gizmos.DrawIcon(transform.position, "Icon_Audio_Source.png", false);

            if (!allObjects && onlyThisObject)
            {
                Debug.DrawLine(transform.position, onlyThisObject.transform.position, Color.white);
            }
        }
    }
}
