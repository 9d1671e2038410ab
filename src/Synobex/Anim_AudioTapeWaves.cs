using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// The wave rings of an audio tape: each Play shows them and grows them from a quarter of
    /// their size to their full size over the pulse; Stop hides them.
    /// </summary>
    class Anim_AudioTapeWaves
    {
        const float pulseDuration = 1.2f;
        readonly Transform waves;
        readonly Renderer renderer;
        readonly Vector3 fullScale;
        float timeStarted;
        bool isPlaying;

        internal Anim_AudioTapeWaves(Transform waves, Renderer renderer)
        {
            this.waves = waves;
            this.renderer = renderer;
            fullScale = waves.localScale;
        }

        internal void Play()
        {
            timeStarted = Time.time;
            isPlaying = true;
            renderer.enabled = true;
            waves.localScale = fullScale * 0.25f;
        }

        internal void Stop()
        {
            isPlaying = false;
            renderer.enabled = false;
        }

        internal void MyUpdate()
        {
            if (!isPlaying) {
                return;
            }
            float t = (Time.time - timeStarted) / pulseDuration;
            waves.localScale = Vector3.Lerp(fullScale * 0.25f, fullScale, t);
            if (t >= 1f) {
                isPlaying = false;
            }
        }
    }
}
