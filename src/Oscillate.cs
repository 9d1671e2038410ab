using UnityEngine;

/// <summary>
/// Idle bobbing: while animated, the transform swings around where it stood when the animation
/// started, by amplitude, once every period seconds.
/// </summary>
public class Oscillate : MonoBehaviour
{
    public Vector3 amplitude = new Vector3(0, 0.1f, 0);
    public float period = 1f;

    bool animate;
    Vector3 origin;
    float timeStarted;

    internal void Animate(bool value)
    {
        // A new start takes the current place as the centre of the swing.
        if (value && !animate)
        {
            origin = transform.localPosition;
            timeStarted = Time.time;
        }
        animate = value;
    }

    void Update()
    {
        if (!animate)
        {
            return;
        }

        float wave = Mathf.Sin((Time.time - timeStarted) / period * 2 * Mathf.PI);
        transform.localPosition = origin + amplitude * wave;
    }
}
