using System;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.FinalIK;
using Synobex;

/// <summary>
/// The player robot. It builds its parts (body, input, scans, direction, animation, effects, hands)
/// and every player state, runs the state machine from the engine's loop, and is what triggers,
/// creatures and the menu talk to: state changes, spawn points and respawns.
/// </summary>
public class EntityPlayer : EntityBase, IEntityPlayer
{
	/// <summary>
	/// Older names of player states, kept by the menu.
	/// </summary>
	public enum StateType
	{
		Call_Panick = AIStateType_Player.GameOver_Panic
	}

	/// <summary>
	/// Seconds over which the hands blend onto or off their IK targets.
	/// </summary>
	const float handBlendTime = .2f;

	public Rigidbody2D body;
	public BoxCollider2D bodyCollider;
	/// <summary>
	/// Every collider of the player itself (not of the body parts).
	/// </summary>
	public Collider2D[] playerColliders;
	public Transform chest;
	public Transform motionWheel;
	public Transform model;
	public Transform ledgeHinge;
	public Transform fxRoot;
	public GameObject jetPackFlame;
	public BodyPartsManager bodyParts;
	public Material bodyMaterial;
	public FullBodyBipedIK fullBodyBipedIK;
	public GrounderFBBIK grounderFBBIK;

	/// <summary>
	/// Raised when the player is moved to a spawn point.
	/// </summary>
	public event EventHandler OnTeleport;

	internal FsmEntity<AIStateType_Player> fsm;
	internal PlayerPhysic physic;
	internal PlayerInput input;
	internal GroundScan groundScan;
	internal VelocityTracker velocityTracker;
	internal PlayerDirection direction;
	internal PlayerAnimationManager animationManager;
	internal PlayerFx playerFx;
	internal ICamera smoothCamera;
	internal LedgeJoint ledgeJoint;
	internal AirCollisionScan airCollisionScan;
	internal JetPack jetPack;
	internal LeverScan leverScan;
	internal LedgeFrontScan ledgeFrontScan;
	internal PlayerScanOverlap playerScanOverlap;
	internal MovableObjectJoint movableObjectJoint;
	internal MovableObjectScan movableObjectScan;
	internal MovableObjectProximityScan movableObjectProximityScan;
	internal JumpScan jumpScan;
	internal StepScan stepScan;
	internal WaterScan waterScan;
	internal Trigger_Ladder ladderCache;

	readonly Dictionary<string, Transform> bones = new Dictionary<string, Transform>();
	CheckPointId spawnPoint;
	Vector3 startPosition;
	bool isInLadder;
	float handWeightFrom, handWeightTo, handBlendStart, handBlendDuration;
	bool handBlending;

	//-------------------------------------------------------------
	// Setup
	//-------------------------------------------------------------
	protected override void Init()
	{
		GoRegistry.Register(RegisterUniqueTag.Player, gameObject);
		startPosition = transform.position;
		RegisterAllChildrens();

		input = new PlayerInput();
		physic = new PlayerPhysic(this, body, playerColliders);
		groundScan = new GroundScan(this);
		velocityTracker = new VelocityTracker(motionWheel);
		direction = new PlayerDirection(this, model);
		animationManager = new PlayerAnimationManager(animator);
		playerFx = new PlayerFx(fxRoot);
		ledgeJoint = new LedgeJoint(ledgeHinge, this);
		airCollisionScan = new AirCollisionScan(this);
		jetPack = new JetPack(jetPackFlame);
		leverScan = new LeverScan();
		ledgeFrontScan = new LedgeFrontScan(this);
		playerScanOverlap = new PlayerScanOverlap(this);
		movableObjectScan = new MovableObjectScan(this);
		movableObjectJoint = new MovableObjectJoint(this);
		movableObjectProximityScan = new MovableObjectProximityScan(this);
		jumpScan = new JumpScan(this);
		stepScan = new StepScan(this);
		waterScan = new WaterScan(this);
		fsm = new FsmEntity<AIStateType_Player>();
		fsm.emptyState = AIStateType_Player.None;

		base.Init();
	}

