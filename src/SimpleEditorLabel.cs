/*
 * Holds a label string and x and y offsets, and has no behaviour of its own.
 */
using UnityEngine;

public class SimpleEditorLabel : MonoBehaviour
{
	public string label;
	public float offsetX;
	public float offsetY;

}
