using UnityEngine;

namespace Synobex {
	/// <summary>
	/// The side the robot faces and how its model is turned about the vertical axis: side on (flat),
	/// a quarter turned toward the camera, turned to grab, or with its back to the camera (on a
	/// ladder). Each turn may blend over some seconds; MyUpdate moves the model.
	/// </summary>
	internal class PlayerDirection
	{
		const float flatAngle = 90f;
		const float quarterAngle = 135f;
		const float grabAngle = 110f;
		const float backAngle = 0f;

		readonly EntityPlayer player;
		readonly Transform model;
		float viewAngle = quarterAngle;
		float fromYaw;
		float blendStart;
		float blendTime;

		internal bool IsFacingRight { get; private set; }
		internal int FacingModifier { get { return IsFacingRight ? 1 : -1; } }

		internal PlayerDirection(EntityPlayer player, Transform model)
		{
			this.player = player;
			this.model = model;
			IsFacingRight = true;
			Turn(0);
		}

		internal void SetFacingRight(bool value, float blend = 0)
		{
			IsFacingRight = value;
			Turn(blend);
		}

		/// <summary>
		/// Faces the side the horizontal input points to.
		/// </summary>
		internal void CheckForFlipInputAxis()
		{
			float x = player.input.AxisX;
			if (x > 0 && !IsFacingRight) {
				SetFacingRight(true, .1f);
			}
			else if (x < 0 && IsFacingRight) {
				SetFacingRight(false, .1f);
			}
		}

		internal void SetQuarterAngle(float blend = 0) { SetView(quarterAngle, blend); }
		internal void SetFlatAngle() { SetView(flatAngle, 0); }
		internal void SetGrabAngle() { SetView(grabAngle, 0); }
		internal void SetBackAngle(float blend) { SetView(backAngle, blend); }

		/// <summary>
		/// Turns from the back to the side again.
		/// </summary>
		internal void RemoveBackAngle(float blend) { SetView(flatAngle, blend); }

		void SetView(float angle, float blend)
		{
			viewAngle = angle;
			Turn(blend);
		}

		void Turn(float blend)
		{
			fromYaw = model.localEulerAngles.y;
			blendStart = Time.time;
			blendTime = blend;
			MyUpdate();
		}

		float TargetYaw()
		{
			return IsFacingRight ? viewAngle : -viewAngle;
		}

		internal void MyUpdate()
		{
			float t = blendTime > 0 ? (Time.time - blendStart) / blendTime : 1;
			Vector3 e = model.localEulerAngles;
			e.y = Mathf.LerpAngle(fromYaw, TargetYaw(), t);
			model.localEulerAngles = e;
		}
	}
}
