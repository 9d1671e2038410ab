using System.Collections.Generic;
using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// A state machine over enum ids. ChangeState runs the current state's OnExit, then the new
    /// state's OnEnter; the loop's calls go to the current state.
    /// </summary>
    public class FsmEntity<T>
    {
        readonly Dictionary<T, AIState<T>> states = new Dictionary<T, AIState<T>>();
        AIState<T> currentState;
        AIState<T> previousState;

        /// <summary>
        /// The id that stands for "no state", given as the previous state of the first one.
        /// </summary>
        internal T emptyState;

        internal void AddState(AIState<T> state)
        {
            states[state.ID] = state;
        }

        internal AIState<T> GetState(T id)
        {
            AIState<T> state;
            states.TryGetValue(id, out state);
            return state;
        }

        internal AIState<T> GetCurrentState()
        {
            return currentState;
        }

        internal AIState<T> GetPreviousState()
        {
            return previousState;
        }

        internal void SetInitialState(T id, object passedObj = null)
        {
            ChangeState(id, passedObj);
        }

        /// <summary>
        /// An id with no registered state is logged and changes nothing.
        /// </summary>
        internal void ChangeState(T id, object passedObj = null)
        {
            AIState<T> next;
            if (!states.TryGetValue(id, out next))
            {
                Logger.Error("No state registered for " + id);
                return;
            }

            if (currentState != null)
            {
                currentState.NewState = id;
                currentState.Exit();
            }

            previousState = currentState;
            next.PreviousState = currentState != null ? currentState.ID : emptyState;
            next.PassedObj = passedObj;
            next.TimeEnteredState = Time.time;
            currentState = next;
            next.Enter();
        }

        internal void Update()
        {
            if (currentState != null) currentState.Update();
        }

        internal void FixedUpdate()
        {
            if (currentState != null) currentState.FixedUpdate();
        }

        internal void FixedUpdatePost()
        {
            if (currentState != null) currentState.FixedUpdatePost();
        }

        internal void LateUpdate()
        {
            if (currentState != null) currentState.LateUpdate();
        }
    }
}
