/*
 * Records a rope's chain links so they can be put back where they started. OnInit moves the rope
 * root to z = 0, then stores every direct child whose name contains "chain" in three parallel
 * lists: the link, its world position and its Euler angles. MyReset restores those poses and stops
 * each link's Rigidbody2D. Other code reaches the links by index and through a grab callback, and
 * Update can trace them with a LineRenderer.
 */
using System;
using System.Collections.Generic;
using Synobex;
using UnityEngine;

public class RopeBuilder2D : AResetMe {


	public bool canGrab = true;
	public GameObject chainObject;
	public GameObject chainObjectEnd;
	public bool horizontal = false;
	public RopeRigidiy ropeRigidity = RopeRigidiy.Rubbery;
	public RopeWeight ropeWeight = RopeWeight.Medium;
	public bool bottomHeavy = true;
	public float startSize = 1;
	public float endSize = 1;
	public bool autoQuantity = true;
	public int quantity = 5;
	public bool useEndObject = false;
	public Rigidbody2D connectToObject;
	public bool connect = false;
	public float gap = 0;
	public bool scaleDown = false;
	public float limitMin = -10f;
	public float limitMax = 10f;
	public bool straight = false;
	public bool useLimits;
    public bool bridge = false;
    public float bridgeCurve = 0.1f;
    public int leftLimitIndex;
    public int rightLimitIndex;
    public bool useLineRenderer;
    public Material lineMaterial;
    public float lineStart = 0.1f;
    public float lineEnd = 0.08f;

    LineRenderer lineRenderer;
	/// <summary>
	/// Links in child order; index i lines up with resetPosition[i] and resetRotation[i].
	/// </summary>
	readonly List<Transform> chainMembers = new List<Transform> ();
    readonly List<Vector3> resetPosition = new List<Vector3>();
    readonly List<Vector3> resetRotation = new List<Vector3>();
    internal Action OnGrabRope;

	internal void TriggerOnGrabRope()
	{
		if (OnGrabRope != null) {
			OnGrabRope ();
        }
    }

	internal void TriggerOnReleaseRope()
	{		
    }



	#region implemented abstract members of AResetMe

	public override void OnInit ()
	{
		// Runs before the capture, so the recorded child positions already reflect the root at z =
		// 0.
		SetZpos ();
		chainMembers.Clear ();
        resetPosition.Clear();
        resetRotation.Clear();
		foreach (Transform child in transform) {
			// Matching is case-sensitive and finds the text anywhere in the name; only direct
			// children are enumerated.
			if (child.name.Contains ("chain")) {
				chainMembers.Add (child);
                resetPosition.Add(child.position);
                resetRotation.Add(child.eulerAngles);
            }
        }
        if (useLineRenderer) {
            lineRenderer = GetComponent<LineRenderer>();
        }
	}

	public override void MyReset ()
	{
        for (int i = 0; i < chainMembers.Count; i++) {
            Transform chain = chainMembers[i];
            Rigidbody2D myrb = chain.GetComponent<Rigidbody2D>();
            // Velocities are cleared so that links teleported back do not keep their old motion.
            myrb.velocity = Vector2.zero;
            myrb.angularVelocity = 0;
            chain.position = resetPosition[i];
            chain.eulerAngles = resetRotation[i];
        }
    }
	#endregion

	void SetZpos()
	{
		Vector3 tempPos = transform.position;
		tempPos.z = 0;
		transform.position = tempPos;
    }

	internal int GetChainIndex(Transform chain)
	{
		// Returns -1 for a transform that is not a recorded link.
		return chainMembers.IndexOf (chain);
	}

	internal int GetNumberOfChains()
	{
		return chainMembers.Count;
	}

	internal Transform GetChain(int index)
	{
		return chainMembers [index];
	}

    void Update()
    {
        UpdateLineRenderer();
    }

    void UpdateLineRenderer()
    {
        if (!useLineRenderer) {
            return;
        }
        for (int i = 0; i < chainMembers.Count; i++) {
            // SetPosition needs the LineRenderer's position count to cover every link index.
            lineRenderer.SetPosition(i, chainMembers[i].position);
        }
    }

    public enum RopeRigidiy
    {
        Spaghetty, Rubbery,Stiff,VeryStiff
    }

    public enum RopeWeight
    {
        Light, Medium, Heavy
    }

    public void Rebuild()
    {
    }

}
