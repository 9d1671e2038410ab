// Stand-in for the Final IK library (RootMotion.FinalIK): the full-body biped IK component with its
// solver's hand effectors, and the grounder, as the player sets them. No pose is solved here: they
// store the targets and weights they are given.
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class IKEffector
	{
		public Vector3 position;
		public float positionWeight;
	}

	public class IKSolverFullBodyBiped
	{
		public IKEffector leftHandEffector = new IKEffector();
		public IKEffector rightHandEffector = new IKEffector();
	}

	public class FullBodyBipedIK : MonoBehaviour
	{
		public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
	}

	public class GrounderFBBIK : MonoBehaviour
	{
		public float weight = 1f;
		public bool pauseUpdates;
	}
}
