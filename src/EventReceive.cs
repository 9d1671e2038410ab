/*
 * In play mode, records whether any EventSend components are assigned. Outside the editor, the
 * static log flag is forced off.
 */
using UnityEngine;

public class EventReceive : UpdateInEditor
{
	public EventSend[] eventSends;
	protected bool listenToTrigerReset;
	bool hasTriggers = false;
	
	internal static bool log;

	#region UPDATE_IN_EDITOR
	protected override void MyUpdate() { /* nothing here for now*/}
	#endregion

	#region AWAKE_INIT
	void Awake()
	{
		if(!Application.isEditor)	{ log = false;}
		if(Application.isPlaying)	{ MyInit();}
	}

	protected override void MyInit()
	{
		if(eventSends == null || eventSends.Length == 0)	{ hasTriggers = false;}
		else												{ hasTriggers = true;}
	}
	#endregion
}
