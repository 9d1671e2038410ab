using UnityEngine;

/*
Handles and creates gizmos to show the Bounds of the collider.
You need to extend the class and create a method that will findComponenet and return
as the BoxCollider2D type.
It is set up this way cause when you select Collider & Collider2D from the
Inspector window it adds the script to both...annoying..

This is the base class

*/
public abstract class ShowBounds : UpdateInEditor
{
	/// <summary>
	/// Base for bounds gizmos; a subclass supplies the BoxCollider2D to draw.
	/// </summary>
	public Color color;
	public bool drawX;

	internal bool overrideUpdate = false;

	// return collider
	protected abstract BoxCollider2D GetBoxCollider2D();
}

/// <summary>
/// Uses the BoxCollider2D on the same GameObject; GetBoxCollider2D returns null until MyInit runs.
/// </summary>
public class ShowBoundsCollider2D : ShowBounds
{
	protected BoxCollider2D coll2D;

	protected override void MyInit()
	{
		coll2D	= GetComponent<BoxCollider2D>();
		// The collider is cached before the base hook runs.
		base.MyInit();
	}

	protected override BoxCollider2D GetBoxCollider2D()
	{
		return coll2D;
	}
}