	protected override void RegisterStates()
	{
		// Ground and air.
		fsm.AddState(new AIState_Idle(this));
		fsm.AddState(new AIState_Walk(this));
		fsm.AddState(new AIState_Run(this));
		fsm.AddState(new AIState_Jump(this));
		fsm.AddState(new AIState_Falling(this));
		fsm.AddState(new AIState_Land(this));
		fsm.AddState(new AIState_Sliding(this));
		fsm.AddState(new AIState_StepOver(this));
		fsm.AddState(new AIState_Helpless(this));
		// Water.
		fsm.AddState(new AIState_Swim_Idle(this));
		fsm.AddState(new AIState_Swim_Move(this));
		fsm.AddState(new AIState_Swim_Dash(this));
		// Ladders, ledges, levers and movable objects.
		fsm.AddState(new AIState_Ladder_Grab(this));
		fsm.AddState(new AIState_Ladder_Idle(this));
		fsm.AddState(new AIState_Ledge_Grab(this));
		fsm.AddState(new AIState_Ledge_Idle(this));
		fsm.AddState(new AIState_Ledge_Climb(this));
		fsm.AddState(new AIState_Lever_Pull(this));
		fsm.AddState(new AIState_Push_Pull(this));
		// Caught by creatures.
		fsm.AddState(new AIState_Hurt(this));
		fsm.AddState(new AIState_BounceLow(this));
		fsm.AddState(new AIState_Stunned(this));
		fsm.AddState(new AIState_MovingJumpingPivot(this));
		// Deaths, and the respawn after them.
		fsm.AddState(new AIState_GameOver_Fall(this));
		fsm.AddState(new AIState_GameOver_FallThrough(this));
		fsm.AddState(new AIState_Ragdoll(this));
		fsm.AddState(new AIState_Pin(this));
		fsm.AddState(new AIState_MovingLinePin(this));
		fsm.AddState(new AIState_Explode(this));
		fsm.AddState(new AIState_Crunched(this));
		fsm.AddState(new AIState_Electrocuted(this));
		fsm.AddState(new AIState_GameOver_BlueElectricity(this));
		fsm.AddState(new AIState_MudFlats(this));
		fsm.AddState(new AIState_Disassemble(this));
		fsm.AddState(new AIState_FreeFall(this));
		fsm.AddState(new AIState_FreeFall_Forever(this));
		fsm.AddState(new AIState_Glued(this));
		fsm.AddState(new AIState_Lava(this));
		fsm.AddState(new AIState_Dematerialize(this));
		fsm.AddState(new AIState_GameOver_Laser(this));
		fsm.AddState(new AIState_GameOver_Lighthouse(this));
		fsm.AddState(new AIState_GameOver_Bomb(this));
		fsm.AddState(new AIState_GameOver_Panic(this));
		fsm.AddState(new AIState_GameOver_Surprised(this));
		fsm.AddState(new AIState_PinnedInWater(this));
		fsm.AddState(new AIState_DeathByFish(this));
		fsm.AddState(new AIState_Grabbed(this));
		fsm.AddState(new AIState_Void(this));
		fsm.AddState(new AIState_Empty(this));
		// Animatics.
		fsm.AddState(new AIState_Animatic_PodCrash(this));
		fsm.AddState(new AIState_Animatic_ToBeContinued(this));
		fsm.AddState(new AIState_Animatic_EndGame(this));
		fsm.AddState(new AIState_Animatic_EndGame_FBX(this));

		fsm.SetInitialState(AIStateType_Player.Idle);
	}

	void Start()
	{
		GameObject cameraGo = GoRegistry.Find(RegisterUniqueTag.GameCamera);
		if (cameraGo) {
			smoothCamera = cameraGo.GetComponent<SmoothCamera2DXtremeLiteRad>();
		}
	}

	/// <summary>
	/// Every transform under the player by name, so the bones can be found.
	/// </summary>
	internal void RegisterAllChildrens()
	{
		bones.Clear();
		foreach (Transform t in GetComponentsInChildren<Transform>(true)) {
			bones[t.name] = t;
		}
	}

