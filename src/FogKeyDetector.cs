/*
 * Blends scene fog toward the fog zone the detector is in. It uses one color mixer and two float
 * mixers for the near and far distances, and MixKeys advances all three each frame.
 * CameraHasChanged passes the camera's Z position to the distance mixers.
 */
using PrisaRia;
using UnityEngine;

public class FogKeyDetector : KeyDetector{


    ColorMixerFog mixerFog;
    MixerFloatFogNear mixerFogNear;
    MixerFloatFogFar mixerFogFar;

    readonly Synobex.FogKeyValue defaultKey = new Synobex.FogKeyValue();

    protected override void MyInit() {
        updateInEditor = true;
        // The mixers are built before base.MyInit because the base calls CameraHasChanged, and
        // that uses the two distance mixers.
        mixerFog = new ColorMixerFog();
        mixerFogNear = new MixerFloatFogNear();
        mixerFogFar = new MixerFloatFogFar();
        base.MyInit();

    }

    internal override void CameraHasChanged() {
        mixerFogNear.SetCameraDistance(lastCameraPosition.z);
        mixerFogFar.SetCameraDistance(lastCameraPosition.z);
    }

    internal override void ApplyNewKey(Synobex.ZoneKeyValue newSkyKey, bool useBlend = true) {

        base.ApplyNewKey(newSkyKey, useBlend);
        Synobex.FogKeyValue fogKey = (Synobex.FogKeyValue)newSkyKey;

        if (fogKey.hasFog) {
            mixerFog.SetTargetColor(fogKey.fogColor, blendTime);
            mixerFogNear.SetTarget(fogKey.nearFog, blendTime);
            mixerFogFar.SetTarget(fogKey.farFog, blendTime);
        } else {
            if (previousKey != null) {
                mixerFog.SetTargetColor(((Synobex.FogKeyValue)previousKey).fogColor, blendTime);
            } else {
                mixerFog.SetTargetColor(fogKey.fogColor, blendTime);
            }
            mixerFogNear.SetTarget(100, blendTime);
            mixerFogFar.SetTarget(200, blendTime);
        }
    }

    internal override void MixKeys() {
        mixerFog.MyUpdate();
        mixerFogNear.MyUpdate();
        mixerFogFar.MyUpdate();
    }

    internal override Synobex.ZoneKeyValue GetDefaultKey() {
        return defaultKey;
    }
}
