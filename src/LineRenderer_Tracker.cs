using UnityEngine;

/// <summary>
/// A line drawn through its targets: while on, each vertex follows its target every frame. Off
/// hides the line.
/// </summary>
public class LineRenderer_Tracker : MonoBehaviour
{
	public LineRenderer lineRenderer;
	public Transform[] targets;

	bool isOn;

	internal void SetOn ()
	{
		isOn = true;
		lineRenderer.enabled = true;
		UpdatePositions ();
	}

	internal void SetOff ()
	{
		isOn = false;
		lineRenderer.enabled = false;
	}

	void LateUpdate ()
	{
		if (!isOn)
			return;
		UpdatePositions ();
	}

	void UpdatePositions ()
	{
		// Vertex i follows target i.
		for (int i = 0; i < targets.Length; i++)
			lineRenderer.SetPosition (i, targets [i].position);
	}
}
