// Stand-in for the InControl input library: the active device with its controls (State and Value,
// read as bool and float), as the game's input samplers read them. With no gamepad the active
// device is the null device, whose name says so and whose controls stay at rest (keyboard only).
using System.Collections.Generic;

namespace InControl
{
	public enum InputControlType
	{
		LeftStickX, LeftStickY, RightStickX, RightStickY, DPadUp, DPadDown, DPadLeft, DPadRight,
		Action1, Action2, Action3, Action4, Start, Back, Menu
	}

	public class InputControl
	{
		public float Value { get; internal set; }
		public bool State { get { return Value != 0f; } }
		public static implicit operator bool(InputControl c) { return c.State; }
		public static implicit operator float(InputControl c) { return c.Value; }
	}

	public class InputDevice
	{
		public static readonly InputDevice Null = new InputDevice("NullInputDevice");
		readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();

		public InputDevice(string name) { Name = name; }
		public string Name { get; private set; }

		public InputControl GetControl(InputControlType type)
		{
			if (!controls.TryGetValue(type, out var c)) controls[type] = c = new InputControl();
			return c;
		}

		public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
		public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
		public InputControl LeftStickX { get { return GetControl(InputControlType.LeftStickX); } }
		public InputControl LeftStickY { get { return GetControl(InputControlType.LeftStickY); } }
		public InputControl RightStickX { get { return GetControl(InputControlType.RightStickX); } }
		public InputControl RightStickY { get { return GetControl(InputControlType.RightStickY); } }
		public InputControl DPadUp { get { return GetControl(InputControlType.DPadUp); } }
		public InputControl DPadDown { get { return GetControl(InputControlType.DPadDown); } }
		public InputControl DPadLeft { get { return GetControl(InputControlType.DPadLeft); } }
		public InputControl DPadRight { get { return GetControl(InputControlType.DPadRight); } }
		/// <summary>The d-pad as an axis: right minus left, up minus down.</summary>
		public float DPadX { get { return DPadRight.Value - DPadLeft.Value; } }
		public float DPadY { get { return DPadUp.Value - DPadDown.Value; } }
		public bool MenuWasPressed { get { return GetControl(InputControlType.Menu).State; } }
		public bool AnyButton
		{
			get
			{
				foreach (var pair in controls)
					if (pair.Key >= InputControlType.Action1 && pair.Value.State) return true;
				return false;
			}
		}
	}

	public static class InputManager
	{
		/// <summary>The device the player uses; the host may set a gamepad here.</summary>
		public static InputDevice ActiveDevice = InputDevice.Null;
	}
}
