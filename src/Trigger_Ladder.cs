using UnityEngine;
using Synobex;

/// <summary>
/// A ladder trigger whose box collider is sized from three child handles and which moves the player
/// onto the ladder. OnInit finds or creates the Top, Bottom and Width handles and then fits the
/// collider between them. An entering player grabs the ladder when falling or jumping, and
/// LateUpdate can grab again while the player stays in range. Entry and exit set the player's
/// in-ladder flag and ladderCache, and internal getters expose the ladder's ends, center, width and
/// side offset.
/// </summary>
public class Trigger_Ladder : Trigger {
	private const string procedName	= "AutoGenLadder";

	public bool autoBuild			= true;
	public Mesh	ladder_bottom;
	public Mesh	ladder_tile;
	public Mesh	ladder_top;
	public Material	ladder_material;

    public AudioRobot soundGrab = AudioRobot.Grunt_HeavyGruntY;

	public bool useLadderVelocityWhenJumping;
	
	internal Transform topHandle;
	internal Transform bottomHandle;
	internal Transform widthHandle;

	internal Vector3 DirectionVector	{ get; private set; }
	internal BoxCollider2D myBoxCollider2D { get; private set; }
	internal RopeSwing ropeSwing { get; private set; }
	internal bool hasRopeSwing { get; private set; }
	internal VelocityTracker velocityTracker { get; private set; }

	private GameObject proceduralLadder;
	private MeshFilter procedural_meshFilter;

	private Vector3 lastPosHandle_top		= Vector3.zero;
	private Vector3 lastPosHandle_bottom	= Vector3.zero;
	private Vector3 lastPosHandle_width		= Vector3.zero;
	public bool isSideWay		= false;

	private EntityPlayer player;

	public override void OnInit() {
		base.OnInit();
		onlyUsePlayerYellowTrigger	= true;
		// Auto-building needs all three meshes and the material; if any is missing, it is turned
		// off.
		if (!ladder_bottom || !ladder_tile || !ladder_top || !ladder_material) {
			autoBuild	= false;
		}
		DirectionVector	= transform.up;
		myBoxCollider2D = GetComponent<BoxCollider2D>();
		velocityTracker	= new VelocityTracker(transform);
		transform.localScale	= Vector3.one;
		RegisterChildrens();
		UpdateColliderSize();
		ropeSwing		= GetComponent<RopeSwing>();
		hasRopeSwing	= ropeSwing;
		condition		= TriggerCondition.Player;
	}
	
	public override void MyReset()
	{
		base.MyReset();
		player	= null;
	}
	
	private void RegisterChildrens() {
		// Only active direct children named exactly Bottom, Top or Width are used; if a name
		// occurs twice, the last match wins.
		foreach (Transform child in transform) {
			if (!child.gameObject.activeSelf) {
				continue;
			}
			if (child.name == "Bottom") {
				bottomHandle	= child;
			}
			else if(child.name == "Top") {
				topHandle		= child;
			}
			else if(child.name == "Width") {
				widthHandle		= child;
			}
		}
		if (!topHandle) {
			Logger.Warning("Not top handle for ladder -> Creating one. ");
			topHandle		= CreateHandle("Top", false);
		}
		if (!bottomHandle) {
			Logger.Warning("Not bottom handle for ladder -> Creating one. ");
			bottomHandle	= CreateHandle("Bottom", true);
		}
		if (!widthHandle) {
			Logger.Warning("Not width handle for ladder -> Creating one. ");
			widthHandle		= CreateHandle("Width", false, true);
		}
	}
	
	/// <summary>
	/// Top sits at half the collider height and bottom at minus that, so a size of (0.8, 4) gives y
	/// 2 and -2. The width handle gets x at half the collider width and y from the collider
	/// transform's world y.
	/// </summary>
	private Transform CreateHandle(string name, bool bottom, bool width = false) {
		GameObject gObj					= new GameObject(name);
		var guizmo						= gObj.AddComponent<MyGuizmo>();
		guizmo.guizmoType				= GuizmoType.HandleLadder;
		gObj.transform.SetParent(transform);
		
		float y	= myBoxCollider2D.size.y / 2f;

		float x		= 0;

		if (width) {
			y		= myBoxCollider2D.transform.position.y;
			x		= myBoxCollider2D.size.x / 2f;
		}
		else if (bottom) {
			y		= -y;
		}
		
		gObj.transform.localPosition		= new Vector3(x, y, 0);

		gObj.transform.localEulerAngles	= Vector3.zero;
		
		return gObj.transform;
	}

