/*
 * Ambient color key. When built with a component, IsDirty and SetDirty use that component's flag.
 */
namespace Synobex {

    public class AmbientKeyValue : ZoneKeyValue {
        public UnityEngine.Color ambientColor = UnityEngine.Color.white;
        public AmbientKeyValue() {
            hasGo = false;
        }
        public AmbientKeyValue(MonitorEditorUpdates go) {
            this.go = go;
            hasGo = true;
        }

    }
}
