/*
 * Moves the camera around its start position according to where the mouse is on screen, keeping
 * the start Z.
 */
using UnityEngine;

public class MouseMoveCamera : MonoBehaviour {
	public Camera myCamera;
    public bool reverse;
	Vector3 startPosition;
    public float offset = 1.0f;

    void Awake() {
		startPosition = myCamera.transform.position;	
	}
	
	void Update() {
		float screenWidth = myCamera.pixelWidth;
		float screenHeight = myCamera.pixelHeight;
		
		// Maps the mouse to -0.5 at the left or bottom edge and 0.5 at the opposite edge; the
		// clamp covers a cursor outside the window.
		float percentX = Input.mousePosition.x / screenWidth - 0.5f;
		float percentY = Input.mousePosition.y / screenHeight - 0.5f;
		percentX = Mathf.Clamp(percentX, -0.5f, 0.5f);
		percentY = Mathf.Clamp(percentY, -0.5f, 0.5f);

        // Vertical travel is scaled by aspect ratio. At 1920x1080 with offset 1, the camera moves
        // up to 0.5 sideways and about 0.28 vertically.
        float newOffset = screenHeight / screenWidth * offset;

		float x, y;
		if(reverse) {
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
