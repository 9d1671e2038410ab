/*
 * Plays the closing animatic. On entry the robot takes the surprised pose for the side it faces,
 * and the game menu is locked and closed. PlayEvent_1 shows a black background with the
 * to-be-continued panel. PlayEvent_2 leaves the player state and returns to the main menu when a
 * menu manager exists, or goes to Void otherwise. OnExit hides both panels and clears both pose
 * flags.
 */
namespace Synobex
{
  using PrisaRia;
  using System;
  using UnityEngine;

  internal class AIState_Animatic_ToBeContinued : AIState_Animatic
  {
    internal AIState_Animatic_ToBeContinued(EntityPlayer player) : base(player, AIStateType_Player.Animatic_ToBeContinued)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      // These are base-class fields for the three animatic events; the third is zero and
      // PlayEvent_3 does nothing.
      eventDuration_1 = 5f;
      eventDuration_2 = 4f;
      eventDuration_3 = 0f;

      if (player.direction.IsFacingRight)
      {
        player.animationManager.SetBool(AnimationType.Robot_Surprised, true);
      }
      else
      {
        player.animationManager.SetBool(AnimationType.Robot_Surprised_Left, true);
      }

      Globals.CanOpenGameMenu = false;

      // A menu that is already open is closed here, because the lock above only stops new ones
      // from opening.
      if (MenuManager.Instance != null && MenuManager.Instance.IsGameMenuOpen())
      {
        MenuManager.Instance.GoBackToGameFromMenu();
      }
    }

    protected override void OnExit()
    {
      // Hide
      UI_Manager.Instance.blackBackground.SetActive(false);
      UI_Manager.Instance.toBeContinued.SetActive(false);
      player.animationManager.SetBool(AnimationType.Robot_Surprised, false);
      player.animationManager.SetBool(AnimationType.Robot_Surprised_Left, false);

      base.OnExit();
    }

    protected override void PlayEvent_1()
    {
      UI_Manager.Instance.blackBackground.SetActive(true);
      UI_Manager.Instance.toBeContinued.SetActive(true);
    }

    protected override void PlayEvent_2()
    {
      if (MenuManager.Instance != null)
      {
        // The state is set to Empty before the main menu loads. Without a menu manager there is no
        // menu to return to, so Void is used instead.
        fsm.ChangeState(AIStateType_Player.Empty);
        MenuManager.Instance.GoToMainMenuFromGame();
      }
      else
      {
        fsm.ChangeState(AIStateType_Player.Void);
      }
    }

    protected override void PlayEvent_3()
    {
      // Unused
    }
  }
}
