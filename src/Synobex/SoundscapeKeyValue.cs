/*
 * Primary and secondary soundscapes with their fade times. The constructor links no component, so
 * the key reports not dirty.
 */
namespace Synobex {

    public class SoundscapeKeyValue : ZoneKeyValue {

        public Synobex.AudioSoundscape primary;
        public Synobex.AudioSoundscape secondary;
        public float secondaryVolume;
        public float fadePrimary = 3f;
        public float fadeSecondary = 3f;

        public SoundscapeKeyValue() {
            hasGo = false;
        }
    }
}
