/*
 * Menu sampler that fires while Start or Back is held or when the device reports a menu press, and
 * for Escape on the frame it goes down.
 */
using UnityEngine;
using InControl;

internal class InputSampler_Menu : InputSampler
{

    protected override bool CheckControlerInput()
    {
        if (InputManager.ActiveDevice.GetControl(InputControlType.Start).State)
        {
            return true;
        }
        if (InputManager.ActiveDevice.GetControl(InputControlType.Back).State)
        {
            return true;
        }
        return InputManager.ActiveDevice.MenuWasPressed;
    }

    protected override bool CheckKeyboardInput()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }

   
}
