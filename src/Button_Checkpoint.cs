/*
 * Holds the act, chapter and zone that a checkpoint button stands for, set when the grid is built.
 */
using UnityEngine;
using Synobex;

public class Button_Checkpoint : MonoBehaviour
{
    public Act act;
    public Chapter chapter;
    public Zone zone;
}
