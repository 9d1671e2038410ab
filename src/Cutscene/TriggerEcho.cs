using System;
using UnityEngine;

namespace Cutscene
{
    /// <summary>
    /// Passes on the player's entering this object's trigger collider, so that a script that does
    /// not sit on the collider hears of it. Only the player's trigger collider counts, once a pass.
    /// </summary>
    public class TriggerEcho : MonoBehaviour
    {
        public event Action TriggerEnter;

        void OnTriggerEnter2D(Collider2D other)
        {
            DummyEntityPlayer dummy = other.GetComponent<DummyEntityPlayer>();
            if (!dummy || dummy.ignore)
                return;
            if (TriggerEnter != null)
                TriggerEnter();
        }
    }
}