	internal float GetWidht() {
		return myBoxCollider2D.size.x;
	}

	private void UpdateColliderSize() {
		// Skips the work when no handle has moved since the last call. Because the stored
		// positions start at zero, the first call proceeds unless all three handles sit at the
		// origin.
		if (lastPosHandle_top == topHandle.localPosition 
		    && lastPosHandle_bottom == bottomHandle.localPosition
		    && lastPosHandle_width == widthHandle.localPosition) {
			return;
		}
		lastPosHandle_top		= topHandle.localPosition;
		lastPosHandle_bottom	= bottomHandle.localPosition;
		lastPosHandle_width		= widthHandle.localPosition;
		
		// Top and bottom are pinned to the local y axis; the width handle is clamped to x 0.05–1.5
		// and fixed at y -0.5.
		Vector3 newPos_top	= topHandle.localPosition;
		newPos_top.z		= 0;
		newPos_top.x		= 0;
		topHandle.localPosition		= newPos_top;
		
		Vector3 newPos_bottom	= bottomHandle.localPosition;
		newPos_bottom.z		= 0;
		newPos_bottom.x		= 0;
		bottomHandle.localPosition	= newPos_bottom;

		Vector3 newPos_width	= widthHandle.localPosition;
		newPos_width.x		= Mathf.Clamp(newPos_width.x, 0.05f, 1.5f);
		newPos_width.y		= -0.5f;
		newPos_width.z		= 0;
		widthHandle.localPosition	= newPos_width;

		// The collider spans the handles, so top y 3 and bottom y -1 give height 4 with offset y
		// 1.
		float height			= newPos_top.y - newPos_bottom.y;
		float middleHeight		= (newPos_top.y + newPos_bottom.y) /2;

		float width;
		// Only sideways ladders take their width from the handle, at twice its x (0.1–3); other
		// ladders use a fixed 0.8.
		if (isSideWay) {
			width	= widthHandle.localPosition.x*2;
		}
		else {
			width	= 0.8f;
		}
		Vector2 size			= new Vector2(width, height);
		
		myBoxCollider2D.size	= size;

		Vector2 offset			= new Vector2(0, middleHeight);
		
		myBoxCollider2D.offset	= offset;

		UpdateLadderGeometry();
	}

	private void UpdateLadderGeometry() {

		if (Application.isPlaying) {
			return;
		}

	}
	
	private void Update() {

	}

	protected override void TriggerEnterEvent(Collider2D other)
	{
		DummyEntityPlayer dummyEntityPlayer	= other.GetComponent<DummyEntityPlayer>();
		if (!dummyEntityPlayer) {
			return;
		}
		
		player	= dummyEntityPlayer.player;
		// Entering while in water, or outside the climbable range, clears the in-ladder flag and
		// does not grab.
		if (player.waterScan.isInWater) {
			player.SetIsInLadder(false);
			return;
		}
		
		if (!IsPlayerInLadderRange()) {
			player.SetIsInLadder(false);
			return;
		}


		// The LadderIdle state is cast to AIState_Ladder_Idle, which supplies the last ladder left
		// and the exit time for the half-second re-grab block.
		var ladderIdleState		= (AIState_Ladder_Idle)player.fsm.GetState(AIStateType_Player.LadderIdle);
		// we don't want to be re-triggered by the ladder we are exiting.
		if (ladderIdleState.GetLastLadderId() == GetInstanceID() 
			&& Time.time - ladderIdleState.timeExitLadder < 0.5f) {
			player.SetIsInLadder(false);
			return;
		}
		
		// Only airborne states grab on entry: air idle, falling, or jumping with jump pressed. Any
		// other state just marks the player as in this ladder.
		AIStateType_Player playerState	= (AIStateType_Player)player.GetCurrentStateID();

		// from air idle, or falling.
		if (playerState == AIStateType_Player.AirIdle 
			|| playerState == AIStateType_Player.Falling) {
			player.ChangeState((int)AIStateType_Player.LadderGrab, this);
		}
		// from jump.
		else if (playerState == AIStateType_Player.Jumping
			&& player.input.HasJumpBeenPressed()) {

			player.ChangeState((int)AIStateType_Player.LadderGrab, this);
		}
		
		player.SetIsInLadder(true);
		player.ladderCache	= this;
	}
	
	
	protected override void TriggerExitEvent(Collider2D other)
	{
		base.TriggerExitEvent(other);
		
		// Exit clears the flag only for colliders on the player layer that carry a
		// DummyEntityPlayer.
		if (other.gameObject.layer != Globals.layer_Player) {
			return;
		}
		DummyEntityPlayer dummyEntityPlayer	= other.GetComponent<DummyEntityPlayer>();
		if (!dummyEntityPlayer) {
			return;
		}
		EntityPlayer player	= dummyEntityPlayer.player;
		player.SetIsInLadder(false);
	}

