using Synobex;
using UnityEngine;

namespace Cutscene
{
    /// <summary>
    /// A beam shot along this object's down axis to the first static ground within range. Each
    /// frame the line is drawn from here to there and the beam's box is stretched over it, so the
    /// beam follows whatever carries the laser.
    /// </summary>
    public class Laser : MonoBehaviour
    {
        public LineRenderer line;
        public BoxCollider2D beam;
        public float range = 20f;

        void Update()
        {
            Shoot();
        }

        /// <summary>
        /// Aims the beam at once from the pose the laser was put back to.
        /// </summary>
        internal void MyReset()
        {
            Shoot();
        }

        void Shoot()
        {
            Vector2 origin = transform.position;
            Vector2 down = -transform.up;
            RaycastHit2D hit = Physics2D.Raycast(origin, down, range, Globals.layerInt_Static);
            float length = hit ? hit.distance : range;

            line.SetPosition(0, origin);
            line.SetPosition(1, origin + down * length);

            // The beam sits on the laser's own axis, from the laser down to the end point.
            beam.offset = new Vector2(0, -length / 2);
            beam.size = new Vector2(beam.size.x, length);
        }
    }
}
