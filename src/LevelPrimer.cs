/*
 * Abstract base for level primers that adds nothing to ResetMe_CheckPoint.
 */
using UnityEngine;

using Synobex;

public abstract class LevelPrimer  : ResetMe_CheckPoint {
}
