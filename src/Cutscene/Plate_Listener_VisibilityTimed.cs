using UnityEngine;

namespace Cutscene
{
    /// <summary>
    /// Shows a plate for visibleTime when told that it was entered, then hides it again. Plates are
    /// picked by index; init and reset hide them.
    /// </summary>
    public class Plate_Listener_VisibilityTimed : MonoBehaviour
    {
        public GameObject[] plates;
        public float visibleTime = 3f;

        float[] hideAt;

        void Awake()
        {
            hideAt = new float[plates.Length];
        }

        internal void OnInit(int plate)
        {
            plates[plate].SetActive(false);
        }

        internal void MyReset(int plate)
        {
            plates[plate].SetActive(false);
        }

        /// <summary>
        /// Shows the plate, or keeps it shown, for visibleTime from now.
        /// </summary>
        internal void OnEnterPlate(int plate)
        {
            plates[plate].SetActive(true);
            hideAt[plate] = Time.time + visibleTime;
        }

        /// <summary>
        /// A shown plate hides once its time is up, unless hold keeps it shown.
        /// </summary>
        internal void MyUpdate(int plate, bool hold)
        {
            if (hold || !plates[plate].activeSelf || Time.time < hideAt[plate])
                return;
            plates[plate].SetActive(false);
        }
    }
}
