/*
 * Trigger transformer that changes chosen features on an object that has passed the base filters.
 * Physics, renderer visibility and collider state are set through the object's ResetMe helper, and
 * the Trigger component's active state is set directly. Each set flag picks a feature, and its
 * paired is-flag gives the value to apply.
 */
using UnityEngine;

public class Transformer : TransformerBase
{
    public bool setPhysics= false;
    public bool isPhysicsActive= false;
    public bool setTrigger= false;
    public bool isTriggerActive= false;
    public bool setVisibility= false;
    public bool isVisible= false;
    public bool setCollider= false;
    public bool isColliderActive = false;

    protected override void ApplyTransformer(Collider2D other)
    {
        // Physics, visibility and collider changes need ResetMe; the trigger change at the end
        // does not.
        if (setPhysics || setVisibility || setCollider)
        {
            ResetMe myResetMe = other.GetComponent<ResetMe>();
            if (!myResetMe)
            {
                //if object is not resetable just turn off it's physics and let it fall to death (in most cases)
                Logger.Warning("Something's fishy... this should be resettable: "+other.name);
                // Without ResetMe, only a request to disable physics is applied, by stopping the
                // body and making it kinematic with no gravity; other requested changes are
                // skipped.
                if (setPhysics &&!isPhysicsActive)
                {
                    Rigidbody2D rigidBody = other.GetComponent<Rigidbody2D>();
                    rigidBody.velocity = Vector2.zero;
                    rigidBody.angularVelocity = 0f;
                    rigidBody.gravityScale = 0f;
                    rigidBody.isKinematic = true;
                }
                
                // Returning here also skips the trigger change below.
                return;
            }

            if (setPhysics)
            {
                myResetMe.helperReset.SetPhysic(isPhysicsActive);
            }

            if (setVisibility)
            {
                myResetMe.helperReset.SetRendererVisibility(isVisible);
                //special case for sounds 
                AudioPlayOnGroundImpact aAudioPlayOnGroundImpact = other.GetComponent<AudioPlayOnGroundImpact>();
                // Ground-impact audio is changed only while its component is active: becoming
                // visible resets it, and hiding it marks it inactive.
                if (aAudioPlayOnGroundImpact && aAudioPlayOnGroundImpact.isActive)
                {
                    if (isVisible)
                    {
                        aAudioPlayOnGroundImpact.MyReset();
                    }
                    else
                    {
                        aAudioPlayOnGroundImpact.SetInactive();
                    }
                     
                } 
                
            }

            if (setCollider)
            {
                myResetMe.helperReset.SetColliderActive(isColliderActive);
            }

        }
        if (setTrigger)
        {
            Trigger myTrigger = other.GetComponent<Trigger>();
            if (myTrigger)
            {
                myTrigger.SetTriggerActive(isTriggerActive);
            }
        }
    }

}
