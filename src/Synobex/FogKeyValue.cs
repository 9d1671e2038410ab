/*
 * Fog settings for one zone. The parameterless form has no component, so it reports not dirty.
 */
namespace Synobex {

    public class FogKeyValue : ZoneKeyValue {

        public bool hasFog;
        public float nearFog;
        public UnityEngine.Color fogColor = UnityEngine.Color.white;
        public float farFog = 100;

        public FogKeyValue() {
            hasGo = false;
        }
        public FogKeyValue(MonitorEditorUpdates go) {
            this.go = go;
            hasGo = true;
        }
    }
}
