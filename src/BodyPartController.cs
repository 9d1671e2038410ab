/*
 * Switches one body part between its animated look and a loose physics piece. Init finds the
 * owner's bones, parents the geometry under a bone and records its local pose, and caches the
 * renderers, the Rigidbody2D and Collider2D on myCollider, and an optional HingeJoint2D; it then
 * calls Reset. Drop (also reached through Explode, which first frees the hinge) snaps the collider
 * object to the root bone, reparents the geometry under it, turns physics on and shows the
 * geometry instead of the skin. Reset undoes all of this.
 */
using PrisaRia;
using UnityEngine;

public class BodyPartController : MonoBehaviour {


	public EntityPlayer owner;
	public Synobex.BoneNameEnum boneRootName;
    Transform boneRoot;
    public Synobex.BoneNameEnum boneTipName;
    Transform boneTip;
    public Synobex.BoneNameEnum boneGeoParentName;
    Transform boneGeoParent;


	public bool flipVector;
	public Transform geometry;
	public Transform skin;
	public GameObject myCollider;
    public Synobex.BodyPartType bodyPartType;

	public bool debugMode;
    public bool debugPosition;
    public bool debugMouseTrigger;
    public Transform debugCube;
    
    Vector3 localPos;
    Quaternion localRot;

    Renderer geoRenderer;
    Renderer skinRenderer;
    float angle2d;

	Rigidbody2D myRigidBody;
	internal Collider2D coll2D;
    Transform colliderTransform;

    HingeJoint2D myHingeJoint2D;

    Vector2 boneRoot2D = new Vector2();
    Vector2 boneTip2D = new Vector2();

    Vector2 forceVector = new Vector2();

    #region Start
    void Start() {
		InitMe();
	}

	public void Init() {
		InitMe();
	}

	private void InitMe() {


        // Outside the editor every debug flag is forced off, so a build never skips physics or
        // reacts to mouse clicks.
        if (Application.isEditor == false) {
            debugMode = false;
            debugPosition = false;
            debugMouseTrigger = false;
        }
        // UpdateBoneAngle and AlignCollider read boneRoot and boneTip, so these lookups must run
        // before them.
        owner.GetBone(boneRootName, out boneRoot);
        owner.GetBone(boneTipName, out boneTip);
        owner.GetBone(boneGeoParentName, out boneGeoParent);


		gameObject.layer = Synobex.Globals.layer_Ragdoll;
		// Must come before Reset: it records the geometry's local pose under boneGeoParent, and
		// ResetParent restores that pose.
		CacheParent();
		geoRenderer = geometry.GetComponent(typeof(Renderer)) as Renderer;
		skinRenderer = skin.GetComponent(typeof(Renderer)) as Renderer;

		myRigidBody = myCollider.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D;
		coll2D = myCollider.GetComponent(typeof(Collider2D)) as Collider2D;
        colliderTransform = myCollider.transform;

        // The hinge is taken from this object, not from myCollider, and may be missing; every
        // hinge method checks for it first.
        myHingeJoint2D = GetComponent(typeof(HingeJoint2D)) as HingeJoint2D;

        UpdateBoneAngle();
		Reset();
	}
    #endregion

    #region functions to trigger explosion
    internal void Explode() {
        DisableHingeJoint();
        Drop();
    }

    internal void EnableHingeJoint() {
        if (myHingeJoint2D) {
            myHingeJoint2D.enabled = true;
        }
    }

    internal void DisableHingeJoint() {
        if (myHingeJoint2D) {
            myHingeJoint2D.enabled = false;
        }
    }

    internal void CollideConnected(bool value){
        if (myHingeJoint2D) {
            myHingeJoint2D.enableCollision = value;
        }
    }
    #endregion 

    #region private funcs to drop and reset object
    internal void Drop() {
        // Physics stays off while the collider object is moved and rotated, and is only turned
        // back on after the geometry has been reparented.
        DisablePhysic();
        UpdateBoneAngle();
        AlignCollider(colliderTransform);
        // From here the geometry follows the simulated collider object instead of the bone.
        SetNewParent(colliderTransform);
		EnablePhysic();
		HideSkin ();
		ShowGeo ();
	}

	internal void Reset() {
        
        DisablePhysic();
        ResetParent();
        EnableHingeJoint();
        HideGeo();
        ShowSkin();
        ResetScaling();
        
	}

    private void ResetScaling() {
        geometry.localScale = Vector3.one;
    }

