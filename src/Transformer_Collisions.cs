/*
 * Transformer that, when its filtered collider enters, makes that collider ignore collisions with
 * each listed collider. It restores those collisions when the reset manager raises its reset-all
 * event. It needs a collider filter and logs an error without one.
 */
using UnityEngine;

public class Transformer_Collisions : TransformerBase {
    public Collider2D[] ignoreCollision;

    protected override void Init()
    {
        base.Init();
        if (!hasColliderFilter)
        {
            Logger.Error("TRANSFORMER NEED A COLLIDER FILTER! "+ this.name);
        }
		//event subscriptions
		Synobex.ResetManager.Instance.EventResetAll += OnResetAll;

	}
	void OnDestroy(){
		//event unsubscriptions
		Synobex.ResetManager.Instance.EventResetAll -= OnResetAll;
	
	}

    protected override void ApplyTransformer(Collider2D other)
    {
        if (ignoreCollision.Length == 0) { return; }
        for (int i = 0; i < ignoreCollision.Length; i++)
        {
            // Uses onlyThisObject, which is the same collider that passed the filter.
            Physics2D.IgnoreCollision(onlyThisObject, ignoreCollision[i]);
        }
    }

	void OnResetAll(){
		for (int i = 0; i < ignoreCollision.Length; i++)
		{
			// Passing false turns collision back on for each pair.
			Physics2D.IgnoreCollision(onlyThisObject, ignoreCollision[i], false);
		}
	}

}