	private bool IsPlayerInLadderRange() {
		// A chest between the offset ends is in range. More than 0.6 above the top fails.
		// Otherwise the player must face the point from MeasureTape.GetPointOnLadder, so a chest
		// below the bottom is rejected only by facing.
		Vector3 playerChest	= player.physic.GetChestPosition();
		float ladderHighestPos	= GetHighestPosition().y;
		float ladderlowestPos	= GetLowestPosition().y;
		if (playerChest.y > ladderlowestPos && playerChest.y < ladderHighestPos) {
			return true;
		}


		float maxYDiff	= 0.6f;
		if (playerChest.y > ladderHighestPos + maxYDiff) {
			return false;
		}
		Vector3 pointOnLadder	= MeasureTape.GetPointOnLadder(transform, playerChest);
		if (player.direction.IsFacingRight) {
			if (playerChest.x > pointOnLadder.x) {
				return false;
			}
		}
		else {
			if (playerChest.x < pointOnLadder.x) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Gives a sideways offset along the ladder's right axis, toward the player's side, of half the
	/// width plus 0.1. A width of 0.8 gives 0.5, negative when the chest is left of the center.
	/// </summary>
	internal Vector2 GetPlayerPosOffsetSide(Vector3 playerChest, Vector3 ladderCenterPoint) {
		int side;
		if (playerChest.x < ladderCenterPoint.x) {
			side	= -1;
		}
		else {
			side	= 1;
		}
		return transform.right * (GetWidht()/2 + 0.1f) *side;
	}

	/// <summary>
	/// The reachable top lies 0.35 below the top handle. The bottom lies 0.1 below the bottom
	/// handle, or 0.2 above it on sideways ladders.
	/// </summary>
	internal float TopOffset {
		get { return -0.35f; }
	}
	
	internal float BottomOffset {
		get {
			if (isSideWay) {
				return 0.2f;
			}
			return -0.1f;
		}
	}
	
	internal Vector3 GetLowestPosition() {
		return bottomHandle.position + (transform.up * BottomOffset);
	}
	
	internal Vector3 GetHighestPosition() {
		return topHandle.position + (transform.up * TopOffset);
	}
	
	internal Vector3 GetLadderCenter() {
		return Vector3.Lerp(topHandle.position, bottomHandle.position, 0.5f);
	}
	
	
	private void LateUpdate() {
		
		// this is a good way to check if player is close to the ladder.
		if (_isPlayerInTrigger) {
			// Reads the player stored by TriggerEnterEvent; MyReset clears that field.
			velocityTracker.MyLateUpdate();
			if (!IsPlayerInLadderRange()) {
				return;
			}
			// A jump from the ground grabs only while the chest is at or below the ladder center.
			if (player.JumpedFromGround()) {
				if (player.physic.GetChestPosition().y > GetLadderCenter().y) {
					return;
				}
				player.ChangeState((int)AIStateType_Player.LadderGrab, this);
				return;
			}
			// Falling grabs at once, unless the previous state was ladder idle; in that case it
			// waits until the total fall exceeds 3.
			if (player.GetCurrentStateEnum () == AIStateType_Player.Falling) {
				AIState_Player currentState	= player.GetCurrentState();
				float fall	= ((AIState_Falling)currentState).GetTotalFall();

				AIState_Player prevState	= player.GetPreviousState();
				if (prevState.ID != AIStateType_Player.LadderIdle) {
					player.ChangeState((int)AIStateType_Player.LadderGrab, this);
				}
				else if (fall > 3f){
					player.ChangeState((int)AIStateType_Player.LadderGrab, this);
				}
			}
		}
	}

}