	internal void EnablePhysic() {
        // With debugPosition set, the body stays kinematic with its collider off after
        // DisablePhysic, so a dropped part keeps the pose it was aligned to.
        if (debugPosition) {
            return;
        }
		myRigidBody.isKinematic = false;
        coll2D.enabled = true;
	}

	internal void DisablePhysic() {
		myRigidBody.isKinematic = true;
        coll2D.enabled = false;
	}
    #endregion

	internal void DisableRigidBody() {
		myRigidBody.isKinematic = true;
	}

	internal void SetVelocity(float x, float y) {
		myRigidBody.velocity = new Vector2(x, y);
	}

	internal Vector2 GetVelocity() {
		return myRigidBody.velocity;	
	}

	internal void AddForce(float x, float y) {
		if (debugPosition) {
			return;	
		}
        forceVector.x = x;
        forceVector.y = y;
        myRigidBody.AddForce(forceVector);
	}

    internal void AddForce(float x, float y, ForceMode2D mode) {
        if (debugPosition) {
            return;
        }
        forceVector.x = x;
        forceVector.y = y;
        myRigidBody.AddForce(forceVector, mode);
    }

	internal void AddTorque(float torque) {
		if (debugPosition) {
			return;	
		}
		myRigidBody.AddTorque(torque);	
	}

    #region simplifies enabling visibility
    private void ShowGeo() {
		geoRenderer.enabled = true;
	}

	private void HideGeo() {
		geoRenderer.enabled = false;
	}

	private void ShowSkin() {
		skinRenderer.enabled = true;
	}

	private void HideSkin() {
		skinRenderer.enabled = false;
	}
    #endregion

    #region parenting
	private void CacheParent(){
        geometry.parent = boneGeoParent;
        localPos = geometry.localPosition;
        localRot = geometry.localRotation;
    }

	private void SetNewParent(Transform newParent){
		geometry.parent = newParent;
    }

	private void ResetParent(){
        geometry.parent = boneGeoParent;
        geometry.localPosition = localPos;
        geometry.localRotation = localRot;
    }

	private void UpdateBoneAngle() {
        boneRoot2D.x = boneRoot.position.x;
        boneRoot2D.y = boneRoot.position.y;
        boneTip2D.x = boneTip.position.x;
        boneTip2D.y = boneTip.position.y;
        // Only the X and Y of the two bone positions are used. flipVector is passed to the helper
        // here, and AlignCollider uses it again to pick the sign.
        angle2d = HelperMath.Points2DtoAngle(boneRoot2D, boneTip2D, flipVector);
    }
    #endregion

    #region Align
	/// <summary>
	/// Editor entry point: it re-registers the owner's children and looks up the two bones again,
	/// because Init may not have run. It then aligns this object's own transform, not the
	/// collider's.
	/// </summary>
	public void Editor_AlignToBoneRoot() {
        owner.RegisterAllChildrens();
        owner.GetBone(boneRootName, out boneRoot);
        owner.GetBone(boneTipName, out boneTip);
        UpdateBoneAngle();
        AlignCollider(transform);
    }

    /// <summary>
    /// Moves the transform to the root bone's X and Y, sets Z to zero, and sets only the Z Euler
    /// angle. With angle2d = 30 the Z angle becomes 30, or -30 when flipVector is set.
    /// </summary>
    private void AlignCollider(Transform collTransf) {
        Vector3 newPos = collTransf.position;
        newPos.x = boneRoot.position.x;
        newPos.y = boneRoot.position.y;
        newPos.z = 0;
        collTransf.position = newPos;
        Vector3 newRot = collTransf.eulerAngles;
        if (flipVector) {
            newRot.z = -angle2d;
        } else {
            newRot.z = angle2d;
        }
        collTransf.eulerAngles = newRot;
    }
    #endregion

    #region Update
    void Update() {
        if (debugMouseTrigger) {
            TestUnit();
        }
    }

    void FixedUpdate() {
        if (debugMode) {
            UpdateBoneAngle();
            DrawJoingAngle();
        }
    }
    #endregion

    /// <summary>
    /// Starts true, so the first left click drops the part and the next one resets it.
    /// </summary>
    private bool dropNext = true;
    private void TestUnit() {
        if (Input.GetMouseButtonDown(0)) {
            CurrentTest();
        }
    }
    private void CurrentTest() {
        if (dropNext) {
            Drop();
            dropNext = false;
        } else {
            Reset();
            dropNext = true;
        }
    }

    private void DrawJoingAngle() {
    }
}
