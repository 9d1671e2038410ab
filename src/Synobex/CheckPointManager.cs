using System.Collections.Generic;
using System.Linq;

namespace Synobex
{
    /// <summary>
    /// The checkpoints of the loaded levels, registered by themselves, and the current one.
    /// </summary>
    public class CheckPointManager
    {
        static CheckPointManager instance;
        internal static CheckPointManager Instance
        {
            get { return instance ?? (instance = new CheckPointManager()); }
        }

        readonly Dictionary<CheckPointId, ICheckPoint> checkPoints = new Dictionary<CheckPointId, ICheckPoint>();
        CheckPointId currentCheckPoint;

        internal void Register(CheckPointId id, ICheckPoint checkPoint)
        {
            checkPoints[id] = checkPoint;
        }

        /// <summary>
        /// The registered id, with its place; an address no loaded checkpoint has is logged and
        /// given without one.
        /// </summary>
        internal CheckPointId GetCheckPoint(Act act, Chapter chapter, Zone zone)
        {
            var id = new CheckPointId(act, chapter, zone);
            ICheckPoint checkPoint;
            if (checkPoints.TryGetValue(id, out checkPoint)) {
                return checkPoint.GetCheckPointId();
            }
            Logger.Error("No checkpoint loaded at " + id);
            return id;
        }

        internal CheckPointId GetCurrentCheckPoint()
        {
            return currentCheckPoint;
        }

        internal void SetCurrentCheckPoint(CheckPointId checkPoint)
        {
            currentCheckPoint = checkPoint;
        }

        /// <summary>
        /// Every checkpoint starts over, and none is current.
        /// </summary>
        internal void NewGame()
        {
            foreach (var checkPoint in checkPoints.Values.ToArray()) {
                checkPoint.NewGame();
            }
            currentCheckPoint = null;
        }
    }
}
