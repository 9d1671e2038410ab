/*
 * Captures a GameObject's pose in world or local space, its tag, its 2D physics components and its
 * renderers at construction, then restores them on demand. MyReset runs MyResetPrime, which
 * freezes physics, restores the pose and tag, sets visibility from HideOnAwake, enables the
 * collider and starts the rest timer. It then runs MyResetPost, which re-enables physics unless
 * DisablePhysicOnAwake is set. useStartPosition chooses between the captured pose and the pose
 * built by SetSecondPosition. MyLateUpdate must be called every frame for DisablePhysicOnRest to
 * take effect.
 */
using Synobex;
using UnityEngine;
using System.Collections.Generic;

namespace PrisaRia
{
	internal class HelperReset{
		
		//BooleansSettings
		internal bool HideOnAwake = true;
		internal bool DisablePhysicOnAwake = true;
		internal bool DisablePhysicOnRest;
		internal bool useStartPosition = true;

		//ComponentsAndProperties
		bool checkForPhysicRest;

		GameObject myGo;
		Transform myTransform;
		Rigidbody2D pRigidBody2D;
		Collider2D pCollider2D;
		HingeJoint2D pHingeJoint2D;

		Renderer[] myRenderers;
		bool hasRenderers;

		internal string name{get; private set;}

		internal Rigidbody2D myRigidBody2D{get{return pRigidBody2D;}}
		internal Collider2D myCollider2D{get{return pCollider2D;}}
		internal HingeJoint2D myHingeJoint2D{get{return pHingeJoint2D;}}

		Vector3 startPosition;
		Quaternion startRotation;

		Vector3 endPosition;
		Quaternion endRotation;

		string startTag;
		float timeReset;

		bool useLocalValue;

		UnityException errorLog;

		internal HelperReset(GameObject go, bool useLocalValue = false){
			this.myGo = go;
			myTransform = this.myGo.transform;
			this.useLocalValue = useLocalValue;

			if(useLocalValue){
				startPosition = myTransform.localPosition;
				startRotation = myTransform.localRotation;
			}else{
				startPosition = myTransform.position;
				startRotation = myTransform.rotation;
			}

			// Reading the tag can throw UnityException. The fallback gives ResetFlags a tag to
			// write back, and the exception is kept for DisplayLastErrorLog.
			try{
				startTag = myGo.tag;
			}catch(UnityException e){
				errorLog = e;
				startTag = "Untagged";
			}
			pRigidBody2D = myGo.GetComponent<Rigidbody2D>();
			pCollider2D = myGo.GetComponent<Collider2D>();
			pHingeJoint2D = myGo.GetComponent<HingeJoint2D>();
			name = this.myGo.name;
			FindRenderers();
		}
		
		void DisplayLastErrorLog(){
			Logger.Info("Error Log " + errorLog.ToString());
		}

		/// <summary>
		/// Keeps the object's offset from root1 but applies it to root2, and takes root2's rotation
		/// as it is. For example, start (5,2,0) with root1 (3,0,0) and root2 (10,1,0) gives an
		/// offset of (2,2,0) and an end of (12,3,0). Until this runs, the end pose holds default
		/// values.
		/// </summary>
		internal void SetSecondPosition(Transform root1, Transform root2){
			var startPositionX = startPosition.x - root1.position.x;
			var startPositionY = startPosition.y - root1.position.y;
			var startPositionZ = startPosition.z - root1.position.z;
			
			endPosition = new Vector3();
			endPosition.x = root2.position.x + startPositionX;
			endPosition.y = root2.position.y + startPositionY;
			endPosition.z = root2.position.z + startPositionZ;
			endRotation = root2.rotation;
			
		}

