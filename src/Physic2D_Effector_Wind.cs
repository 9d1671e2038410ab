using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A wind area: each physics step, every rigid body with a collider inside this object's trigger
/// is pushed by force, once however many of its colliders are inside.
/// </summary>
public class Physic2D_Effector_Wind : MonoBehaviour
{
    public Vector2 force;

    readonly List<Rigidbody2D> pushed = new List<Rigidbody2D>();

    void FixedUpdate()
    {
        pushed.Clear();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        Rigidbody2D body = other.attachedRigidbody;
        if (!body || pushed.Contains(body))
        {
            return;
        }

        pushed.Add(body);
        body.AddForce(force);
    }
}
