using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// One state of an FsmEntity, keyed by an enum id. The machine records where it came from,
    /// where it goes on exit, when it was entered and the object passed with the change.
    /// </summary>
    public abstract class AIState<T>
    {
        internal T ID { get; private set; }
        internal T PreviousState { get; set; }
        internal T NewState { get; set; }
        internal float TimeEnteredState { get; set; }
        internal object PassedObj { get; set; }

        /// <summary>
        /// False while the state must not be left on outside request (a death, an animatic).
        /// </summary>
        internal bool stateCanBeInterupted = true;

        /// <summary>
        /// When true, leaving the state less than a frame after entering it is logged.
        /// </summary>
        protected bool _logShortStateWarning = true;

        protected AIState(T stateType)
        {
            ID = stateType;
        }

        protected abstract void OnEnter();
        protected abstract void OnExit();

        internal virtual void Update() { }
        internal virtual void FixedUpdate() { }
        internal virtual void FixedUpdatePost() { }
        internal virtual void LateUpdate() { }

        internal void Enter()
        {
            OnEnter();
        }

        internal void Exit()
        {
            if (_logShortStateWarning && Time.time == TimeEnteredState)
            {
                Logger.Warning("State " + ID + " left in the frame it was entered, for " + NewState);
            }
            OnExit();
        }
    }
}
