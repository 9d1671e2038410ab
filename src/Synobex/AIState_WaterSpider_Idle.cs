/*
 * Idle state of the water spider's AI: entering sets only the idle flag among four animator bools
 * and disables the tongue, leaving clears the idle flag, and the per-frame update does nothing.
 */
using Synobex;
using UnityEngine;

namespace Synobex {
    internal class AIState_WaterSpider_Idle : AIState_WaterSpider {
        internal AIState_WaterSpider_Idle(global::WaterSpider entity) : base(entity, AIStateType_WaterSpider.Idle) {
        }

        protected override void OnEnter() {
            base.OnEnter();
            animator.SetBool(_entity.animIdle, true);
            animator.SetBool(_entity.animAttack, false);
            animator.SetBool(_entity.animSwallow, false);
            animator.SetBool(_entity.animAttackToIdle, false);
            _entity.spiderTongue.enabled = false;
        }

        protected override void OnExit() {
            animator.SetBool(_entity.animIdle, false);
        }

        internal override void Update() {
        }
    }
}
