/*
 * Plays the end-of-game sequence with an animatic from a streamed level instead of a video. The
 * robot is pulled toward the reactor core with the same tracked approach and slow motion. The
 * animatic level is then streamed if it exists and played through AnimaticManager for its reported
 * length. Next comes a three-second end screen on black, and finally the main menu. Update
 * advances the phases with one-shot flags and returns after most of them, so the phases progress
 * over successive frames.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Animatic_EndGame_FBX : AIState_Player
    {
        bool animaticLoaded;
        /// <summary>
        /// The stream operation for the animatic level; null when no stream was started.
        /// </summary>
        AsyncOperation asyncOperation;

        public AIState_Animatic_EndGame_FBX(EntityPlayer player) : 
            base(player, AIStateType_Player.Animatic_EndGame_FBX)
        {
        }

        Transform reactorCenter;

        float startTime;
        float waitUntil;

        bool reachedCoreCenter;
        bool startedSlowMotion;
        bool doWait;
        bool animaticStarted;
        bool animaticEnded;
        bool theEndFaded;
        bool theEndFinished;

        AnimaticManager animaticManager;
        /// <summary>
        /// Absolute Time.time values, set as each phase begins.
        /// </summary>
        float animaticStopsAt;
        float theEndStartsAt;
        float theEndStopsAt;

        /// <summary>
        /// PassedObj must be a GameObject; the cast or the transform lookup fails on anything else
        /// or on null.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            Globals.CanOpenGameMenu = false;
            reactorCenter = ((GameObject)PassedObj).transform;
            stateCanBeInterupted = false;

            reachedCoreCenter = false;
            startedSlowMotion = false;
            animaticStarted = false;
            animaticEnded = false;
            theEndFinished = false;
            theEndFaded = false;

            startTime = Time.time;

            
            SetPhysicForAnimation(true);
            physic.Track(reactorCenter, true, forceWalkJoint: false, forceGeneratorJoint: false);
            physic.SetTrackedAnimationFromCurrentPosition(reactorCenter.position, 0f);

            AudioLogManager.Instance.StopAudioLogPlayBack();

        }

        /// <summary>
        /// The animatic manager is stopped only when not skipping, because it is only looked up in
        /// that case.
        /// </summary>
        protected override void OnExit()
        {
            base.OnExit();
            Globals.CanOpenGameMenu = true;
            SetPhysicForAnimation(false);
            physic.RemoveTrack();
            UI_Manager.Instance.blackBackground.SetActive(false);
            UI_Manager.Instance.theEnd.SetActive(false);

            if (!Globals.SKIP_ANIMATICS)
            {
                animaticManager.Stop();
            }
        }

        internal override void Update()
        {
            base.Update();

            if (!reachedCoreCenter)
            {
                float duration = 5f;
                // Progress reaches 1 five seconds after entry; the slow motion below stretches
                // that in real time.
                float progress = (Time.time - startTime) / duration;
                physic.UpdateTrackedAnimationPosition(progress);
                physic.UpdateTrackedAnimationRotation(progress);

                float distance = Vector3.Distance(reactorCenter.position, physic.GetChestPosition());

                // Quarter-speed time within 2 units; it is restored when the core is reached.
                if (!startedSlowMotion && distance < 2f)
                {
                    startedSlowMotion = true;
                    Time.timeScale = .25f;

                }

                if (distance < .2f)
                {
                    UI_Manager.Instance.blackBackground.SetActive(true);
                    reachedCoreCenter = true;
                    // When skipping, animaticLoaded is left false, but the skip check below leaves
                    // the state before that flag is read.
                    if (Globals.SKIP_ANIMATICS)
                    {
                        animaticLoaded = false;
                    }
                    else {
                        // Streaming starts only when the level exists.
                        if (LevelManager.LevelExist(LevelName.CE3_Animatic))
                        {
                            asyncOperation = LevelManager.StreamLevel(LevelName.CE3_Animatic);
                        }
                        // Null covers both a missing level and no stream returned; either way the
                        // animatic counts as loaded and its manager is looked up at once.
                        if (asyncOperation == null)
                        {
                            animaticLoaded = true;
                            animaticManager = GoRegistry.Find(RegisterUniqueTag.AnimaticManager).GetComponent<AnimaticManager>();
                        }
                        else
                        {
                            animaticLoaded = false;
                        }

                    }

                    // A 1.5 s pause on black, with normal time restored.
                    waitUntil = Time.time + 1.5f;
                    doWait = true;

                    Time.timeScale = 1f;
                }
                return;
            }


            if (doWait)
            {
                if (Time.time < waitUntil)
                    return;

                doWait = false;
            }


            if (Globals.SKIP_ANIMATICS)
            {
                Logger.Info("HOHOHOH");
                GoBackToMainMenu();
                return;
            }


            // A streamed animatic's manager is looked up once streaming reports isDone.
            if (!animaticLoaded)
            {
                // Polled once per frame until the stream finishes. asyncOperation is non-null
                // here, because animaticLoaded stays false past the skip check only when a stream
                // was returned.
                if (asyncOperation.isDone)
                {
                    animaticLoaded = true;
                    GameObject gameObject = GoRegistry.Find(RegisterUniqueTag.AnimaticManager);
                    animaticManager = gameObject.GetComponent<AnimaticManager>();
                    Logger.Info("FOUND " + gameObject.name);
                }

                return;
            }

            // Plays once, fades in and schedules the end from the manager's reported length.
            if (!animaticStarted)
            {
                animaticStarted = true;
                animaticManager.Play();
                UI_Manager.Instance.blackBackground.SetActive(false);
                FaderInOut.Instance.FadeIn(1.5f);
                animaticStopsAt = Time.time +  animaticManager.GetAnimaticLength();
                return;
            }

            if (!animaticEnded)
            {
                // The 1.5 s fade-out and the delay before the end screen match, so the screen is
                // shown once fully faded.
                if (Time.time> animaticStopsAt)
                {
                    animaticEnded = true;
                    FaderInOut.Instance.FadeOut(1.5f);
                    theEndStartsAt = Time.time + 1.5f;
                }

                return;
            }

            if (!theEndFaded)
            {
                // Shows the end screen on black for 3 s.
                if (Time.time > theEndStartsAt)
                {

                    theEndFaded = true;
                    UI_Manager.Instance.blackBackground.SetActive(true);
                    UI_Manager.Instance.theEnd.SetActive(true);
                    theEndStopsAt = Time.time + 3;

                }
                return;
            }


            // Once the 3 s pass, the next frame returns to the menu.
            if (!theEndFinished)
            {
                if (Time.time > theEndStopsAt)
                {
                    theEndFinished = true;
                }
                return;
            }
            GoBackToMainMenu();
        }

        /// <summary>
        /// Sets the interrupt flag before ChangeState, since this state was entered with it
        /// cleared. Without a MenuManager the player goes to Menu_Sleep instead of Idle.
        /// </summary>
        void GoBackToMainMenu()
        {
        
            stateCanBeInterupted = true;
            if (MenuManager.Instance != null) {

                fsm.ChangeState(AIStateType_Player.Idle);
                MenuManager.Instance.GoToMainMenuFromGame();

            }
            else
                fsm.ChangeState(AIStateType_Player.Menu_Sleep);


        }

    }
}
