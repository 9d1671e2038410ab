/*
 * Makes this object follow a pivot rigidly. Awake builds a root at the pivot's pose with a child
 * at this object's position, and each Update moves the root to the pivot and copies the child's
 * world pose back. The object takes the pivot's rotation outright; its own starting rotation is
 * not kept.
 */
using UnityEngine;

public class RotatePointAround : MonoBehaviour {
    public Transform rotateAroundMe;
    private GameObject trackRoot;
    private GameObject trackOffset;

    void Awake() {
        trackRoot = new GameObject();
        trackOffset = new GameObject();
        trackOffset.transform.SetParent(trackRoot.transform);
        trackRoot.transform.position = rotateAroundMe.position;
        trackRoot.transform.rotation = rotateAroundMe.rotation;
        trackOffset.transform.position = transform.position;

    }

    void Update() {
        trackRoot.transform.position = rotateAroundMe.position;
        trackRoot.transform.rotation = rotateAroundMe.rotation;
        transform.position = trackOffset.transform.position;
        transform.rotation = trackOffset.transform.rotation;
    }
}
