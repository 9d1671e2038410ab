using System.Linq;
using UnityEngine;
using Synobex;

/// <summary>
/// A puzzle that comes back in the state that the checkpoint reached implies: solved at the
/// checkpoints listed as solved, at a stage at those listed for it, unsolved anywhere else.
/// MyUpdate runs only once a first reset has set that state.
/// </summary>
public abstract class ResetGate_CheckPoints : MonoBehaviour
{
	public CheckPoint[] checkPointsSolved = new CheckPoint[0];
	public CheckPoint[] checkPointsStage1 = new CheckPoint[0];
	public CheckPoint[] checkPointsStage2 = new CheckPoint[0];

	private bool hasBeenReset;

	private void Awake() {
		MyAwake();
		ResetManager.Instance.RegisterResetGate(this);
	}

	private void Start() {
		MyStart();
	}

	private void Update() {
		if (hasBeenReset) {
			MyUpdate();
		}
	}

	internal void ResetToCheckPoint(CheckPointId checkPoint) {
		hasBeenReset = true;
		if (Lists(checkPointsSolved, checkPoint)) {
			ResetOnCheckpoints_Solved();
		} else if (Lists(checkPointsStage1, checkPoint)) {
			ResetOnCheckpoints_Stage1();
		} else if (Lists(checkPointsStage2, checkPoint)) {
			ResetOnCheckpoints_Stage2();
		} else {
			ResetOnOtherCheckpoints_Unsolved();
		}
	}

	private static bool Lists(CheckPoint[] checkPoints, CheckPointId checkPoint) {
		return checkPoint != null && checkPoints.Any(c => c != null && c.GetCheckPointId().Equals(checkPoint));
	}

	protected virtual void MyAwake() {
	}

	protected virtual void MyStart() {
	}

	protected virtual void MyUpdate() {
	}

	protected abstract void ResetOnCheckpoints_Solved();

	protected abstract void ResetOnOtherCheckpoints_Unsolved();

	protected virtual void ResetOnCheckpoints_Stage1() {
	}

	protected virtual void ResetOnCheckpoints_Stage2() {
	}
}
