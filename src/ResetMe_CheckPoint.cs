using UnityEngine;

/// <summary>
/// An object put back to its start state when the player restarts from a checkpoint. OnInit runs
/// once in Awake, then it registers with ResetManager, which calls MyReset at each checkpoint
/// reset unless resetType is Never.
/// </summary>
public class ResetMe_CheckPoint : MonoBehaviour
{
	public enum ResetType { Always, Never }

	public ResetType resetType;
	public CheckPoint checkpoint;

	private void Awake() {
		OnInit();
		Synobex.ResetManager.Instance.RegisterCheckPointReset(this);
	}

	public virtual void OnInit() {
	}

	public virtual void MyReset() {
	}

	private void OnDrawGizmos() {
		DrawLeGuizmo();
	}

	public virtual void DrawLeGuizmo() {
	}
}
