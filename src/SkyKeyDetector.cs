/*
 * Blends the sky material's top and bottom colors toward the active zone's SkyKeyValue; MixKeys
 * advances both shader color mixers each frame.
 */
using PrisaRia;
using UnityEngine;

public class SkyKeyDetector : KeyDetector {
    public Material materialSky;
    ColorMixerShader mixerBackgroundBottom;
    ColorMixerShader mixerBackgroundTop;

    readonly Synobex.SkyKeyValue defaultKey = new Synobex.SkyKeyValue();

    protected override void MyInit() {
        updateInEditor = true;
        base.MyInit();
        // Bottom drives the _Color2 shader property and top drives _Color. These mixers can be
        // built after base.MyInit because the base does not use them.
        mixerBackgroundBottom = new ColorMixerShader(materialSky, "_Color2");
        mixerBackgroundTop = new ColorMixerShader(materialSky, "_Color");
    }

    internal override void ApplyNewKey(Synobex.ZoneKeyValue newSkyKey, bool useBlend = true) {
        base.ApplyNewKey(newSkyKey, useBlend);

        Synobex.SkyKeyValue skyKey = (Synobex.SkyKeyValue)newSkyKey;
        mixerBackgroundBottom.SetTargetColor(skyKey.colorBottom, blendTime);
        mixerBackgroundTop.SetTargetColor(skyKey.colorTop, blendTime);
    }

    internal override void MixKeys() {
        mixerBackgroundBottom.MyUpdate();
        mixerBackgroundTop.MyUpdate();
    }

    internal override Synobex.ZoneKeyValue GetDefaultKey() {
        return defaultKey;
    }
}
