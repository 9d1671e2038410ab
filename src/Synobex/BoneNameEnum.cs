/*
 * Seventeen bone identifiers: head and head tip, three spine bones, and shoulder, elbow and wrist,
 * then hip, knee and ankle, for each side.
 */
namespace Synobex
{
    public enum BoneNameEnum
    {
        HEAD,
        HEAD_TIP,
        SPINE_ROOT,
        SPINE_CENTER,
        SPINE_TOP,
        R_SHOULDER,
        R_ELBOW,
        R_WRIST,
        L_SHOULDER,
        L_ELBOW,
        L_WRIST,
        R_HIP,
        R_KNEE,
        R_ANKLE,
        L_HIP,
        L_KNEE,
        L_ANKLE
    }
}
