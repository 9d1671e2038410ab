using System;
using System.Collections.Generic;
using System.Linq;

namespace Synobex
{
    /// <summary>
    /// Puts the world back: the always-reset objects at every ResetAll, the checkpoint-reset
    /// objects and the checkpoint gates at every ResetCheckPoint (new game, respawn, checkpoint
    /// load). Created at first use, so it exists in the first Awake.
    /// </summary>
    public class ResetManager
    {
        static ResetManager instance;
        public static ResetManager Instance
        {
            get { return instance ?? (instance = new ResetManager()); }
        }

        readonly Dictionary<int, IResetMe> alwaysReset = new Dictionary<int, IResetMe>();
        readonly List<ResetMe_CheckPoint> checkPointReset = new List<ResetMe_CheckPoint>();
        readonly List<ResetGate_CheckPoints> resetGates = new List<ResetGate_CheckPoints>();

        /// <summary>
        /// Raised at the end of every ResetAll.
        /// </summary>
        public event Action EventResetAll;

        internal void RegisterAlwaysReset(IResetMe resetMe)
        {
            alwaysReset[resetMe.GetID()] = resetMe;
        }

        internal void UnRegisterAlwaysReset(IResetMe resetMe)
        {
            alwaysReset.Remove(resetMe.GetID());
        }

        internal void RegisterCheckPointReset(ResetMe_CheckPoint resetMe)
        {
            if (!checkPointReset.Contains(resetMe)) {
                checkPointReset.Add(resetMe);
            }
        }

        internal void RegisterResetGate(ResetGate_CheckPoints gate)
        {
            if (!resetGates.Contains(gate)) {
                resetGates.Add(gate);
            }
        }

        internal void ResetAll()
        {
            // Objects destroyed since they registered are dropped.
            foreach (var pair in alwaysReset.ToArray()) {
                var obj = pair.Value as UnityEngine.Object;
                if (obj == null) {
                    alwaysReset.Remove(pair.Key);
                    continue;
                }
                pair.Value.MyReset();
            }
            if (EventResetAll != null) {
                EventResetAll();
            }
        }

        internal void ResetCheckPoint(CheckPointId checkPoint)
        {
            checkPointReset.RemoveAll(r => r == null);
            resetGates.RemoveAll(g => g == null);
            foreach (var resetMe in checkPointReset.ToArray()) {
                if (resetMe.resetType == ResetMe_CheckPoint.ResetType.Always) {
                    resetMe.MyReset();
                }
            }
            foreach (var gate in resetGates.ToArray()) {
                gate.ResetToCheckPoint(checkPoint);
            }
        }
    }
}
