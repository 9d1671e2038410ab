/*
 * Base for the water spider's FSM states. It caches the spider and its Animator and offers a timed
 * return of a chosen transform to the spider's rest pose. A state calls SetObjectToMove to
 * snapshot the starting pose, sets timeStarted, and then calls MoveBackToRest each frame until it
 * returns true.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_WaterSpider : AIState<AIStateType_WaterSpider>
    {
        protected readonly WaterSpider _entity;
        protected readonly Animator animator;

        protected float timeStarted;

        protected Transform moveMe;
        protected Vector3 startPosition;
        protected float startAngle;
        
        protected AIState_WaterSpider(WaterSpider entity, AIStateType_WaterSpider stateType) : base(stateType)
        {
            _entity = entity;
            animator = _entity.animator;
        }
        
        protected override void OnEnter ()
        {
          
        }

        protected override void OnExit ()
        {
            
        }

        /// <summary>
        /// Saves the current z angle and position as the start of the return lerp.
        /// </summary>
        protected void SetObjectToMove(Transform moveMe)
        {
            this.moveMe = moveMe;
            startAngle = moveMe.eulerAngles.z;
            startPosition = moveMe.transform.position;
        }

        protected void ResetMoveMe()
        {
            moveMe.position = _entity.resetPosition;
            moveMe.eulerAngles = new Vector3(0, 0, _entity.resetAngle);
        }

        protected bool MoveBackToRest()
        {
            // The return takes 0.35 s: 0.175 s after timeStarted, arg is 0.5 and the pose is
            // halfway.
            float arg = (Time.time- timeStarted)/0.35f;
            if(arg >= 1f)
            {
                // At or past the end the pose is set exactly to the rest values, so it does not
                // overshoot.
                ResetMoveMe();
                return true;
            }

            // LerpAngle takes the shortest way around the 360 degree wrap.
            float angle = Mathf.LerpAngle(startAngle, _entity.resetAngle, arg);
            moveMe.eulerAngles = new Vector3(0,0,angle);

            moveMe.position = Vector3.Lerp(startPosition, _entity.resetPosition, arg);
            
            return false;
        }
        
    }
}
