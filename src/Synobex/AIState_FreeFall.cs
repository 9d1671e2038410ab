/*
 * Fall game over: the camera stops following, and each physics step scans for ground until the
 * first contact, which plays the blast, removes physics and explodes the body exactly once.
 */
namespace Synobex
{
  internal class AIState_FreeFall : AIState_GameOver
  {
    private bool exploded;

    internal AIState_FreeFall(EntityPlayer player) : base(player, AIStateType_Player.GameOver_FreeFall)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();
      if (player.smoothCamera != null)
      {
        player.smoothCamera.StopFollowing();
      }
      // The flag is reset on entry so that a later entry can explode again.
      this.exploded = false;
    }

    internal override void FixedUpdate()
    {
      if (this.exploded)
      {
        return;
      }

      bool touchingGround = player.groundScan.Scan();

      if (touchingGround)
      {
        AudioBridge.PlayFx(AudioRobot.GameOver_RobotExplosion);

        RemovePhysics();

        player.bodyParts.Explode(1f);
        this.exploded = true;
      }
    }
  }
}
