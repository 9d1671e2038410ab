/*
 * Supplies a zone's fog settings. GetKeyValues creates one FogKeyValue linked to this component,
 * refreshes it from the fields on each call, and returns that same instance.
 */
using PrisaRia;
using UnityEngine;

public class FogKey : ZoneKey {

    public bool hasFog;
    public float nearFog;
    public Color fogColor = Color.white;
    public float farFog = 100;

    Synobex.FogKeyValue keyValue;

    internal override Synobex.ZoneKeyValue GetKeyValues() {
        if (keyValue == null) {
            keyValue = new Synobex.FogKeyValue(this);
        }
        keyValue.priority = priority;
        keyValue.blendTime = blendTime;
        keyValue.fogColor = fogColor;
        keyValue.hasFog = hasFog;
        keyValue.nearFog = nearFog;
        keyValue.farFog = farFog;
        return keyValue;
    }
}
