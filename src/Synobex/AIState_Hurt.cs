namespace Synobex
{
  using UnityEngine;

  /// <summary>
  /// Hit for the seconds passed in PassedObj: no control, and the body is held and goes wherever
  /// its wheel is put, then play goes on from the air.
  /// </summary>
  internal class AIState_Hurt : AIState_Player
  {
    float duration;
    Vector3 wheelRest;

    internal AIState_Hurt(EntityPlayer player) : this(player, AIStateType_Player.Hurt)
    {
    }

    protected AIState_Hurt(EntityPlayer player, AIStateType_Player stateType) : base(player, stateType)
    {
    }

    protected override void OnEnter()
    {
      base.OnEnter();

      // PassedObj must be a boxed float.
      duration = (float)PassedObj;
      wheelRest = player.motionWheel.localPosition;
      SetPhysicForAnimation(true);
      physic.StopAllMotion();
      player.animationManager.SetBool(AnimationType.Helpless, true);
    }

    protected override void OnExit()
    {
      base.OnExit();
      SetPhysicForAnimation(false);
      player.motionWheel.localPosition = wheelRest;
      player.animationManager.SetBool(AnimationType.Helpless, false);
    }

    internal override void Update()
    {
      if (Time.time - TimeEnteredState > duration)
      {
        fsm.ChangeState(AIStateType_Player.Falling);
      }
    }

    /// <summary>
    /// After the frame's scripts have moved the wheel, the body follows it.
    /// </summary>
    internal override void LateUpdate()
    {
      Vector3 target = player.motionWheel.position;
      player.motionWheel.localPosition = wheelRest;
      physic.MoveWheelOverride(target);
    }
  }
}
