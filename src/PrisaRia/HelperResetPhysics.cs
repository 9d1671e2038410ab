/*
 * Caches a GameObject's transform, Rigidbody2D and HingeJoint2D, and switches 2D physics off and
 * on, always in world space. Move freezes the body with zeroed velocity, teleports it, then
 * re-enables physics with gravity scale 1. The object therefore resumes from rest even if physics
 * was off before the call; missing components are skipped.
 */
using UnityEngine;

namespace PrisaRia
{
	internal class HelperResetPhysics{

		internal Transform transform{get; private set;}
		internal Rigidbody2D myRigidBody2D{get; private set;}
		internal HingeJoint2D myHingeJoint2D{get; private set;}

		internal HelperResetPhysics(GameObject go){
			transform = go.transform;

			myRigidBody2D = go.GetComponent<Rigidbody2D>();
			myHingeJoint2D = go.GetComponent<HingeJoint2D>();
		}

		internal void Move(Vector3 pos, Quaternion rot){
			DisablePhysic();
			SetPositionAndRotation(pos, rot);
			EnablePhysic();
		}
		
		void SetPositionAndRotation(Vector3 newPos, Quaternion newRot){
				transform.position = newPos;
				transform.rotation = newRot;
		}

		internal void MyResetPost(){
			EnablePhysic();
		}

		internal void SetPhysic(bool enable){
			if(enable){
				EnablePhysic();
			}else{
				DisablePhysic();
			}
		}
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
				myRigidBody2D.gravityScale = 1f;
				myRigidBody2D.isKinematic = false;
				
			}	
			if(myHingeJoint2D){
				myHingeJoint2D.enabled = true;
			}
		}
		
		/// <summary>
		/// Reached only behind a Rigidbody2D check.
		/// </summary>
		private void RemovePhysicForces(){
			myRigidBody2D.velocity = Vector3.zero;
			myRigidBody2D.angularVelocity = 0f;
		}

		}

}
