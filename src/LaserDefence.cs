/*
 * A checkpoint-resettable laser trap routes three triggers to three timed-visibility plate
 * listeners: the left detector drives A, the center laser trigger drives B and the right detector
 * drives C. Start initializes the listeners and subscribes the handlers. Update ticks all three
 * every frame with the shared isSequencePlaying flag, and MyReset clears that flag while resetting
 * the sensors, swings, listeners and animations.
 */
using UnityEngine;
using Synobex;
using Cutscene;

public class LaserDefence : ResetMe_CheckPoint
{
    public Plate_Listener_VisibilityTimed visibilityTimed_A_;
    public Plate_Listener_VisibilityTimed visibilityTimed_B_;
    public Plate_Listener_VisibilityTimed visibilityTimed_C_;

    public Laser sensor_Left;
    public Laser sensor_Right;

    public RopeSwing sensorSwing_Left;
    public RopeSwing sensorSwing_Right;

    public TriggerEcho detector_Left;
    public TriggerEcho detector_Right;

    public Anim_LaserSensor animSensor_Left;
    public Anim_LaserSensor animsensor_Right;

    public Trigger triggerCenterLaser;

    bool isSequencePlaying;

    float stopSequenceAt = 0f;

    public override void MyReset()
    {
        base.MyReset();

        isSequencePlaying = false;

        sensor_Left.MyReset();
        sensor_Right.MyReset();

        sensorSwing_Left.MyReset();
        sensorSwing_Right.MyReset();

        visibilityTimed_A_.MyReset(0);
        visibilityTimed_B_.MyReset(0);
        visibilityTimed_C_.MyReset(0);

        animSensor_Left.MyReset();
        animsensor_Right.MyReset();
    }

    void Start()
    {
        visibilityTimed_A_.OnInit(0);
        visibilityTimed_B_.OnInit(0);
        visibilityTimed_C_.OnInit(0);

        EntityPlayer player_L = GoRegistry.Find(RegisterUniqueTag.PLAYER_LOCAL).GetComponent<EntityPlayer>();

        // Handlers are subscribed once here; MyReset does not touch them, so they stay attached
        // across checkpoint resets.
        detector_Left.TriggerEnter += Detector_Left;
        detector_Right.TriggerEnter += Detector_Right;

        triggerCenterLaser.TriggerEnter += Detector_Center;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name != "CharacterTrigger")
            return;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name != "CharacterTrigger")
            return;
    }

    void PlayerIsHit()
    {
        // Sets a time three seconds past the current time, e.g. a hit at Time.time 10 gives 13.
        stopSequenceAt = Time.time + 3.0f;
    }

    void Detector_Left()
    {
        visibilityTimed_A_.OnEnterPlate(0);
    }

    void Detector_Center()
    {
        visibilityTimed_B_.OnEnterPlate(0);
    }

    void Detector_Right()
    {
        visibilityTimed_C_.OnEnterPlate(0);
    }

    void Update()
    {
        // All three listeners receive the same index 0 and the same flag each frame.
        visibilityTimed_A_.MyUpdate(0, isSequencePlaying);
        visibilityTimed_B_.MyUpdate(0, isSequencePlaying);
        visibilityTimed_C_.MyUpdate(0, isSequencePlaying);
    }
}
