/*
 * Runs the end-of-game sequence for the player. It first pulls the robot along a tracked animation
 * toward the reactor core, passed in as a GameObject, and slows time near it. After a short black
 * pause it plays a video animatic. Timers counted from the animatic's start then fade out, switch
 * music, roll the credits and return to the main menu. Update walks these phases in order using
 * one-shot flags, and CheckForEvents handles the timed events once the video is playing.
 */
using UnityEngine;
using UnityEngine.Video;

namespace Synobex
{
    class AIState_Animatic_EndGame : AIState_Player
    {
        VideoPlayer videoPlayer;
        #region team
        float timecode_animaticEnd;
        float timecode_creditMusicStart;
        float timecode_creditRollsAnim_Start;
        float timecode_creditRollsAnim_End;
        float timecode_credit_End;

        /// <summary>
        /// Offsets in seconds from the moment StartAnimatic runs; StartAnimatic turns them into
        /// absolute times. The credit roll lasts 187 - 80.5 = 106.5 s.
        /// </summary>
        void SetRealValues()
        {
            timecode_animaticEnd = 73f;
            timecode_creditMusicStart = 73f;
            timecode_creditRollsAnim_Start = 80.5f;
            timecode_creditRollsAnim_End = 187f;
            timecode_credit_End = 193f;
        }
        /// <summary>
        /// Same order of events on a shorter scale; the constructor applies SetRealValues.
        /// </summary>
        void SetTestValues()
        {
            timecode_animaticEnd = 5;
            timecode_creditMusicStart = 6;
            timecode_creditRollsAnim_Start = 7;
            timecode_creditRollsAnim_End = 10;
            timecode_credit_End = 16;
        }
        #endregion

        public AIState_Animatic_EndGame(EntityPlayer player) : 
            base(player, AIStateType_Player.Animatic_EndGame)
        {
            SetRealValues();
        }

        Transform reactorCenter;

        float startTime;
        float waitUntil;

        bool reachedCoreCenter;
        bool startedSlowMotion;
        bool doWait;
        bool animaticStarted;
        bool creditEnded;
        bool theEndFaded;
        /// <summary>
        /// This and the *At fields below are absolute Time.time values, set in StartAnimatic.
        /// </summary>
        float credits_StopsAt;

        bool animaticEnded;
        float animaticEndsAt;
        bool credit_Started;
        float credit_StartAt;
        bool muzEndCredit_Started;
        float muzEndCredit_StartAt;
        bool animaticFadedOut;

        /// <summary>
        /// PassedObj must be a GameObject; the cast or the transform lookup fails on anything else
        /// or on null.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            AudioBridge.StopAllSoundscape(true);
            AudioLogManager.Instance.StopAudioLogPlayBack();
            Globals.CanOpenGameMenu = false;
            reactorCenter = ((GameObject)PassedObj).transform;
            // Stays non-interruptible until GoBackToMainMenu sets the flag again.
            stateCanBeInterupted = false;

            animaticEnded = false;
            reachedCoreCenter = false;
            startedSlowMotion = false;
            animaticStarted = false;
            muzEndCredit_Started = false;
            credit_Started = false;
            creditEnded = false;
            theEndFaded = false;
            animaticFadedOut = false;
            startTime = Time.time;

            
            SetPhysicForAnimation(true);
            // The tracked animation starts at progress 0 from the current pose and heads for the
            // core centre; Update advances it.
            physic.Track(reactorCenter, true, forceWalkJoint:false,forceGeneratorJoint:false);
            physic.SetTrackedAnimationFromCurrentPosition(reactorCenter.position, 0f);

            AchievementManager.GetInterface().SetStat_Int(Stats.STAT_FINISHGAME, 1);

        }

        /// <summary>
        /// Undoes everything OnEnter and the later phases set. The video player is stopped only
        /// when animatics are not skipped, because it is only looked up in that case.
        /// </summary>
        protected override void OnExit()
        {
            base.OnExit();
            UI_Manager.Instance.creditRollPlayer.Stop();
            Globals.CanOpenGameMenu = true;
            SetPhysicForAnimation(false);
            physic.RemoveTrack();
            UI_Manager.Instance.blackBackground.SetActive(false);
            UI_Manager.Instance.theEnd.SetActive(false);
            AudioControlU5.Instance.snapShot_Game.TransitionTo(2f);
            if (!Globals.SKIP_ANIMATICS)
            {
                videoPlayer.Stop();
            }
        }


        /// <summary>
        /// The fade and video-stop checks run every frame on their own. The later checks form a
        /// chain that returns at each unfinished step. With the real values and the animatic
        /// starting at T, the fade begins at T+69, the video and music switch at T+73, the credits
        /// start at T+80.5, the final fade begins at T+187.5 and the menu follows at T+193.
        /// </summary>
        private void CheckForEvents()
        {
            if (!animaticFadedOut)
            {
                // The 2.2 s fade starts 4 s early, so the screen is already dark for 1.8 s before
                // the video stops.
                if (Time.time > animaticEndsAt - 4f)
                {
                    FaderInOut.Instance.FadeOut(2.2f);
                    animaticFadedOut = true;
                }
            }
            if (!animaticEnded)
            {
                if (Time.time > animaticEndsAt)
                {
                    UI_Manager.Instance.blackBackground.SetActive(true);
                    videoPlayer.Stop();
                    AudioBridge.StopMusic(AudioMusic.cinematiqueVidaPart2, 1f);
                    AudioLogManager.Instance.StopAudioLogPlayBack();
                    animaticEnded = true;
                }

            }

            if (!muzEndCredit_Started)
            {
                if (Time.time > muzEndCredit_StartAt)
                {
                    muzEndCredit_Started = true;
                    AudioBridge.PlayMusic(AudioMusic.V3_end_credits,1f);
                }
                return;
            }

            if (!credit_Started)
            {
                if (Time.time > credit_StartAt)
                {
                    StartCredits();
                    credit_Started = true;
                }
                return;
            }

            if (!creditEnded)
            {
                // A 3 s fade that begins 5.5 s before the credits stop.
                if (Time.time > credits_StopsAt - 5.5f)
                {
                    creditEnded = true;
                    FaderInOut.Instance.FadeOut(3f);
                }

                return;
            }

            if (!theEndFaded)
            {
                // From credits_StopsAt onward this leaves for the menu.
                if (Time.time > credits_StopsAt)
                {
                    GoBackToMainMenu();
                }
            }
            return;
        }

