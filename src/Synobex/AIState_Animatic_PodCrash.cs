/*
 * Plays the pod-crash cutscene as a player state. On entry it removes physics, starts the crash
 * animation, shakes the cinematic camera and schedules four one-shot sounds at fixed offsets from
 * entry. Update fires each sound when its time passes and requests Idle once 7.2 s have gone by.
 * OnExit restores colliders and gravity, clears the animation and reopens the game menu.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Animatic_PodCrash : AIState_Player
    {
        public AIState_Animatic_PodCrash(EntityPlayer player) : 
            base(player, AIStateType_Player.Animatic_PodCrash)
        {
        }
        SmoothCamera2DXtremeLiteRad camRad;
        bool sound1Played;
        bool sound2Played;
        float playSound1At;
        float playSound2At;

        bool soundPlayed_Curious;
        bool soundPlayed_LandMetal;
        float playSoundAt_Curious;
        float playSoundAt_LandMetal;


        protected override void OnEnter()
        {
            base.OnEnter();
            Globals.CanOpenGameMenu = false;
            RemovePhysics();
            player.animationManager.SetBool(AnimationType.Animatic_PodCrash, true);
            sound1Played = false;
            sound2Played = false;
            soundPlayed_Curious = false;
            soundPlayed_LandMetal = false;

            // In time order: explosion at 2 s, metal landing at 3.8 s, curious voice at 4.9 s and
            // the not-afraid voice at 6.5 s after entry.
            playSound1At = Time.time + 2f;
            playSound2At = Time.time + 6.5f;
            playSoundAt_LandMetal = Time.time + 3.8f;
            playSoundAt_Curious = Time.time + 4.9f;
            camRad = GoRegistry.Find(RegisterUniqueTag.CinematicCamera).GetComponent<SmoothCamera2DXtremeLiteRad>();
            camRad.cameraShake.Medium();
            AudioBridge.PlayFx(AudioPuzzle.Crash_Shake_Robots);

        }

        /// <summary>
        /// The player's own settings are restored before the base exit runs.
        /// </summary>
        protected override void OnExit()
        {
            Globals.CanOpenGameMenu = true;
            player.animationManager.SetBool(AnimationType.Animatic_PodCrash, false);
            physic.ResetColliders();
            physic.DisableGravity(false);
            base.OnExit();
        }

        internal override void Update()
        {
            base.Update();

            // The four checks are independent and do not return, so several sounds can fire in the
            // same frame.
            if (!soundPlayed_Curious)
            {
                if (Time.time > playSoundAt_Curious)
                {
                    AudioBridge.PlayFx( AudioRobot.Voc_V3_Curious);
                    soundPlayed_Curious = true;
                }
            }
            if (!soundPlayed_LandMetal)
            {
                if (Time.time > playSoundAt_LandMetal)
                {
                    AudioBridge.PlayFx(AudioRobot.V3_Run_Metal, player.motionWheel.transform.position);
                    soundPlayed_LandMetal = true;
                }
            }

            if (!sound1Played)
            {
                if (Time.time > playSound1At)
                {
                    AudioBridge.PlayFx(AudioEnvironment.pillarsCrush_Explosion, player.motionWheel.transform.position);
                    sound1Played = true;

                    // The shake started on entry lasts until the explosion, about 2 s.
                    camRad.cameraShake.Stop();

                }
            }
            if (!sound2Played)
            {
                if (Time.time > playSound2At)
                {
                    AudioBridge.PlayFx(AudioRobot.Voc_V3_NotAfraid, player.motionWheel.transform.position);
                    sound2Played = true;
                }
            }


            // Checked every frame from 7.2 s after entry; the change goes through the player
            // rather than fsm.
            if (Time.time > TimeEnteredState + 7.2f)
            {
                player.ChangeState((int)AIStateType_Player.Idle);
            }
        }
    }
}
