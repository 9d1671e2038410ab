using UnityEngine;

/// <summary>
/// filters:
/// collider filter: works directly with collider that you specify in the inspector to appear as an extra var
///     if no collider - filter won't work
/// tags filter: works with names (Game, Bonus, etc)
/// </summary>
public class TransformerBase : MonoBehaviour
{
    public bool useTagFilter = false;
    public Synobex.TagNameEnum tagFilter = 0;
	public Collider2D onlyThisObject;
    protected bool hasColliderFilter { get; private set; }
	int filderObjectId;
    UnityException errorLog;

	void Awake(){
        Init();
    }
    void DisplayLastErrorLog()
    {
        Logger.Info("Error Log " + errorLog);
    }
    /// <summary>
    /// Runs from Awake. Overrides must call base.Init so the collider filter is set up.
    /// </summary>
    protected virtual void Init()
    {
        hasColliderFilter = (onlyThisObject) ? true : false;
        if (hasColliderFilter)
        {
            filderObjectId = onlyThisObject.GetInstanceID();
        }
    }
  
    /// <summary>
    /// Checks run in order layer, collider, tag. Any mismatch returns before ApplyTransformer.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other){
		
        //if it's not a dynamic object we let the player fell to death if not in gameplay layer
        if (other.gameObject.layer != Synobex.Globals.layer_Dynamic)
        {
            return;
        }

        //filter - cancel if not the same collider
		if (hasColliderFilter){
			// Compares with the ID cached in Init, so assigning onlyThisObject later has no effect
			// here.
			if (other.GetInstanceID() != filderObjectId){
				return;
			}
		}
        //filter - cancel if not the same tag
		if (useTagFilter) {
            string tagNameFromObject;
            try { tagNameFromObject = other.gameObject.tag; } 
            catch(UnityException ue) {
                errorLog = ue;
                //failback tag name as untagged if the input object itself has no tags
                tagNameFromObject = Synobex.TagName.UNTAGGED.GetName();
                other.gameObject.tag = tagNameFromObject; 
                //an untagged object only passes an untagged filter
                if (tagFilter != Synobex.TagNameEnum.UNTAGGED) { return; }
            }
            // GetFromEnum throws for a filter value missing from TagName.Values.
            string tagFilterName = Synobex.TagName.GetFromEnum(tagFilter).GetName();
            if (tagNameFromObject != tagFilterName){ return; }
		}

		ApplyTransformer(other);
	}

    /// <summary>
    /// Main collider condition and then apply your transformer on desired thing
    /// </summary>
	protected virtual void ApplyTransformer(Collider2D other){

	}
}
