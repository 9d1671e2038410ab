/*
 * Marks the linked ToolTip as understood when the assigned collider enters this object's trigger.
 */
using UnityEngine;

public class ToolTip_Complete : MonoBehaviour {

    public ToolTip toolTip;
    public Collider2D trigger;

    void OnTriggerEnter2D(Collider2D other){
        if(other!=trigger){
            return;
        }

        toolTip.ToolTipUnderstood();

    }


}
