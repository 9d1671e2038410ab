/*
 * Moves the eel's root between pointA and pointB with eased interpolation, turning around near
 * each end, and serves speed-up and attack requests from Eel. Each frame, Update first advances
 * any turn, then, unless attacking, clears finished turn animations, computes leg progress, starts
 * the turn 0.3 s before the end, and places the root. GoToA, GoToB and PostNewTarget share
 * isGoingToB, source, target and timeStarted, which define the current leg. Leg duration is fixed
 * at construction, so speeding up changes the endpoint and animation rate but not the leg's
 * timing.
 */
using UnityEngine;

namespace Synobex
{
    internal class AIState_Eel_Swim : AIState_Eel
    {
        AudioSpawn audio_eel_swim;
        bool isSpeedUp;
        bool isAttacking;

        AudioSpawn audioSpawn_Electricity;

        bool turnOffAnims;
        int turnOffCounter;
        float timeToTurnOffAnims;

        bool rotateRoot;
        float timeStopRotation;
        float targetAngle;

        #region Translation
        float timeStarted;

        Vector3 source;
        Vector3 target;

        float duration;

        bool isGoingToB;
        #endregion

        #region Detector
        readonly Vector3 detectorLeft = new Vector3(-3.5f, 0, 0);
        readonly Vector3 detectorRight = new Vector3(3.5f, 0, 0);
        #endregion

        #region Rotation
        Vector3 rotateLeftSpeed = new Vector3(0, 300f, 0);
        Vector3 rotateRightSpeed = new Vector3(0, -300f, 0);

        bool rotateLeft;

        #endregion

        internal AIState_Eel_Swim(Eel entity) : base(entity, AIStateType_Eel.Swim)
        {
            float distance = Vector3.Distance(_entity.pointA.position, _entity.pointB.position);
            // Computed once; for example, points 10 units apart at speed 2 give 5 s per leg. Later
            // changes to the points or the speed do not affect it.
            duration = distance / _entity.speed;
        }

        protected override void OnEnter()
        {
            base.OnEnter();

            animator.SetBool(_entity.animSwim, true);
            animator.SetBool(_entity.animAttack, false);
            animator.SetBool(_entity.animTurnLeft, false);
            animator.SetBool(_entity.animTurnRight, false);

            turnOffAnims = false;

            rotateRoot = false;
            isAttacking = false;

            isSpeedUp = false;

            StopSwimSound();

            _entity.shockAnimation.Stop();

            animator.speed = 1;

            // Resetting to pointA before GoToB makes the first leg start from A.
            ResetPosition();
            GoToB();
        }

        void StopSwimSound()
        {
            if (audio_eel_swim != null)
            {
                audio_eel_swim.PreventDespawn(false);
                audio_eel_swim.RequestFadeOut(0.3f);
                audio_eel_swim = null;
            }
        }

        /// <summary>
        /// Works at most once per leg, because isSpeedUp is only cleared near the end of a leg or
        /// on enter. The looping sound object is reused if it still exists.
        /// </summary>
        internal void SpeedUp()
        {
            if (isSpeedUp)
                return;

            if (audio_eel_swim == null)
            {
                audio_eel_swim = AudioBridge.PlayFx(AudioCreatures.Sweep_Elec_Eel_Swim_10_Loop, _entity.transform, -1f);
                audio_eel_swim.PreventDespawn(true);
            }
            else
            {
                audio_eel_swim.Play();
            }

            isSpeedUp = true;
            animator.speed = 3;

            // With an alternate B target, only a leg toward B is retargeted, and not when the
            // condition is on and the player is left of the condition transform.
            if (_entity.useAltTarget_B)
            {
                if (isGoingToB)
                {
                    if (_entity.useAltTarget_B_Condition)
                    {
                        var playerX = _entity.player.physic.GetPlayerPosition().x;
                        if (playerX < _entity.altTarget_B_Condition.position.x)
                            return;
                    }

                    target = _entity.altTarget_B.position;
                }
            }
            else if (_entity.usePlayerAsTarget)
            {
                if (isGoingToB)
                {
                    target = _entity.pointB.position;
                }
                else
                {
                    target = _entity.pointA.position;
                }
                // The endpoint keeps its y but takes the player's chest x, with no random jitter.
                // Since progress still counts against the original duration, the eel reaches the
                // new point at the same time.
                target.x = _entity.player.physic.GetChestPosition().x;
            }

        }

        /// <summary>
        /// Swaps the swim sound for the electricity loop and puts the player into ElectricShock
        /// with the eel's collider. isAttacking then stops translation until OnEnter runs again.
        /// </summary>
        internal void DoAttack()
        {
            StopSwimSound();
            audioSpawn_Electricity = AudioBridge.PlayFx(AudioRobot.electric_eel_swim_fast_loop, _entity.transform.position, -1);
            audioSpawn_Electricity.PreventDespawn(true);

            isAttacking = true;
            animator.SetBool(_entity.animSwim, false);
            animator.SetBool(_entity.animTurnLeft, false);
            animator.SetBool(_entity.animTurnRight, false);
            animator.SetBool(_entity.animAttack, true);

            _entity.player.ChangeState(PlayerState.ElectricShock, _entity.myCollider);

            animator.speed = 1;

            _entity.shockAnimation.Play();
        }

