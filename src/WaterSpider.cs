/*
 * Controls a spider that stabs at the player from its resting spot. Each MyUpdate checks whether
 * the player is inside a box set by four marker transforms and, if so, tries AttackPlayer before
 * the FSM ticks. An attack starts only from Idle, with the player out of the water, the chest
 * below the pin and 1.5 s since the last attack. PlayerOnTip turns an attack into AttackSuccess.
 * The rest pose recorded in OnInit is used by MyReset and by the states' return movement.
 */
using UnityEngine;

using Synobex;

public class WaterSpider : Trigger
{
    public Animator animator;
    public Transform spiderRoot;
    public Transform robotTarget;
    public Collider2D pinCollider;
    public Transform groundTarget_Left;
    public Transform groundTarget_Right;
    public Transform playerGate;
    public Renderer spiderTongue;

    public Transform minZone;
    public Transform maxZone;
    public Transform minZoneY;
    public Transform maxZoneY;

    internal EntityPlayer player;
    internal FsmEntity<AIStateType_WaterSpider> fsm;
    internal Vector3 resetPosition{get;private set;}
    internal float resetAngle{get;private set;}

    internal int animIdle{get;private set;}
    internal int animAttack{get;private set;}
    internal int animSwallow{get;private set;}
    internal int animAttackToIdle{get;private set;}

    public override void OnInit()
    {
        // The rest pose is recorded once at init; later moves of spiderRoot do not change it.
        resetPosition = spiderRoot.position;
        resetAngle = spiderRoot.eulerAngles.z;

        // Hashed state names, so states can pass ints to the Animator.
        animIdle = Animator.StringToHash("Idle");
        animAttack = Animator.StringToHash("Attack");
        animSwallow = Animator.StringToHash("Swallow");
        animAttackToIdle = Animator.StringToHash("AttackToIdle");

        var goPlayer = GoRegistry.Find(RegisterUniqueTag.MainCharacter);
        player = goPlayer.GetComponent<EntityPlayer>();

        // The idle sound is created on the first init, kept from despawning and audible up to 30
        // units; later inits replay it.
        if(audio_SpiderIdle == null)
        {
            audio_SpiderIdle = AudioBridge.PlayFx(AudioCreatures.Swamp_Spider_Idle, spiderRoot.position);
            audio_SpiderIdle.PreventDespawn(true);
            audio_SpiderIdle.audioSource.maxDistance = 30;
        }
        else
        {
            audio_SpiderIdle.Play();
        }

        // States are built before base.OnInit so the FSM exists before anything the base may run.
        InitStates();
        base.OnInit();
    }

    AudioSpawn audio_SpiderIdle;

    internal void PlayerOnTip()
    {
        // From AttackFailed, a tip contact only counts within 0.05 s of entering that state, a
        // short grace window after a miss.
        if(fsm.GetCurrentState().ID == AIStateType_WaterSpider.AttackFailed)
        {
            if(Time.time - fsm.GetCurrentState().TimeEnteredState < 0.05f)
            {
                AudioBridge.PlayFx(AudioCreatures.Swamp_Spider_Stab, pinCollider.transform.position);
                fsm.ChangeState(AIStateType_WaterSpider.AttackSuccess);
            }
        }
        else if(fsm.GetCurrentState().ID == AIStateType_WaterSpider.Attack)
        {
            AudioBridge.PlayFx(AudioCreatures.Swamp_Spider_Stab, pinCollider.transform.position);
            fsm.ChangeState(AIStateType_WaterSpider.AttackSuccess);
        }
    }

    void InitStates()
    {
        fsm = new FsmEntity<AIStateType_WaterSpider>();
        fsm.AddState(new AIState_WaterSpider_Idle(this));
        fsm.AddState(new AIState_WaterSpider_Attack(this));
        fsm.AddState(new AIState_WaterSpider_AttackSuccess(this));
        fsm.AddState(new AIState_WaterSpider_AttackFail(this));
        fsm.AddState(new AIState_WaterSpider_GoBackToIdle(this));

        // Idle is both the FSM's empty state and its initial state.
        fsm.emptyState = AIStateType_WaterSpider.Idle;
        fsm.SetInitialState(AIStateType_WaterSpider.Idle);
    }

    public override void MyReset()
    {
        base.MyReset();

        spiderRoot.position = resetPosition;
        spiderRoot.eulerAngles = new Vector3(0, 0, resetAngle);
        // The pose is restored before forcing Idle, so the new state starts from rest.
        fsm.ChangeState(AIStateType_WaterSpider.Idle);
    }

    float lastAttack;

    void AttackPlayer()
    {
        // No attacks while the player's head or feet are in the water.
        if(player.waterScan.isHeadInWater)
        {
            return;
        }

        if(player.waterScan.isFeetInWater)
        {
            return;
        }

        AIStateType_WaterSpider currentState = fsm.GetCurrentState().ID;
        if(currentState == AIStateType_WaterSpider.Idle)
        {
            Vector3 playerChest = player.chest.position;
            Vector3 startPos = pinCollider.transform.position;
            // The attack only starts when the player's chest is at or below the pin's height.
            if(playerChest.y > startPos.y)
            {
                return;
            }

            // Cooldown between attack starts; lastAttack starts at 0, so no attack starts in the
            // first 1.5 s of play.
            if((Time.time - lastAttack) < 1.5f)
            {
                return;
            }

            fsm.ChangeState(AIStateType_WaterSpider.Attack);
            lastAttack = Time.time;
        }
    }

    protected override void MyUpdate()
    {
        base.MyUpdate();

        // The attack trigger is checked before fsm.Update.
        if(IsPlayerInZone())
        {
            AttackPlayer();
        }

        fsm.Update();
    }

    bool IsPlayerInZone()
    {
        Vector3 posPlayer = player.motionWheel.position;

        // The box uses only x from minZone and maxZone and only y from minZoneY and maxZoneY;
        // points on an edge count as inside.
        float axisX = posPlayer.x;
        if(axisX < minZone.position.x)
        {
            return false;
        }

        if(axisX > maxZone.position.x)
        {
            return false;
        }

        float axisY = posPlayer.y;
        if(axisY < minZoneY.position.y)
        {
            return false;
        }

        if(axisY > maxZoneY.position.y)
        {
            return false;
        }

        return true;
    }
}
