/*
 * Ten body parts: the head, the body, and two parts each for the left and right arms and legs.
 */
namespace Synobex
{
    public enum BodyPartType
    {
        Head, Body,
        L_Arm_T, L_Arm_B,
        R_Arm_T, R_Arm_B,
        L_Leg_T, L_Leg_B,
        R_Leg_T, R_Leg_B
    };
}
