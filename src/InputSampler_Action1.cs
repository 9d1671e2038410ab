/*
 * Button sampler named "Action 1" that reads the controller's Action1 button while held, and the
 * Space key only on the frame it goes down.
 */
using UnityEngine;
using InControl;

internal class InputSampler_Action1 : InputSampler
{
    protected override void Init()
    {
        base.Init();
        inputName = "Action 1";
    }
    protected override bool CheckControlerInput()
    {
        if (InputManager.ActiveDevice.GetControl(InputControlType.Action1).State)
        {
            return true;
        }
        return false;
    }

    protected override bool CheckKeyboardInput()
    {
        return Input.GetKeyDown(KeyCode.Space);
    }
}
