/*
 * Plays the soundscape of the zone the detector is in, only in play mode, and falls back to its
 * default key outside all zones.
 */
using UnityEngine;

public class SoundscapeDetector : KeyDetector {

    readonly Synobex.SoundscapeKeyValue defaultKey = new Synobex.SoundscapeKeyValue();

    protected override void MyInit() {
        updateInEditor = false;
        base.MyInit();
        // Set after base.MyInit because the base resets this flag to false.
        useDefaultKeyWhenNoCollider = true;
    }

    internal override void ApplyNewKey(Synobex.ZoneKeyValue newSkyKey, bool useBlend = true) {
        base.ApplyNewKey(newSkyKey, useBlend);
        Synobex.SoundscapeKeyValue key = (Synobex.SoundscapeKeyValue)newSkyKey;
        Synobex.AudioBridge.PlaySoundScape(key);
    }

    internal override void MixKeys() {
    }

    internal override Synobex.ZoneKeyValue GetDefaultKey() {
        return defaultKey;
    }

    /// <summary>
    /// After a teleport, the audio bridge keeps only the current soundscape.
    /// </summary>
    protected override void OnTeleport() {
        Synobex.AudioBridge.CleanupAllButCurrentSoundScape();
    }
}
