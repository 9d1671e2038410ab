/*
 * Turns a plant's hazard off once its Magnet reports maximum capacity: the death zone is
 * deactivated, the sender's timed snap is switched off and the plant drops half a unit below its
 * start. A checkpoint reset reactivates the zone and puts the plant back.
 */
using UnityEngine;
using System;



public class LightTrapPlant : ResetMe_CheckPoint 
{
    public GameObject deathZone;
    public Magnet magnet;

    private Vector3 startPos;

    public override void OnInit()
    {
        magnet.OnReachedMaxCapacity += OnReachedMaxCapacity;
        // The start position is recorded once, so both the drop and MyReset are measured from it.
        startPos = this.transform.position;
    }

    public override void MyReset()
    {
        deathZone.SetActive(true);
        this.transform.position = startPos;
    }

    private void OnReachedMaxCapacity(object sender, EventArgs e)
    {
        deathZone.SetActive(false);
        Magnet magnetSender = (Magnet)sender;
        magnetSender.timedSnap = false;

        Vector3 posNew = startPos;
        posNew.y -= 0.5f;
        this.transform.position = posNew;
    }
}