		//-------------------------------------------------------------------
		internal void MyReset(){
			MyResetPrime();
			MyResetPost();
		}
		//-----------------------------------------------------------------------
		internal void MyResetPrime(){

			// Physics is frozen first so the teleport below starts from zero velocity on a
			// kinematic body.
			DisablePhysic();

			ResetPosition();
			ResetFlags();
			SetRendererVisibility(!HideOnAwake);
			SetColliderActive(true);

			if(DisablePhysicOnRest){
				checkForPhysicRest = true;
			}
			timeReset = Time.time;

		}
		//-----------------------------------------------------------------------
		internal void MyResetPost(){
			if(!DisablePhysicOnAwake){
				EnablePhysic();
			}
		}

		internal void MyLateUpdate(){
			// This needs a Rigidbody2D when DisablePhysicOnRest is set. After 0.5 s from the last
			// reset, the body is frozen once its signed vertical velocity drops under 0.1, and
			// checking then stops until the next reset.
			if(DisablePhysicOnRest && checkForPhysicRest){
				if((Time.time-timeReset)>0.5f){
					if(myRigidBody2D.velocity.y < 0.1f){
						DisablePhysic();
						checkForPhysicRest = false;
					}
				}
			}
		}
		//-----------------------------------------------------------------------
		internal virtual void ResetPosition(){
			if(useStartPosition){
				SetPositionAndRotation(startPosition, startRotation);
			}else{
				SetPositionAndRotation(endPosition, endRotation);
			}
		}

		void SetPositionAndRotation(Vector3 newPos, Quaternion newRot){
			if(useLocalValue){
				myTransform.localPosition = newPos;
				myTransform.localRotation = newRot;
			}else{
				myTransform.position = newPos;
				myTransform.rotation = newRot;
			}

		}
		//-----------------------------------------------------------------------
		internal void ResetFlags(){
			myGo.tag = startTag;	
		}

		internal void SetPhysic(bool enable){
			if(enable){
				EnablePhysic();
			}else{
				DisablePhysic();
			}
		}
		/// <summary>
		/// Zeroes motion, then makes the body kinematic with no gravity; components the object
		/// lacks are skipped.
		/// </summary>
		internal void DisablePhysic(){

			if(myRigidBody2D){
				RemovePhysicForces();
				myRigidBody2D.gravityScale = 0f;
				myRigidBody2D.isKinematic = true;
			}
			if(myHingeJoint2D){
				myHingeJoint2D.enabled = false;
			}
		}
		internal void EnablePhysic(){
			if(myRigidBody2D){
				RemovePhysicForces();
				// Gravity is set to 1, not to whatever scale the body had before.
				myRigidBody2D.gravityScale = 1f;
				myRigidBody2D.isKinematic = false;
			
			}	
			if(myHingeJoint2D){
				myHingeJoint2D.enabled = true;
			}
		}

		private void RemovePhysicForces(){
			myRigidBody2D.velocity = Vector3.zero;
			myRigidBody2D.angularVelocity = 0f;
		}

		internal void SetColliderActive(bool setActive){
			if(myCollider2D){
				myCollider2D.enabled = setActive;
			}
		}

		internal void SetRendererVisibility(bool enable){
			
			if(!hasRenderers){
				return;
			}
			
			for(int i=0;i<myRenderers.Length;++i){
					myRenderers[i].enabled = enable;
			}
		}

		/// <summary>
		/// Collects renderers from the object and its direct children only, once at construction.
		/// Deeper descendants and renderers added later are never toggled.
		/// </summary>
		private void FindRenderers(){

			List<Renderer> tmpList = new List<Renderer>();
			
			if(myGo.GetComponent<Renderer>()){
				tmpList.Add(myGo.GetComponent<Renderer>());
			}
			
			int localChildCount = myTransform.childCount;
			for(int i=0;i<localChildCount;++i){
				
				Renderer valRender = myTransform.GetChild(i).GetComponent<Renderer>();
				if(valRender){
					tmpList.Add(valRender);
				}
			}
			
			if(tmpList.Count > 0){
				myRenderers = tmpList.ToArray();
				hasRenderers = true;
			}else{
				hasRenderers = false;
			}
		}
	}
}
