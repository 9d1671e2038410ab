/*
 * Pins the player's arm to a ledge with the 2D hinge joint on a given transform. Connect moves a
 * child anchor object to the ledge point found by the player's front scan, then aims and enables
 * the joint there; Disconnect switches it off.
 */
using UnityEngine;

namespace Synobex {
    internal class LedgeJoint {
        private EntityPlayer player;
        private HingeJoint2D jointHinge;
        private GameObject offsetGO;

        /// <summary>
        /// Where the arm holds the ledge: the anchor Connect places at the ledge point.
        /// </summary>
        internal Transform anchorTransform { get { return offsetGO.transform; } }

        internal LedgeJoint(Transform hinge, EntityPlayer player) {
            this.player = player;
            this.jointHinge = hinge.GetComponent<HingeJoint2D>();

            offsetGO = new GameObject("OffsetAnchor");
            offsetGO.transform.SetParent(hinge);
        }

        internal void Disconnect() {
            Reset();
        }

        private void Reset() {
            jointHinge.enabled = false;
            jointHinge.enableCollision = false;
            jointHinge.connectedBody = null;
        }

        internal void Connect() {
            Reset();

            offsetGO.transform.position = player.ledgeFrontScan.ledgeArmAnchor;

            // The joint anchor is in the hinge's local space, which the child's local position
            // supplies.
            this.jointHinge.anchor = offsetGO.transform.localPosition;
            // Reset cleared connectedBody, so this anchor is a world point.
            this.jointHinge.connectedAnchor = player.ledgeFrontScan.ledgeArmAnchor;

            this.jointHinge.enableCollision = true;
            this.jointHinge.enabled = true;
        }
        
    }
}
