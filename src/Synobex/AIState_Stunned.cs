namespace Synobex
{
  /// <summary>
  /// Knocked out for the seconds passed in PassedObj: no control, the body stops and falls where it
  /// is, then play goes on from the air.
  /// </summary>
  internal class AIState_Stunned : AIState_Player
  {
    float duration;

    internal AIState_Stunned(EntityPlayer player) : base(player, AIStateType_Player.Stunned)
    {
    }

    protected override void OnEnter()
    {
      base.OnEnter();

      // PassedObj must be a boxed float.
      duration = (float)PassedObj;
      physic.StopAllMotion();
      player.animationManager.SetBool(AnimationType.Helpless, true);
    }

    protected override void OnExit()
    {
      base.OnExit();
      player.animationManager.SetBool(AnimationType.Helpless, false);
    }

    internal override void Update()
    {
      if (UnityEngine.Time.time - TimeEnteredState > duration)
      {
        fsm.ChangeState(AIStateType_Player.Falling);
      }
    }
  }
}
