/*
 * Horizontal axis sampler that feeds the left stick, right stick, d-pad and the "Horizontal" input
 * axis through the dead zone.
 */
using UnityEngine;

using InControl;

class InputSampler_AxisX : InputSampler_Analog
{
    protected override void SampleStick()
    {
        stickLeft = Clamp(InputManager.ActiveDevice.LeftStickX);
         stickRight = Clamp(InputManager.ActiveDevice.RightStickX);
         dPad = Clamp(InputManager.ActiveDevice.DPadX);
    }
    protected override void SampleKeyboard()
    {
        keyBoard = Clamp(Input.GetAxisRaw("Horizontal"));
    }
}
