/*
 * Button sampler reading the controller's Action3 button, or either Shift key or left Alt; these
 * keys count for every frame they are held.
 */
using UnityEngine;
using InControl;


internal class InputSampler_Action3 : InputSampler
{
    protected override bool CheckControlerInput()
    {
        if (InputManager.ActiveDevice.GetControl(InputControlType.Action3).State)
        {
            return true;
        }
        return false;
    }

    protected override bool CheckKeyboardInput()
    {
        return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftAlt);
    }
}
