/*
 * Game over for being crushed: the Trigger_HurtPlayer passed in is read, the robot becomes a
 * ragdoll, and its body is pushed according to the hazard's Rigidbody2D velocity.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_Crunched : AIState_GameOver
  {
    internal AIState_Crunched(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Crunched)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      // Without a trigger only the base setup runs, so physics stay on while the base timer still
      // ends the state.
      if (PassedObj == null)
      {
        Logger.Error("No trigger passed!");
        return;
      }

      Trigger_HurtPlayer instigator = (Trigger_HurtPlayer)PassedObj;

      RemovePhysics();
      player.bodyParts.Ragdoll();

      Rigidbody2D r2D = instigator.GetComponent<Rigidbody2D>();

      Vector2 dir;

      if (!r2D)
      {
        Logger.Error("No Rigid body on " + instigator.name);
        dir = Vector2.zero;
      }
      else
      {
        dir = instigator.GetComponent<Rigidbody2D>().velocity;
      }

      // If the player is below the hazard, collisions with it are ignored and the body is shoved
      // along its velocity times 500, e.g. (0, -2) gives (0, -1000). Otherwise the body recoils
      // against it at 150, e.g. (3, 0) gives (-450, 0).
      if (physic.GetPlayerRigidBodyPosition().y < instigator.transform.position.y)
      {
        player.bodyParts.IgnoreCollisionFrom(instigator.GetComponent<Collider2D>(), true);
        player.bodyParts.GetBodyPart(BodyPartType.Body).AddForce(dir.x * 500f, dir.y * 500f);
      }
      else
      {
        player.bodyParts.GetBodyPart(BodyPartType.Body).AddForce(-dir.x * 150f, -dir.y * 150f);
      }
    }
  }
}
