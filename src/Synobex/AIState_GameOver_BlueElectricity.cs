/*
 * Blue electricity game over: the robot is ragdolled and flung upward by a 5000 force on the body,
 * its renderers are hidden, and the blue electricity effect plays until exit; the voice is the
 * long in-fire line.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_GameOver_BlueElectricity : AIState_GameOver
  {
    internal AIState_GameOver_BlueElectricity(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Blue_Electricity)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      RemovePhysics();
      player.bodyParts.Ragdoll();
      player.bodyParts.GetBodyPart(BodyPartType.Body).AddForce(0, 5000);

      player.ShowRenderers(false);
      player.playerFx.StartBlueElectricity();
    }

    protected override void PlayGameOverRobotAudio()
    {
      audioObj = AudioBridge.PlayFx(AudioRobot.GameOver_RobotVox_Falling_Lava_InFire_Long);
    }

    protected override void OnExit()
    {
      base.OnExit();

      player.playerFx.StopBlueElectricity();
    }

    internal override void Update()
    {
      base.Update();
    }
  }
}
