/*
 * Runs the OnInit hook on Awake and then registers the component with ResetManager's always-reset
 * list, guarded by a flag so it registers only once. Subclasses override OnInit, MyReset and
 * DrawLeGuizmo; the gizmo hook is driven from OnDrawGizmos.
 */
using UnityEngine;

public class AResetMe : MonoBehaviour, Synobex.IResetMe {

	private bool registred;
	public bool IsRegistred { get { return registred; }	}
	
	private void Awake() {
		OnInit();
		Register();
	}

	public virtual void OnInit() {
		
	}
	
	public virtual void MyReset() {
		
	}
	
	public int GetID() {
		return GetInstanceID();
	}

	protected void SetRegistred(bool value) {
		registred	= value;
	}
	
	protected virtual void Register() {
		if (registred) {
			return;
		}
		Synobex.ResetManager.Instance.RegisterAlwaysReset(this);
		registred	= true;
	}
	
	public virtual void Unregister() {
		Synobex.ResetManager.Instance.UnRegisterAlwaysReset(this);
	}

	private void OnDrawGizmos() {
		DrawLeGuizmo();
	}

	public virtual void DrawLeGuizmo(){
		
	}
}
