/*
 * Adds nothing to UpdateInEditor; all of its behaviour comes from that base class.
 */
using UnityEngine;

public class ShowEdgeCollider : UpdateInEditor
{
}
