/*
 * A checkpoint-resettable event sender whose init runs its empty reset. In the editor, it draws an
 * icon gizmo and then the base gizmo.
 */
using Synobex;
using UnityEngine;

public class EventSend : ResetMe_CheckPoint
{
	protected string guizmoName = "IconTriggerEntity.png";
	
	#region INIT
	public override void OnInit()
	{
		MyReset();
	}
	#endregion
	
	#region RESET
	public override void MyReset()
	{

	}
	#endregion
	
	#region GUIZMO
	public override void DrawLeGuizmo()
	{
		if(Application.isEditor)	{ Gizmos.DrawIcon(transform.position, guizmoName, false);}
		base.DrawLeGuizmo();
	}
	#endregion
}
