/*
 * Vertical axis sampler that feeds the left stick, right stick, d-pad and the "Vertical" input
 * axis through the dead zone.
 */
using UnityEngine;

using InControl;

class InputSampler_AxisY : InputSampler_Analog
{
    protected override void  SampleStick()
    {
        stickLeft = Clamp(InputManager.ActiveDevice.LeftStickY);
        stickRight = Clamp(InputManager.ActiveDevice.RightStickY);
        dPad = Clamp(InputManager.ActiveDevice.DPadY);
    }
    protected override void SampleKeyboard()
    {
        keyBoard = Clamp(Input.GetAxisRaw("Vertical"));
    }
}
