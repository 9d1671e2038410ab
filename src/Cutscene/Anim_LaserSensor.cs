using PrisaRia;
using UnityEngine;

namespace Cutscene
{
    /// <summary>
    /// The lamp of a laser sensor: it flashes to the alert colour when its detector is crossed and
    /// fades back to the idle colour. A reset puts the idle colour back at once.
    /// </summary>
    public class Anim_LaserSensor : MonoBehaviour
    {
        public TriggerEcho detector;
        public Material lamp;
        public Color idleColor = Color.green;
        public Color alertColor = Color.red;
        public float fadeTime = 1f;

        ColorMixerShader mixer;

        void Awake()
        {
            mixer = new ColorMixerShader(lamp, "_Color");
            detector.TriggerEnter += Alert;
            MyReset();
        }

        void Update()
        {
            mixer.MyUpdate();
        }

        void Alert()
        {
            mixer.SetTargetColor(alertColor, 0f);
            mixer.SetTargetColor(idleColor, fadeTime);
        }

        internal void MyReset()
        {
            mixer.SetTargetColor(idleColor, 0f);
        }
    }
}
