namespace RootMotion.FinalIK
{
    /// <summary>
    /// The chains in FullBodyBiped IK
    /// </summary>
    [System.Serializable]
    public enum FullBodyBipedChain
    {
        /// <summary>
        /// Four limb chains, LeftArm at 0 through RightLeg at 3.
        /// </summary>
        LeftArm, RightArm, LeftLeg, RightLeg
    }

    /// <summary>
    /// The effectors in FullBodyBiped IK
    /// </summary>
    [System.Serializable]
    public enum FullBodyBipedEffector
    {
        /// <summary>
        /// Body is 0; the nine effectors are numbered 0 to 8 in this order.
        /// </summary>
        Body, LeftShoulder, RightShoulder, LeftThigh, RightThigh, LeftHand, RightHand, LeftFoot, RightFoot
    }
}
