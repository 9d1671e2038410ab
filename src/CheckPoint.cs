/*
 * A player-only trigger that records itself as the player's spawn point on every entry. MyAwake
 * runs once from Awake: it forces the trigger settings, builds the two-line display name and
 * registers the checkpoint id with CheckPointManager. The id is built lazily from act, chapter,
 * zone and transform, then cached, so later changes to those fields do not alter it. In the editor
 * outside play mode, gizmo drawing also registers the object with CheckPointManagerEditor by
 * instance id.
 */
using UnityEngine;
using Synobex;

public class CheckPoint : Trigger, ICheckPoint {
	public static bool	log		= false;
	
	public Act		act;
	public Chapter	chapter;
	public Zone		zone;
	
	private CheckPointId	checkPointId;
	private bool idSet;
	
	public CheckPointId GetCheckPointId() {
		if (!idSet) {
			checkPointId	= new CheckPointId(act, chapter, zone, transform);
			idSet			= true;
		}
		return checkPointId;
	}

	public Act GetAct()
	{
		return act;
	}

	public Chapter GetChapter()
	{
		return chapter;
	}

	public Zone GetZone()
	{
		return zone;
	}

	public void NewGame()
	{
		MyReset();
	}

	public Transform GetTransform()
	{
		return transform;
	}

	public string formatedName	{ get; private set; }
	private bool hasAwaken;

	// ! Do not use Init(), this is already called by the Trigger for this object.
	private void Awake () {
		MyAwake();
	}
	
	internal void MyAwake() {
		// MyAwake is internal, so it can run before Awake; this flag keeps the settings and
		// registration to a single pass.
		if (hasAwaken) {
			return;
		}
		// The log field is static, so outside the editor this turns logging off for every
		// checkpoint.
		if (!UnityEngine.Application.isEditor) {
			log	= false;
		}
		triggerType						= TriggerType.OnEveryEnter;
		onlyUsePlayerYellowTrigger		= true;
		condition						= TriggerCondition.Player;
		UpdateFormatedName();
		RegisterCheckPoint();
		hasAwaken	= true;
	}
	
	protected override void TriggerEnterEvent(Collider2D other)
	{
		DummyEntityPlayer dummyEntityPlayer	= other.GetComponent<DummyEntityPlayer>();
		// Only colliders that carry a DummyEntityPlayer whose player reports IsPlayer() set the
		// spawn point.
		if (!dummyEntityPlayer) {
			return;
		}
		EntityPlayer player	= dummyEntityPlayer.player;
		if (!player || !player.IsPlayer()) {
			return;
		}
		player.RegisterSpawnPoint(GetCheckPointId());
		if (log) {
			Logger.Info("New checkpoint: " + formatedName);
		}
	}
	
	public string UpdateFormatedName() {
		formatedName	= string.Concat(act, "\r\n", 
		                                chapter, "\r\n", zone);
		return formatedName;
	}
	
	public string GetFormatedNameOneLine() {
		return string.Concat(act, " ", 
		                     " ", 
		                     chapter, " ", 
		                     " ", zone);
	}
	
	private void RegisterCheckPoint() {
		CheckPointManager.Instance.Register(GetCheckPointId(), this);
	}

	private void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "IconCheckPoint.png", false);
		if (!UnityEngine.Application.isPlaying) {
			bool exist	= CheckPointManagerEditor.Instance.CheckPointExist(GetInstanceID());
			if (!exist) {
				CheckPointManagerEditor.Instance.Register(GetInstanceID(), this);
			}
		}
	}
}
