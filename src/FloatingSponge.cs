/*
 * Runs a sponge that alternates between blowing wind and resting, and that bounces and pulls in a
 * player who lands on it from above. Update drives the blow cycle from timestamps, switching the
 * wind effector's force, the wind mesh animation and a blow sound on and off together. A player
 * trigger from above calls Attack, which stops any blow and locks the sponge in its attack state
 * until MyReset. It also starts a timed pull that MovePlayerToHit applies to the player's motion
 * wheel every frame.
 */
using UnityEngine;

using Synobex;

public class FloatingSponge : ResetMe_CheckPoint 
{
    /// <summary>
    /// Pull target relative to the sponge's origin, 0.45 units up.
    /// </summary>
    private readonly Vector3 offset = new Vector3(0,0.45f,0);

    public Animation spongeAnim;
    public Physic2D_Effector_Wind wind;
    public MeshAnimator windAnimation;

    public float blowDuration = 2f;
    public float blowInterval = 4f;

    EntityPlayer player;

    Vector2 windForce;
    bool isAttacking;
    float nextBlow;

    bool isBlowing;
    float stopBlowAt;
    AudioSpawn audioSpawn_Blow;

    bool moveToHit;
    float timeStarted;
    Vector3 posStart;
    float duration;

    public override void OnInit()
    {
        var goPlayer = GoRegistry.Find(RegisterUniqueTag.MainCharacter);
        player = goPlayer.GetComponent<EntityPlayer>();

        // Keeps the configured wind force, because the effector's force is zeroed whenever the
        // sponge is not blowing and is restored from this copy at each blow.
        windForce = wind.force;

        // MyReset runs before base.OnInit so the sponge starts idle with the wind already zeroed.
        MyReset();
        base.OnInit();
    }

    public override void MyReset()
    {
        base.MyReset();

        HelperAnimation.PlayAnim(spongeAnim, 1, "Idle");
        isAttacking = false;

        windAnimation.Stop();
        // The first blow after a reset comes at half the interval; with the default 4 s that is 2
        // s.
        nextBlow = Time.time + blowInterval/2;
        isBlowing = false;
        wind.force = Vector2.zero;

        moveToHit = false;

        if(audioSpawn_Blow != null)
        {
            audioSpawn_Blow.RequestStop();
            audioSpawn_Blow = null;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer == Globals.layer_Player)
        {
            // Contact from a player whose position is below the sponge's pivot is ignored, so only
            // landing from above triggers the hit.
            if(other.gameObject.transform.position.y < this.transform.position.y)
            {
                return;
            }

            Attack();
            moveToHit = true;
            timeStarted = Time.time;
            posStart = player.motionWheel.position;
            float dist = Vector3.Distance(posStart, this.transform.position + offset);
            // The pull moves at 1.5 units per second; a distance of 3 gives a duration of 2 s.
            duration = dist / 1.5f;
        }
    }

    void Attack()
    {
        // Once attacking, repeat triggers do nothing until MyReset clears the flag.
        if(isAttacking)
        {
            return;
        }

        isAttacking = true;
        HelperAnimation.PlayAnim(spongeAnim, 1, "Attack");
        player.ChangeState(PlayerStateType.BounceLow, 2.5f);
        AudioBridge.PlayFx(AudioCreatures.Block_Attack, this.transform.position);

        windAnimation.Stop();
        wind.force = Vector2.zero;
        if(isBlowing)
        {
            audioSpawn_Blow.RequestStop();
        }
    }

    void Update()
    {
        // The pull runs before the attacking early return, so it keeps moving the player after the
        // attack has locked the blow cycle.
        MovePlayerToHit();

        if(isAttacking)
        {
            return;
        }

        if(isBlowing)
        {
            if(Time.time > stopBlowAt)
            {
                isBlowing = false;

                windAnimation.Stop();
                wind.force = Vector2.zero;
                audioSpawn_Blow.RequestStop();

                HelperAnimation.PlayAnim(spongeAnim, 1, "Idle");
            }
        }
        else
        {
            if(Time.time > nextBlow)
            {
                windAnimation.Play();
                wind.force = windForce;

                // nextBlow counts from the start of a blow, so with a 2 s duration and a 4 s
                // interval the sponge rests 2 s between blows.
                nextBlow = Time.time + blowInterval;
                isBlowing = true;

                stopBlowAt = Time.time + blowDuration;
                HelperAnimation.PlayAnim(spongeAnim, 1, "Blow");
                audioSpawn_Blow = AudioBridge.PlayFx(AudioCreatures.Block_Blow, this.transform.position);
                audioSpawn_Blow.audioSource.maxDistance = 10f;
            }
        }
    }

    void MovePlayerToHit()
    {
        if(!moveToHit)
        {
            return;
        }

        // Normalized time along the pull; above 1 the pull ends without a final snap to the
        // target.
        float lerp = (Time.time - timeStarted)/duration;
        if(lerp > 1.0f)
        {
            moveToHit = false;
            return;
        }

        Vector3 posNew = Vector3.Lerp(posStart, (this.transform.position + offset), lerp);
        // Keeps the player's starting depth so only x and y follow the lerp.
        posNew.z = posStart.z;
        player.motionWheel.position = posNew;
    }

}
