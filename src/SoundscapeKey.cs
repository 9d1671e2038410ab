/*
 * Describes a zone's primary and secondary soundscapes. GetKeyValues reuses one SoundscapeKeyValue
 * that is not linked to this component, copies the sound fields into it, and passes the inherited
 * blendTime on as the primary fade.
 */
using UnityEngine;

public class SoundscapeKey : ZoneKey {

    public Synobex.AudioSoundscape primary;
    [Header("Secondary")]
    public Synobex.AudioSoundscape secondary;
    public float secondaryVolume;
    public float fadeSecondary = 3f;

    Synobex.SoundscapeKeyValue keyValue;

    internal override Synobex.ZoneKeyValue GetKeyValues() {
        if (keyValue == null) {
            keyValue = new Synobex.SoundscapeKeyValue();
        }
        keyValue.primary = primary;
        keyValue.secondary = secondary;
        keyValue.secondaryVolume = secondaryVolume;
        keyValue.fadePrimary = blendTime;
        keyValue.fadeSecondary = fadeSecondary;
        return keyValue;
    }
}
