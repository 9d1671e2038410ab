/*
 * Declares tracking fields, but its only behaviour is to log a message naming the object on Awake.
 */
using UnityEngine;
using Synobex;

public class TrackRigidBody : MonoBehaviour
{
	public Rigidbody2D target;
	public Transform targetTransform;

	public ShowBoundsCollider2D showBounds;

	public bool translation = true;
	public bool rotation	= true;
	///////////////
	///// private
	void Awake()
	{
		Logger.Info("===> BROKEN SCRIPT!!!! REMOVE AND FIX ME " + name);
	}


}
