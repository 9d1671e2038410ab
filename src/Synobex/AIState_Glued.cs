/*
 * Stuck game over: the chest angle is freed and the run animation plays, while each physics step
 * keeps feeding a move input of 1 on x until the base timer ends the state.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_Glued : AIState_GameOver
  {
    internal AIState_Glued(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Glued)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();
      physic.SetChestFixedAngle(false);
      player.animationManager.SetBool(AnimationType.Run, true);
    }

    protected override void OnExit()
    {
      base.OnExit();
      player.animationManager.SetBool(AnimationType.Run, false);
    }

    internal override void FixedUpdate()
    {
      base.FixedUpdate();
      physic.InputMoveX(1, false);
    }
  }
}
