/*
 * Keeps one lazily created instance that maps Unity instance ids to checkpoints, so edit-mode code
 * can ask whether an object is already recorded.
 */
using System.Collections.Generic;

namespace Synobex
{
    /// <summary>
    /// The checkpoints seen in edit mode, by instance id.
    /// </summary>
    public class CheckPointManagerEditor
    {
        static CheckPointManagerEditor instance;
        internal static CheckPointManagerEditor Instance
        {
            get { return instance ?? (instance = new CheckPointManagerEditor()); }
        }

        readonly Dictionary<int, ICheckPoint> checkPoints = new Dictionary<int, ICheckPoint>();

        internal bool CheckPointExist(int instanceId)
        {
            return checkPoints.ContainsKey(instanceId);
        }

        /// <summary>
        /// Registering an id again replaces its checkpoint instead of throwing.
        /// </summary>
        internal void Register(int instanceId, ICheckPoint checkPoint)
        {
            checkPoints[instanceId] = checkPoint;
        }
    }
}
