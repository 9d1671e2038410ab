/*
 * Scrolls a UI rect vertically from startPos to endPos over a set duration, showing the canvas
 * while playing. Start either plays or stops and hides the canvas; Play records the start time,
 * and Update moves the rect each frame until the elapsed fraction reaches 1.
 */
using UnityEngine;

public class CreditRollPlayer : MonoBehaviour {
    internal bool isPlaying { get; set; }
    public bool playOnAwake=false;
    public float duration = 60f;
    public float startPos= 0f;
    public float endPos = 1000f;
    public GameObject canvas;
    public RectTransform rectTransform;

    
    float _duration;
    float timeStarted;
    float stopAt;
    void Start()
    {
        if (playOnAwake)
        {
            Play();
        }
        else
        {
            Stop();
            canvas.SetActive(false);
        }
    }

    internal void Play()
    {
        Play(duration);
    }

    internal void Play(float newDuration)
    {
        // A second Play while already playing is ignored, so the start time and duration stay
        // unchanged.
        if (isPlaying) { return; }
        _duration = newDuration;
        isPlaying = true;
        timeStarted = Time.time;
        canvas.SetActive(true);
    }

    internal void Stop()
    {
        isPlaying = false;
        canvas.SetActive(false);
    }


    void Update()
    {
        if (!isPlaying) { return; }
        // Fraction of the run elapsed, e.g. 30 s into a 60 s run gives 0.5.
        float thisUpdate = (Time.time - timeStarted) / (_duration);
        if (thisUpdate >= 1f)
        {
            // Only Stop hides the canvas, so it stays visible after the roll ends.
            isPlaying = false;
            stopAt = Time.time + 2f;

        }
        else
        {
            // Both offsets move by the same amount, so the rect shifts without resizing; with
            // startPos 0, endPos 1000 and fraction 0.5 both become -500.
            float diff = Mathf.Lerp(startPos, endPos, thisUpdate);
            rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x, -diff );
            rectTransform.offsetMin = new Vector2(rectTransform.offsetMin.x, -diff);

        }
    }
}
