/*
 * Transformer that copies its canMoveLeft setting to the MovableObject on a collider that passes
 * the filters; objects without one are skipped.
 */
using UnityEngine;

public class Transformer_MovableObject : TransformerBase
{
    public bool canMoveLeft = false;
    protected override void ApplyTransformer(Collider2D other)
    {
        MovableObject myMoveableObject = other.GetComponent<MovableObject>();
        if (!myMoveableObject) { return; }
        myMoveableObject.canMoveLeft = canMoveLeft;
    }
}
