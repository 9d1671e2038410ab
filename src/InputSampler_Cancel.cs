/*
 * Cancel sampler read only from the controller's Action2 button; the keyboard never triggers it.
 */
using UnityEngine;

using InControl;

class InputSampler_Cancel : InputSampler
{

    protected override bool CheckControlerInput()
    {
        return InputManager.ActiveDevice.Action2;
    }

    protected override bool CheckKeyboardInput()
    {
        return false;
    }
}
