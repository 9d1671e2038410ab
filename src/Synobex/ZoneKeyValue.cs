namespace Synobex {
    /// <summary>
    /// Values a detector applies for one zone.
    /// </summary>
    public abstract class ZoneKeyValue {

        public int priority;
        internal MonitorEditorUpdates go;// setted if hasGo = true;
        internal bool hasGo;// value true if the key was created by a Monobehaviour
        public float blendTime = 1f;
        protected ZoneKeyValue(){}

        /// <summary>
        /// Values built without a component are never dirty, and SetDirty ignores them.
        /// </summary>
        internal bool IsDirty() {
            if (hasGo) {
                return go.isDirty;
            } else {
                return false;
            }
        }

        internal void SetDirty(bool value) {
            if (hasGo) {
                go.isDirty = value;
            }
        }
    }
    
}
