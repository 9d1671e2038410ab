/*
 * Plays playOnCollision on each 2D collision, parented to this transform so the sound follows the
 * object.
 */
using Synobex;
using UnityEngine;

public class AudioTest : MonoBehaviour
{
    public AudioInterface playOnCollision;

    void OnCollisionEnter2D(Collision2D coll)
    {
        AudioBridge.PlayFx(playOnCollision, transform);
    }
}
