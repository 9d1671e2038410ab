/*
 * An eel enemy swims back and forth between two points, driven by a state machine whose single
 * swim state moves a root transform. The eel speeds up when a separate detector trigger fires, and
 * attacks when something enters the eel's own trigger. OnInit finds the player, builds the state
 * machine and subscribes to the detector before the base init runs. Stop freezes the state machine
 * and glides the root to a given target over one second. MyReset clears the stop and re-enters the
 * swim state.
 */
using UnityEngine;

#region Custom fix
using Synobex;
#endregion

/// <summary> Holds all logic for the Eel enemy. </summary>
public class Eel : Trigger
{
    #region Components

    public Animator animator;
    public Transform pointA;
    public Transform pointB;
    public Transform rootRotation;
    public Transform rootTranslation;
    public Collider2D myCollider;
    public MeshAnimator shockAnimation;
    public Trigger detector;
    public bool usePlayerAsTarget;

    public bool useAltTarget_B;
    public Transform altTarget_B;
    public bool useAltTarget_B_Condition;
    public Transform altTarget_B_Condition;
    #endregion

    #region Variables

    public float speed = 1;

    /// <summary>
    /// Found through the registry in OnInit; used to skip reactions after game over and read by the
    /// swim state for player positions.
    /// </summary>
    internal EntityPlayer player;

    /// <summary>
    /// While true, MyUpdate bypasses the state machine and every trigger handler returns early;
    /// only MyReset clears it.
    /// </summary>
    internal bool isStopped;

    Vector3 startPos;
    Vector3 targetPos;

    float timeStopped;
    #endregion

    #region Animations
    internal readonly int animSwim = Animator.StringToHash("Swim");
    internal readonly int animTurnLeft = Animator.StringToHash("TurnLeft");
    internal readonly int animTurnRight = Animator.StringToHash("TurnRigh");
    internal readonly int animAttack = Animator.StringToHash("Attack");
    #endregion

    #region States
    internal FsmEntity<AIStateType_Eel> fsm;                   // Finite State Machine
    #endregion

    #region States
    Synobex.AIState_Eel_Swim swimState;
    #endregion

    #region Setup
    /// <summary> Called at game initialization. </summary>
    public override void OnInit()
    {
        var player = GoRegistry.Find(RegisterUniqueTag.player);
        this.player = player.GetComponent<EntityPlayer>();

        // States must exist before the detector subscription, because TriggerOn calls into
        // swimState.
        InitStates();

        detector.TriggerEnter += TriggerOn;

        isStopped = false;
        base.OnInit();
    }

    void TriggerOn()
    {
        if (isStopped)
            return;

        if (player.IsGameOver())
            return;

        swimState.SpeedUp();
    }

    /// <summary>
    /// Repeat calls are ignored, so the first target and start time stand. The target takes the
    /// current z so the glide stays in the eel's depth plane.
    /// </summary>
    internal void Stop(Vector3 target)
    {
        if (isStopped)
            return;

        targetPos = target;
        startPos = rootTranslation.position;
        targetPos.z = startPos.z;

        isStopped = true;
        timeStopped = Time.time;
    }

    void InitStates()
    {
        fsm = new FsmEntity<AIStateType_Eel>();
        swimState = new Synobex.AIState_Eel_Swim(this);

        fsm.AddState(swimState);

        fsm.emptyState = AIStateType_Eel.Swim;
        fsm.SetInitialState(AIStateType_Eel.Swim);
    }
    #endregion

    #region Setup Data
    /// <summary> Called when the eel is reset. </summary>
    public override void MyReset()
    {
        base.MyReset();

        // Re-entering Swim runs its OnEnter, which puts the root back at pointA and starts a new
        // leg toward B.
        fsm.ChangeState(AIStateType_Eel.Swim);
        isStopped = false;
    }
    #endregion

    protected override void MyUpdate()
    {
        if (isStopped)
        {
            // The glide lasts one second: 0.5 s after Stop the root is halfway from start to
            // target, and from 1 s on it is held exactly at the target.
            float timeFraction = (Time.time - timeStopped) / 1;
            if (timeFraction >= 1)
            {
                rootTranslation.position = targetPos;
            }
            else
            {
                rootTranslation.position = Vector3.Lerp(startPos, targetPos, timeFraction);
            }
            return;
        }

        fsm.Update();
    }

    protected override void TriggerEnterEvent(Collider2D other)
    {
        if (isStopped)
            return;

        AttackPlayer();
    }

    void AttackPlayer()
    {
        if (isStopped)
            return;

        if (player.IsGameOver())
            return;

        swimState.DoAttack();
    }
}
