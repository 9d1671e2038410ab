/*
 * Top and bottom sky colors for one zone. Only the form built with a component takes part in dirty
 * tracking.
 */
namespace Synobex {

    public class SkyKeyValue : ZoneKeyValue {
        public UnityEngine.Color colorTop = UnityEngine.Color.black;
        public UnityEngine.Color colorBottom = UnityEngine.Color.white;
        public SkyKeyValue() {
            hasGo = false;
        }
        public SkyKeyValue(MonitorEditorUpdates go) {
            this.go = go;
            hasGo = true;
        }
    }
}
