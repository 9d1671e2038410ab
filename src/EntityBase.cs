using UnityEngine;

/// <summary> A general script for the entities in the game </summary>
public class EntityBase : MonoBehaviour
{
    #region References
    public Animator animator;
    #endregion

    private void Awake()
    {
        // Init runs from Awake, before any Start, so subclasses can extend it.
        Init();
    }

    protected virtual void Init()
    {
        RegisterAnimationManager();
        // States are registered even when no Animator is found; the check's result is ignored.
        RegisterStates();
    }

    /// <summary> Called on initialization, all inheriting classes should create their states here </summary>
    protected virtual void RegisterStates()
    {
    }

    /// <summary> Checks that an Animator is assigned to this entity </summary>
    protected virtual bool RegisterAnimationManager()
    {
        // Unity's implicit check also treats a destroyed Animator as missing.
        if (!animator)
        {
            Logger.Error("No Animator on " + transform.name + " !");
            return false;
        }
        return true;
    }
}
