using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pulls in the MagnetAttracted objects that enter its trigger, up to maxCapacity at a time, and
/// raises OnReachedMaxCapacity when the last place is taken. With timedSnap each object lets go
/// again snapDuration seconds after it snapped.
/// </summary>
public class Magnet : MonoBehaviour
{
    public int maxCapacity = 3;
    public bool timedSnap = true;
    public float snapDuration = 3f;

    public event EventHandler OnReachedMaxCapacity;

    readonly List<MagnetAttracted> attracted = new List<MagnetAttracted>();

    /// <summary>
    /// False when the magnet is full.
    /// </summary>
    internal bool Attach(MagnetAttracted attractedObject)
    {
        if (attracted.Count >= maxCapacity)
        {
            return false;
        }

        attracted.Add(attractedObject);
        if (attracted.Count == maxCapacity && OnReachedMaxCapacity != null)
        {
            OnReachedMaxCapacity(this, EventArgs.Empty);
        }
        return true;
    }

    internal void Detach(MagnetAttracted attractedObject)
    {
        attracted.Remove(attractedObject);
    }
}
