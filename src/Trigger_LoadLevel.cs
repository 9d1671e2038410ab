using UnityEngine;
using Synobex;

/// <summary>
/// A player trigger that streams in loadLevel on every entry; it never resets and has no
/// checkpoint.
/// </summary>
public class Trigger_LoadLevel : Trigger {
	
	public LevelName loadLevel;
	
	public override void OnInit()
	{
		base.OnInit();
		checkpoint		= null;
		resetType		= ResetMe_CheckPoint.ResetType.Never;
		triggerType		= TriggerType.OnEveryEnter;
		condition		= TriggerCondition.Player;
	}
	
	protected override void TriggerEnterEvent(Collider2D other)
	{
		// Nothing loads under load type None. OnlySelected also requires the level to be in the
		// demo list, and the level must exist in every case.
		LoadType loadType	= SystemSpecs.GetLoadType();
		if (loadType == LoadType.None) {
			return;
		}
		if (loadType == LoadType.OnlySelected) {
			bool isSelected	= LevelManager.DemoLevelContains(loadLevel);
			if (!isSelected) {
				return;
			}
		}

		if (LevelManager.LevelExist(loadLevel)) {
			LevelManager.StreamLevel(loadLevel);
		}
	}
	
	public override void DrawLeGuizmo(){
		guizmoName	= "Icon_LoadLevel.png";
		base.DrawLeGuizmo();
	}
}
