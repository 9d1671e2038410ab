using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// Shortcuts over the legacy Animation component.
    /// </summary>
    public static class HelperAnimation
    {
        /// <summary>
        /// Plays the clip from its start at the given speed.
        /// </summary>
        internal static void PlayAnim(Animation anim, float speed, string clip)
        {
            anim[clip].speed = speed;
            anim.Stop();
            anim.Play(clip);
        }

        /// <summary>
        /// Plays the clip once the current one has ended.
        /// </summary>
        internal static void Queue(Animation anim, string clip)
        {
            anim.CrossFadeQueued(clip, 0);
        }

        /// <summary>
        /// Stops every clip; rewind puts them back to their first frame.
        /// </summary>
        internal static void StopAnim(Animation anim, bool rewind)
        {
            anim.Stop();
            if (rewind) {
                anim.Rewind();
            }
        }
    }
}
