/*
 * Moves this object along x at one unit per second, back and forth around its starting x. Each
 * time it passes an extent it turns and picks a new random extent between randMin and randMax, so
 * the swing varies.
 */
using UnityEngine;

public class BounceBackAndForth : MonoBehaviour
{
    Vector3 startPosition;
    bool goingLeft;

    public float randMin = 1;
    public float randMax = 2.5f;

    float xOffset = 2;

    void Awake()
    {
        startPosition = transform.position;
        goingLeft = UnityEngine.Random.value >= .5f;
        SetRandomRange();
    }

    void SetRandomRange()
    {
        xOffset = UnityEngine.Random.Range(randMin, randMax);
    }

    void Update()
    {
        Vector3 newPos = transform.position;

        if (goingLeft)
        {
            newPos.x += Time.deltaTime * -1f;

            // Extents are measured from the start position, not from the turn point. For example,
            // from start x 0 with offset 2 it turns just past -2, then heads right toward the
            // newly picked offset.
            if (newPos.x < startPosition.x - xOffset)
            {
                SetRandomRange();
                goingLeft = false;
            }
        }
        else
        {
            newPos.x += Time.deltaTime * 1;

            if (newPos.x > startPosition.x + xOffset)
            {
                SetRandomRange();
                goingLeft = true;
            }
        }

        transform.position = newPos;
    }
}