	internal bool GetBone(BoneNameEnum bone, out Transform found)
	{
		return bones.TryGetValue(BoneName.GetFromEnum(bone).GetName(), out found);
	}

	internal Vector2 BodySize() { return bodyCollider.size; }

	/// <summary>
	/// How high the chest sits above the feet.
	/// </summary>
	internal float ChestHeight() { return chest.localPosition.y; }

	//-------------------------------------------------------------
	// The engine's loop
	//-------------------------------------------------------------
	void FixedUpdate()
	{
		CheckForWater();
		fsm.FixedUpdate();
		physic.MyFixedUpdate();
		fsm.FixedUpdatePost();
	}

	void Update()
	{
		input.MyUpdate();
		fsm.Update();
		direction.MyUpdate();
		UpdateHandWeight();
	}

	void LateUpdate()
	{
		fsm.LateUpdate();
		velocityTracker.MyLateUpdate();
	}

	/// <summary>
	/// Walking or in the air, a player whose chest goes under water starts to swim.
	/// </summary>
	void CheckForWater()
	{
		switch (GetCurrentStateEnum()) {
			case AIStateType_Player.Idle:
			case AIStateType_Player.Walk:
			case AIStateType_Player.Run:
			case AIStateType_Player.Jump:
			case AIStateType_Player.Falling:
			case AIStateType_Player.Grounded_Landing:
			case AIStateType_Player.Sliding:
				if (waterScan.Scan()) {
					ChangeState(AIStateType_Player.Swim_Idle);
				}
				break;
		}
	}

	//-------------------------------------------------------------
	// States
	//-------------------------------------------------------------
	public void ChangeState(int state)
	{
		ChangeState(state, null);
	}

	/// <summary>
	/// Refused while the current state cannot be interrupted (a death).
	/// </summary>
	public void ChangeState(int state, object passedObj)
	{
		AIState<AIStateType_Player> current = fsm.GetCurrentState();
		if (current != null && !current.stateCanBeInterupted) {
			return;
		}
		fsm.ChangeState((AIStateType_Player)state, passedObj);
	}

	/// <summary>
	/// Any of the player's state enums: their values are the state ids.
	/// </summary>
	public void ChangeState(Enum state, object passedObj = null)
	{
		ChangeState(Convert.ToInt32(state), passedObj);
	}

	/// <summary>
	/// Changes state even when the current one cannot be interrupted.
	/// </summary>
	public void ForceChangeState(int state, Collider2D collider)
	{
		fsm.ChangeState((AIStateType_Player)state, collider);
	}

	internal AIState_Player GetCurrentState()
	{
		return (AIState_Player)fsm.GetCurrentState();
	}

	internal AIState_Player GetPreviousState()
	{
		return (AIState_Player)fsm.GetPreviousState();
	}

	internal AIStateType_Player GetCurrentStateEnum()
	{
		AIState<AIStateType_Player> current = fsm.GetCurrentState();
		return current != null ? current.ID : AIStateType_Player.None;
	}

	internal int GetCurrentStateID()
	{
		return (int)GetCurrentStateEnum();
	}

	internal bool IsGameOver()
	{
		return fsm.GetCurrentState() is AIState_GameOver;
	}

	/// <summary>
	/// In a jump that left the ground.
	/// </summary>
	internal bool JumpedFromGround()
	{
		AIState_Jump jump = fsm.GetCurrentState() as AIState_Jump;
		return jump != null && jump.FromGround;
	}

	/// <summary>
	/// The registered player while it is played: not another robot, and not while the menu holds
	/// the user's input (the main menu, loading, the pause menu).
	/// </summary>
	internal bool IsPlayer()
	{
		return GoRegistry.Find(RegisterUniqueTag.Player) == gameObject && Globals.SampleUserInput;
	}

	internal PlayerDirection GetDirection() { return direction; }
	internal InputDirection GetInputDirection() { return input.GetInputDirection(); }
	internal Vector2 GetVelocity() { return velocityTracker.GetVelocity(); }

	internal void SetIsInLadder(bool value) { isInLadder = value; }
	internal bool IsInLadder() { return isInLadder; }

	//-------------------------------------------------------------
	// Spawn points
	//-------------------------------------------------------------

