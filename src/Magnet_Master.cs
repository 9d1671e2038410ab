/*
 * Keeps a magnet's slave count and capacity and supplies the offset limits around it where
 * captured slaves drift. Magnet_Slave raises slaves directly on capture and calls RemoveSlave on
 * release. radius is read from the CircleCollider2D in Awake, so that component must be present.
 */
using UnityEngine;

public class Magnet_Master : MonoBehaviour 
{
    public int slaves;
    internal float radius{get;private set;}

    public int priority = 0;
    public bool detachCountdown = false;
    public float detachTimer = 3f;
    public int slaveMax = 20;

    public float minOffsetY;
    public float maxOffsetY;

    public float minOffsetX;
    public float maxOffsetX;

    void Awake()
    {
        CircleCollider2D col2d = GetComponent<CircleCollider2D>();
        radius = col2d.radius;
    }

    internal void RemoveSlave()
    {
        // A count below zero means more releases than captures; it is logged and left negative.
        slaves--;
        if(slaves < 0)
        {
            Logger.Error("MAGNET INCONSISTENCY!");
        }
    }

    /// <summary>
    /// A zero offset counts as unset and falls back to the collider radius; for example, with
    /// minOffsetY 0 and radius 1.5 this returns 1.5. All four getters follow this rule.
    /// </summary>
    internal float GetMinOffset_Y()
    {
        if(minOffsetY == 0)
        {
            return radius;
        }

        return minOffsetY;
    }

    internal float GetMaxOffset_Y()
    {
        if(maxOffsetY == 0)
        {
            return radius;
        }

        return maxOffsetY;
    }

    internal float GetMinOffset_X()
    {
        if(minOffsetX == 0)
        {
            return radius;
        }
        
        return minOffsetX;
    }

    internal float GetMaxOffset_X()
    {
        if(maxOffsetX == 0)
        {
            return radius;
        }
        
        return maxOffsetX;
    }
}
