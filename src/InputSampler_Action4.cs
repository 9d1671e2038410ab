/*
 * Button sampler reading the controller's Action4 button while held, or the Z key on the frame it
 * goes down.
 */
using UnityEngine;
using InControl;


internal class InputSampler_Action4 : InputSampler
{

    protected override bool CheckControlerInput()
    {
        if (InputManager.ActiveDevice.GetControl(InputControlType.Action4).State)
        {
            return true;
        }
        return false;
    }

    protected override bool CheckKeyboardInput()
    {
        return Input.GetKeyDown(KeyCode.Z);
    }
}
