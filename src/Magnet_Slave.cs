/*
 * Drives a pooled flying creature that drifts on its own until a Magnet_Master's trigger captures
 * it and then wanders around that master. On capture it registers with the master and picks random
 * points within the master's offsets, moving there with SmoothDamp. When the master has
 * detachCountdown set, it releases itself after detachTimer and blocks that master from capturing
 * it again. Spawn, despawn and release sounds, flap speed and an optional on-magnet renderer
 * follow the ownership state. The blocked master stays recorded until MyReset.
 */
using UnityEngine;

using Synobex;

public class Magnet_Slave : Spawnable 
{
    public Oscillate osccilate;
    public Animation flapAnim;
    public Renderer onMagnetVisual;

    public bool useMagnetVisual = false;

    internal bool hasOwner {get;private set;}
    Magnet_Master owner;

    bool hasDetachCountdown;

    bool hasMagnetFilter;
    int magnetFilter;

    float detachAt;

    float distanceThreshold;

    AudioSpawn audioSpawn_Drifting;

    internal override void OnInit()
    {
        // Threshold picked per instance that decides between quick and slow approach speeds in
        // OnUpdate.
        distanceThreshold = Random.Range(0.5f, 2.0f);
    }

    internal override void OnPreSpawn()
    {
        MyReset();
        osccilate.Animate(true);
    }

    internal override void OnSpawn()
    {
        float clipLength = flapAnim.clip.length;
        float offsetStart = Random.Range(0.0f, clipLength);
        // Starts the flap clip at a random time so spawned creatures do not flap in sync.
        flapAnim[flapAnim.clip.name].time = offsetStart;

        if(useMagnetVisual)
        {
            onMagnetVisual.enabled = false;
        }

        AudioBridge.PlayFx(AudioCreatures.Magnet_Spawn, this.transform.position);
        audioSpawn_Drifting = AudioBridge.PlayFx(AudioCreatures.Magnet_Drift, this.transform, -1);
        // The drifting sound is kept from despawning while the creature lives; OnDesSpawn releases
        // it before stopping it.
        audioSpawn_Drifting.PreventDespawn(true);
    }

    internal override void OnDesSpawn()
    {
        audioSpawn_Drifting.PreventDespawn(false);
        audioSpawn_Drifting.RequestStop();

        MyReset();
    }

    internal void MyReset()
    {
        RemoveOwner();
        hasDetachCountdown = false;

        SetMagnetFilter(false);

        animate = false;
        osccilate.Animate(false);
    }

    /// <summary>
    /// Does nothing without an owner, so MyReset can call it at any time; otherwise it lowers the
    /// master's count and restores the normal flap speed.
    /// </summary>
    void RemoveOwner()
    {
        if(!hasOwner)
        {
            return;
        }

        AudioBridge.PlayFx(AudioCreatures.Magnet_Despawn, this.transform.position);
        owner.RemoveSlave();
        hasOwner = false;

        if(useMagnetVisual)
        {
            onMagnetVisual.enabled = false;
        }

        flapAnim[flapAnim.clip.name].speed = 1f;

        hasDetachCountdown = false;
    }

    void AddOwner(Magnet_Master newMagnet)
    {
        AudioBridge.PlayFx(AudioCreatures.Magnet_Capture, this.transform.position);

        owner = newMagnet;
        // The count lives on the master and is checked against slaveMax before any capture.
        owner.slaves++;
        hasOwner = true;

        if(useMagnetVisual)
        {
            onMagnetVisual.enabled = true;
        }

        flapAnim[flapAnim.clip.name].speed = 1.6f;
    }

    protected override bool CheckForDespawn()
    {
        // A creature that is following a master is never despawned by the base check.
        if(animate)
        {
            return false;
        }

        return base.CheckForDespawn();
    }

    bool animate;

    Vector3 targetPosition;

    void SetMagnetFilter(bool value)
    {
        hasMagnetFilter = value;
        if(hasMagnetFilter)
        {
            // Records the current owner, so it must be called while owner still refers to the
            // master being left; OnUpdate calls it before RemoveOwner.
            magnetFilter = owner.GetInstanceID();
        }
    }

    protected override void OnUpdate()
    {
        if(hasDetachCountdown)
        {
            // After the countdown the creature goes back to drifting and remembers this master so
            // it cannot be recaptured at once.
            if(Time.time > detachAt)
            {
                SetMagnetFilter(true);

                hasDetachCountdown = false;
                animate = false;
                osccilate.Animate(true);

                RemoveOwner();
                return;
            }
        }

        if(animate)
        {
            Vector3 targetPos = owner.transform.position + targetPosition;

            float dist = Vector3.Distance(this.transform.position, targetPos);
            // Within 0.1 units of its target it picks a new point, which keeps it wandering around
            // the master.
            if(dist < 0.1f)
            {
                NewDestination();
                return;
            }

            // Smaller SmoothDamp times move faster: far away it takes a random 0.2 to 0.6 s, close
            // in a steady 0.7 s.
            if(dist > distanceThreshold)
            {
                speed = Random.Range(0.2f, 0.6f);
            }
            else
            {
                speed = 0.7f;
            }

            this.transform.position = Vector3.SmoothDamp( this.transform.position, targetPos, ref velocity, speed);
        }
    }

    Vector3 velocity = Vector3.zero;
    float speed;

    void NewDestination()
    {
        float slaveRange = owner.radius;

        float minY = owner.GetMinOffset_Y();
        float maxY = owner.GetMaxOffset_Y();

        float minX = owner.GetMinOffset_X();
        float maxX = owner.GetMaxOffset_X();

        // Offsets are relative to the master: with minX 1 and maxX 2, x falls between -1 and 2.
        float x = Random.Range(-minX, maxX);
        float y = Random.Range(-minY, maxY);

        targetPosition = new Vector3(x, y, 0);

        // Editor-only line to the new target, visible for 2 s.
        Debug.DrawLine(this.transform.position, 
                    owner.transform.position + targetPosition,
                    Color.yellow, 2f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(!other.CompareTag("Magnet"))
        {
            return;
        }

        Magnet_Master otherMaster = other.GetComponent<Magnet_Master>();
        if(!otherMaster)
        {
            return;
        }

        if(hasOwner)
        {
            if(otherMaster.GetInstanceID() == owner.GetInstanceID())
            {
                return;
            }

            // A different master only takes over when its priority is at least the current
            // owner's, so equal priorities can steal.
            if(owner.priority > otherMaster.priority)
            {
                return;
            }
        }

        if(hasMagnetFilter)
        {
            if(magnetFilter == otherMaster.GetInstanceID())
            {
                return;
            }
        }

        // Skip masters whose count has already reached slaveMax.
        if(otherMaster.slaves >= otherMaster.slaveMax)
        {
            return;
        }

        // RemoveOwner lowers the old master's count before the new master's count is raised.
        RemoveOwner();
        AddOwner(otherMaster);

        hasDetachCountdown = owner.detachCountdown;
        // detachAt is always set but is only read when the new owner has detachCountdown enabled.
        detachAt = owner.detachTimer + Time.time;

        animate = true;
        osccilate.Animate(false);

        NewDestination();
    }
    
}
