/*
 * Supplies a zone's top and bottom sky colors through one SkyKeyValue, linked to this component
 * and refreshed on each GetKeyValues call.
 */
using UnityEngine;

public class SkyKey : ZoneKey {

    Synobex.SkyKeyValue keyValue;

    public Color colorTop = Color.black;
    public Color colorBottom = Color.white;

    internal override Synobex.ZoneKeyValue GetKeyValues() {
        if (keyValue == null) {
            keyValue = new Synobex.SkyKeyValue(this);
        }
        keyValue.priority = priority;
        keyValue.blendTime = blendTime;
        keyValue.colorTop = colorTop;
        keyValue.colorBottom = colorBottom;
        return keyValue;
    }
}