        /// <summary>
        /// Fades back in over the black background and plays the roll for the span between its two
        /// timecodes.
        /// </summary>
        private void StartCredits()
        {
            FaderInOut.Instance.FadeIn(.5f);
            UI_Manager.Instance.blackBackground.SetActive(false);

            float duration=timecode_creditRollsAnim_End-timecode_creditRollsAnim_Start;
            UI_Manager.Instance.creditRollPlayer.Play(duration);
            AchievementManager.GetInterface().UnlockAchievement(Achievement.ACH_THEEND);
        }

        /// <summary>
        /// Every event time is derived from the current time here, so the schedule starts at the
        /// animatic, not at state entry.
        /// </summary>
        private void StartAnimatic()
        {
            AudioBridge.PlayMusic(AudioMusic.cinematiqueVidaPart2, 1f);

            AudioLogManager.Instance.PlayAudioLog(AudioLogs.video_log_8_Final_Audio_Log, false);

            player.Disable();
            animaticStarted = true;
            videoPlayer.Play();
            UI_Manager.Instance.blackBackground.SetActive(false);
            FaderInOut.Instance.FadeIn(1.5f);

            animaticEndsAt = Time.time + timecode_animaticEnd;
            muzEndCredit_StartAt = Time.time + timecode_creditMusicStart;
            credit_StartAt = Time.time + timecode_creditRollsAnim_Start;
            credits_StopsAt = Time.time + timecode_credit_End;


        }

        /// <summary>
        /// Quarter-speed time; Update restores full speed when the chest reaches the core.
        /// </summary>
        private void StartSlowMotion()
        {
            startedSlowMotion = true;
            Time.timeScale = .25f;
            AudioControlU5.Instance.snapShot_EndAnimatic.TransitionTo(.1f);
            AudioBridge.PlayMusic(AudioMusic.EndCinematic_CorePop, .5f);
        }

        internal override void Update()
        {
            base.Update();

            if (!reachedCoreCenter)
            {
                float duration = 5f;
                // Progress reaches 1 five seconds after entry. Time.time is scaled time, so under
                // the 0.25 time scale the rest of the approach takes four times as long in real
                // time.
                float progress = (Time.time - startTime) / duration;
                physic.UpdateTrackedAnimationPosition(progress);
                physic.UpdateTrackedAnimationRotation(progress);

                float distance = Vector3.Distance(reactorCenter.position, physic.GetChestPosition());

                // Slow motion begins once, within 2 units of the core.
                if (!startedSlowMotion && distance < 2f)
                {
                    StartSlowMotion();
                }

                // Within 0.2 units the core counts as reached. The screen goes black, the video
                // player is looked up at most once and only when not skipping, a 1.5 s pause is
                // armed and normal time is restored.
                if (distance < .2f)
                {
                    AudioBridge.StopMusic(AudioMusic.EndCinematic_CorePop, .1f);

                    UI_Manager.Instance.blackBackground.SetActive(true);
                    reachedCoreCenter = true;
                    if (!Globals.SKIP_ANIMATICS && !videoPlayer)
                        videoPlayer = GoRegistry.Find(RegisterUniqueTag.VideoPlayerManager).GetComponent<VideoPlayer>();

                    waitUntil = Time.time + 1.5f;
                    doWait = true;

                    Time.timeScale = 1f;
                }               
                return;
            }
            
            // Holds on the black screen until the pause ends, then falls through in the same
            // frame.
            if (doWait)
            {
                if (Time.time < waitUntil)
                    return;

                doWait = false;
            }


            if (Globals.SKIP_ANIMATICS)
            {
                Logger.Info("Skipping Animatic");
                GoBackToMainMenu();
                return;
            }


            // StartAnimatic runs once and returns, so CheckForEvents first runs on the next frame.
            if (!animaticStarted)
            {
                StartAnimatic();
                return;
            }

            CheckForEvents();

        }

        /// <summary>
        /// Sets the interrupt flag before ChangeState, since this state was entered with it
        /// cleared. Without a MenuManager the player goes to Menu_Sleep instead of Idle.
        /// </summary>
        void GoBackToMainMenu()
        {
            AudioBridge.StopMusic(AudioMusic.V3_end_credits, 1f);
            stateCanBeInterupted = true;
            if (MenuManager.Instance != null)
            {
                fsm.ChangeState(AIStateType_Player.Idle);
                MenuManager.Instance.GoToMainMenuFromGame();

            }
            else
                fsm.ChangeState(AIStateType_Player.Menu_Sleep);
           
        }
    }
}