	/// <summary>
	/// The player comes back here after a death. It becomes the current checkpoint and is saved;
	/// with teleport the player is moved there now.
	/// </summary>
	internal void RegisterSpawnPoint(CheckPointId checkPoint, bool teleport = false)
	{
		spawnPoint = checkPoint;
		CheckPointManager.Instance.SetCurrentCheckPoint(checkPoint);
		SaveManager.Instance.SetCurrenCheckPoint(checkPoint);
		if (teleport) {
			MoveToSpawnPoint();
		}
	}

	internal CheckPointId GetSpawnPoint() { return spawnPoint; }

	/// <summary>
	/// Puts the player at its spawn point (where it started if none) with its body as new.
	/// </summary>
	internal void MoveToSpawnPoint()
	{
		Transform at = spawnPoint != null ? spawnPoint.GetTransform() : null;
		physic.RemoveTrack();
		physic.SetKinematic(false);
		physic.ResetColliders();
		physic.DisableGravity(false);
		physic.ResetGravityScale();
		physic.ResetLinearDrag();
		physic.ResetMass();
		physic.ResetFriction();
		physic.ResetWheel();
		physic.StopAllMotion();
		physic.FixRotation(true);
		physic.RotateChest(0);
		transform.position = at ? at.position : startPosition;
		ShowRenderers(true);
		bodyParts.Reset();
		animationManager.SetAnimatorSpeed(1);
		ResetHandWeight();
		if (OnTeleport != null) {
			OnTeleport(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Starts play at the spawn point after the level was set up from the main menu.
	/// </summary>
	internal void FirstInitFromMainMenu()
	{
		MoveToSpawnPoint();
		fsm.ChangeState(AIStateType_Player.Idle);
	}

	/// <summary>
	/// Takes the player out of sight. Its state goes on running: the end sequence that calls this
	/// runs on to the credits; the next start at a spawn point shows it again.
	/// </summary>
	internal void Disable()
	{
		ShowRenderers(false);
	}

	internal void ShowRenderers(bool value)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) {
			r.enabled = value;
		}
	}

	//-------------------------------------------------------------
	// IK
	//-------------------------------------------------------------
	internal void SetGrounderFBBIK(float weight, bool force = false)
	{
		if (grounderFBBIK.pauseUpdates && !force) {
			return;
		}
		grounderFBBIK.weight = weight;
	}

	/// <summary>
	/// Both hands go onto their targets with this weight at once.
	/// </summary>
	internal void SetHandTarget_Direct(float weight)
	{
		handBlending = false;
		SetHandWeight(weight);
	}

	/// <summary>
	/// The hands blend onto their targets after the delay.
	/// </summary>
	internal void SetHandTarget_Blend(float delay)
	{
		BlendHands(delay, handBlendTime, 1);
	}

	/// <summary>
	/// The hands let go of their targets after the delay, over the duration.
	/// </summary>
	internal void SetHandTarget_BlendReverse(float delay, float duration)
	{
		BlendHands(delay, duration, 0);
	}

	internal void StopHandTargetAnimation()
	{
		handBlending = false;
	}

	internal void ResetHandWeight()
	{
		SetHandTarget_Direct(0);
	}

	void BlendHands(float delay, float duration, float to)
	{
		handWeightFrom = fullBodyBipedIK.solver.leftHandEffector.positionWeight;
		handWeightTo = to;
		handBlendStart = Time.time + delay;
		handBlendDuration = duration;
		handBlending = true;
	}

	void UpdateHandWeight()
	{
		if (!handBlending || Time.time < handBlendStart) {
			return;
		}
		float t = handBlendDuration > 0 ? (Time.time - handBlendStart) / handBlendDuration : 1;
		SetHandWeight(Mathf.Lerp(handWeightFrom, handWeightTo, t));
		if (t >= 1) {
			handBlending = false;
		}
	}

	void SetHandWeight(float weight)
	{
		fullBodyBipedIK.solver.leftHandEffector.positionWeight = weight;
		fullBodyBipedIK.solver.rightHandEffector.positionWeight = weight;
	}
}
