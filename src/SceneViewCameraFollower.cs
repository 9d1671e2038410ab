/*
 * An empty component marked ExecuteInEditMode that defines no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SceneViewCameraFollower : MonoBehaviour {
}
