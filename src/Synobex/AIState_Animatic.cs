/*
 * Plays a scripted sequence as a player state. On entry it removes physics and clears its flags.
 * FixedUpdate then fires three overridable events in turn, each once the time since entry passes
 * the running sum of the event durations. Update starts a 1.5-second fade-out as the first
 * duration nears its end. Subclasses supply the three durations and override the PlayEvent hooks.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Animatic : AIState_Player
    {
        public AIState_Animatic(EntityPlayer player, AIStateType_Player stateType) : 
            base(player, stateType)
        {
            // Cleared once in the constructor, so every entry into this state starts
            // non-interruptible.
            stateCanBeInterupted = false;
        }

        /// <summary>
        /// One-shot flags that make the fade and each event fire once per entry; OnEnter resets
        /// them.
        /// </summary>
        bool trigeredFadeOut;
        bool playedEvent_1;
        bool playedEvent_2;
        bool playedEvent_3;

        protected float eventDuration_1;
        protected float eventDuration_2;
        protected float eventDuration_3;



        /// <summary>
        /// Resetting the flags here is what lets the sequence replay on every re-entry.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            RemovePhysics();
            playedEvent_1 = false;
            playedEvent_2 = false;
            playedEvent_3 = false;
            trigeredFadeOut = false;
        }

        internal override void Update()
        {
            float currentTime = Time.time - TimeEnteredState;
            float durationToEnd = eventDuration_1;

            // The fade is timed against the first duration only. With eventDuration_1 = 5, it
            // starts after 3.5 s and its 1.5 s finish as event 1 fires.
            if (!trigeredFadeOut && currentTime > durationToEnd - 1.5f)
            {
                FaderInOut.Instance.FadeOut(1.5f);
                trigeredFadeOut = true;
            }

        }



        internal override void FixedUpdate()
        {
            // Each event is checked only after the previous one fired, and every branch returns,
            // so at most one event fires per step. With durations 2, 3 and 4, events fire after 2,
            // 5 and 9 s.
            if (!playedEvent_1)
            {
                if (Time.time - TimeEnteredState > eventDuration_1)
                {
                    PlayEvent_1();
                    playedEvent_1 = true;
                }
                return;
            }

            if (!playedEvent_2)
            {
                if (Time.time - TimeEnteredState > eventDuration_1 + eventDuration_2)
                {
                    PlayEvent_2();
                    playedEvent_2 = true;
                }
                return;
            }
            if (!playedEvent_3)
            {
                if (Time.time - TimeEnteredState > eventDuration_1 + eventDuration_2 + eventDuration_3)
                {
                    PlayEvent_3();
                    playedEvent_3 = true;
                }
                return;
            }
        }


        virtual protected void PlayEvent_1(){ }
        virtual protected void PlayEvent_2(){ }
        virtual protected void PlayEvent_3(){ }
    }
}