        void ResetPosition()
        {
            _entity.rootRotation.eulerAngles = Vector3.zero;
            _entity.rootTranslation.position = _entity.pointA.position;
        }

        protected override void OnExit()
        {
            animator.SetBool(_entity.animSwim, false);
            animator.SetBool(_entity.animTurnLeft, false);
            animator.SetBool(_entity.animTurnRight, false);
            animator.SetBool(_entity.animAttack, false);
            animator.speed = 1;

            StopSwimSound();

            // The electricity sound is released only here, after being held by
            // PreventDespawn(true) in DoAttack.
            if (audioSpawn_Electricity != null)
            {
                audioSpawn_Electricity.PreventDespawn(false);
                audioSpawn_Electricity.RequestStop();
            }
        }

        internal override void Update()
        {
            RotateRoot();

            // An attack freezes translation but lets a turn already in progress finish.
            if (isAttacking)
                return;

            TurnOffAnims();

            float timePassed = Time.time - timeStarted;
            float timeFraction = timePassed / duration;
            // At the end of a leg, Reverse starts the next one from wherever the root now is.
            if (timeFraction >= 1)
            {
                Reverse();
                return;
            }

            if (!rotateRoot)
            {
                // The turn starts 0.3 s before the leg ends and rotates at 300 degrees per second
                // for 0.6 s, about 180 degrees, before being snapped. A leg toward B ends facing
                // -180 degrees, and a leg toward A ends facing 0.
                if (duration - timePassed < 0.3f)
                {
                    isSpeedUp = false;
                    StopSwimSound();

                    animator.speed = 1;

                    if (isGoingToB)
                    {
                        targetAngle = -180f;
                        rotateLeft = false;
                    }
                    else
                    {
                        rotateLeft = true;
                        targetAngle = 0;
                    }
                    rotateRoot = true;
                    // The turn animation flag is held for 0.3 s, then TurnOffAnims switches back
                    // to Swim.
                    timeStopRotation = Time.time + 0.6f;

                    if (isGoingToB)
                    {
                        animator.SetBool(_entity.animSwim, false);
                        animator.SetBool(_entity.animTurnLeft, true);
                    }
                    else
                    {
                        animator.SetBool(_entity.animSwim, false);
                        animator.SetBool(_entity.animTurnRight, true);
                    }

                    turnOffAnims = true;
                    timeToTurnOffAnims = Time.time + 0.3f;
                    turnOffCounter = 0;
                }
            }

            // The ease-in-out curve makes the eel accelerate away from source and slow into
            // target.
            Vector3 newPosition = Mathfx.Lerp(source, target, timeFraction, EaseType.EaseInOut);
            _entity.rootTranslation.position = newPosition;
        }

        void TurnOffAnims()
        {
            if (turnOffAnims)
            {
                if (Time.time > timeToTurnOffAnims)
                {
                    turnOffAnims = false;
                    animator.SetBool(_entity.animTurnLeft, false);
                    animator.SetBool(_entity.animTurnRight, false);
                    animator.SetBool(_entity.animSwim, true);
                }
                turnOffCounter++;
            }
        }

        void RotateRoot()
        {
            if (rotateRoot)
            {
                if (Time.time > timeStopRotation)
                {
                    // Snapping to the exact angle removes drift from frame-rate dependent rotation
                    // steps.
                    _entity.rootRotation.eulerAngles = new Vector3(0, targetAngle, 0);
                    rotateRoot = false;
                }
                else
                {
                    if (rotateLeft)
                    {
                        _entity.rootRotation.Rotate(rotateLeftSpeed * Time.deltaTime);
                    }
                    else
                    {
                        _entity.rootRotation.Rotate(rotateRightSpeed * Time.deltaTime);
                    }
                }
            }
        }

        void Reverse()
        {
            if (isGoingToB)
            {
                GoToA();
            }
            else
            {
                GoToB();
            }
        }

        void GoToA()
        {
            isGoingToB = false;
            target = _entity.pointA.position;
            // The detector is moved to local x -3.5 or 3.5, the side the eel is heading toward.
            _entity.detector.transform.localPosition = detectorLeft;
            PostNewTarget();
        }

        void GoToB()
        {
            isGoingToB = true;
            target = _entity.pointB.position;
            _entity.detector.transform.localPosition = detectorRight;
            PostNewTarget();
        }

        void PostNewTarget()
        {
            // Starting from the current position avoids a jump when a leg begins away from an
            // endpoint.
            source = _entity.rootTranslation.position;

            // Each leg's endpoint gets up to ±0.5 jitter on x and y, so successive passes differ
            // slightly.
            target.x += Random.Range(-0.5f, 0.5f);
            target.y += Random.Range(-0.5f, 0.5f);

            timeStarted = Time.time;
        }

    }
}
