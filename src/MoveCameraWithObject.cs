/*
 * Moves the camera around its start position by the followed object's world X and Y, each clamped
 * to -0.5..0.5. The horizontal shift is scaled by offset and the vertical one by offset times
 * height over width, so an object at x = 2 gives start.x + 0.5 * offset. reverse moves the camera
 * the other way.
 */
using UnityEngine;


public class MoveCameraWithObject : MonoBehaviour {
    public Camera myCamera;
    public Transform followMe;
    public bool reverse;
    Vector3 startPosition;
    public float offset = 1.0f;

    void Awake() {
        startPosition = myCamera.transform.position;
    }

    void Update() {
        // With offset zero the camera is left wherever it last was.
        if (offset == 0) {
            return;
        }

        float screenWidth = myCamera.pixelWidth;
        float screenHeight = myCamera.pixelHeight;

        float percentX = followMe.position.x;
        float percentY = followMe.position.y;
        percentX = Mathf.Clamp(percentX, -0.5f, 0.5f);
        percentY = Mathf.Clamp(percentY, -0.5f, 0.5f);

        float newOffset = screenHeight / screenWidth * offset;

        float x, y;
        if (reverse) {
            x = startPosition.x - percentX * offset;
            y = startPosition.y - percentY * newOffset;
        } else {
            x = startPosition.x + percentX * offset;
            y = startPosition.y + percentY * newOffset;
        }

        Vector3 newPosition = new Vector3(x, y, startPosition.z);
        myCamera.transform.position = newPosition;
    }
}
