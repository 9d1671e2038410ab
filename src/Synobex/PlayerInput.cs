using UnityEngine;

namespace Synobex {
	/// <summary>
	/// The player's buffered input, sampled once a frame from the input samplers: the axes, jump
	/// (Action1 or Space), pull (Action3 or Shift) and dance (Action4 or Z). Nothing is sampled while
	/// Globals.SampleUserInput is off or input is stopped.
	/// </summary>
	internal class PlayerInput
	{
		/// <summary>
		/// Seconds after leaving a state in which an analog input still counts for it.
		/// </summary>
		const float analogThreshold = .15f;

		readonly InputSampler_AxisX samplerX = new InputSampler_AxisX();
		readonly InputSampler_AxisY samplerY = new InputSampler_AxisY();
		readonly InputSampler_Action1 samplerJump = new InputSampler_Action1();
		readonly InputSampler_Action3 samplerPull = new InputSampler_Action3();
		readonly InputSampler_Action4 samplerDance = new InputSampler_Action4();
		float stopInputUntil;

		internal PlayerInput()
		{
			Reset();
		}

		internal float AxisX { get; private set; }
		internal float AxisY { get; private set; }
		internal bool isUp { get; private set; }
		internal bool isDown { get; private set; }
		internal bool isLeft { get; private set; }
		internal bool isRight { get; private set; }

		internal void MyUpdate()
		{
			if (!Globals.SampleUserInput || Time.time < stopInputUntil) {
				SetAxes(0, 0);
				return;
			}
			samplerX.MyUpdate();
			samplerY.MyUpdate();
			samplerJump.MyUpdate();
			samplerPull.MyUpdate();
			samplerDance.MyUpdate();
			SetAxes(samplerX.Value, samplerY.Value);
		}

		void SetAxes(float x, float y)
		{
			AxisX = x;
			AxisY = y;
			isUp = y > 0;
			isDown = y < 0;
			isLeft = x < 0;
			isRight = x > 0;
		}

		/// <summary>
		/// Forgets every press and the axes, so nothing made before counts after.
		/// </summary>
		internal void Reset()
		{
			samplerX.Reset();
			samplerY.Reset();
			samplerJump.Reset();
			samplerPull.Reset();
			samplerDance.Reset();
			SetAxes(0, 0);
		}

		internal void StopInputFor(float seconds)
		{
			stopInputUntil = Time.time + seconds;
		}

		internal bool HasJumpBeenPressed() { return samplerJump.HasInputBeenPressed(); }
		internal bool HasPullBeenPressed() { return samplerPull.HasInputBeenPressed(); }
		internal bool IsPullHeld() { return samplerPull.IsInputHeld(); }
		internal bool HasDanceBeenPressed() { return samplerDance.HasInputBeenPressed(); }

		/// <summary>
		/// How long after its release a jump press still counts.
		/// </summary>
		internal float JumpThreshold() { return samplerJump.Threshold; }
		internal float AnalogThreshold() { return analogThreshold; }
		internal float TimeLastJumpConsumed() { return samplerJump.timeLastConsume; }

		/// <summary>
		/// The axes past their dead zone.
		/// </summary>
		internal float GetAxisXSensitivity() { return AxisX; }
		internal float GetAxisYSensitivity() { return AxisY; }

		/// <summary>
		/// How far the horizontal axis is pushed, 0 to 1, whichever side.
		/// </summary>
		internal float GetAxisX01() { return Mathf.Abs(AxisX); }

		/// <summary>
		/// The larger axis wins; None when both are at rest.
		/// </summary>
		internal InputDirection GetInputDirection()
		{
			if (AxisX == 0 && AxisY == 0) {
				return InputDirection.None;
			}
			if (Mathf.Abs(AxisX) >= Mathf.Abs(AxisY)) {
				return AxisX > 0 ? InputDirection.Right : InputDirection.Left;
			}
			return AxisY > 0 ? InputDirection.Up : InputDirection.Down;
		}
	}
}
