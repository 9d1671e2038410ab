/*
 * Sampler that counts any controller button or any held keyboard key as down.
 */
using UnityEngine;
using InControl;

internal class InputSampler_AnyKey : InputSampler
{
    protected override bool CheckControlerInput()
    {
        return InputManager.ActiveDevice.AnyButton;
    }

    protected override bool CheckKeyboardInput()
    {
        return Input.anyKey;
    }
}
