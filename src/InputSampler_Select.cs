/*
 * Confirm sampler reading the controller's Action1 button, or Space, Return or keypad Enter on the
 * frame each goes down.
 */
using UnityEngine;

using InControl;

internal class InputSampler_Select : InputSampler
{
    protected override bool CheckControlerInput()
    {
        return InputManager.ActiveDevice.Action1;
    }

    protected override bool CheckKeyboardInput()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            return true;
        }
        return false;
    }
}
