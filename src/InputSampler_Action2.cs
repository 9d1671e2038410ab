/*
 * Button sampler reading the controller's Action2 button while held, or the Escape key on the
 * frame it goes down.
 */
using UnityEngine;
using InControl;

internal class InputSampler_Action2 : InputSampler
{

    protected override bool CheckControlerInput()
    {
        if (InputManager.ActiveDevice.GetControl(InputControlType.Action2).State)
        {
            return true;
        }
        return false;
    }

    protected override bool CheckKeyboardInput()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }
}
