/*
 * Defines a holder for a dirty flag and an abstract base class whose Unity Start clears obj and
 * calls MyStart. MyInit, MyUpdate and MyDestroy are empty hooks for subclasses to override.
 */
using UnityEngine;

public class MonitorEditorUpdates : MonoBehaviour
{
	internal bool isDirty = false;

}

public abstract class UpdateInEditor : MonoBehaviour
{

	object obj	= null;
	protected Color gizmoColor	= Color.green;

	private void Start()
	{
		obj = null;
		MyStart();
	}

	internal virtual void MyStart()
	{
	}

	protected virtual void MyInit()
	{
	}

	protected virtual void MyUpdate()
	{
	}

	protected virtual void MyDestroy()
	{
	}

}
