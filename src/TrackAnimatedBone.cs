using UnityEngine;

public class TrackAnimatedBone : MonoBehaviour
{
	public Transform boneA;
	public Transform boneB;

	////////// PUBLIC //////////

	// Use this for initialization
	void Awake ()
	{
	}

	// Update is called once per frame
	void LateUpdate ()
	{
		//Update position and rotation

		transform.position = boneA.transform.position;

		// Sits on boneA and turns its x axis toward boneB; LateUpdate reads the bones after
		// animation has posed them.
		Vector2 diff = boneB.position - boneA.position;
		// Radians to degrees, e.g. diff (0,1) gives 90.
		float angle = Mathf.Atan2(diff.y, diff.x) * 57.29578f;
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}
}
