/*
 * Keyboard-only sampler that fires on the frame the 1 key goes down.
 */
using UnityEngine;

internal class InputSampler_Debug01 : InputSampler
{

    protected override bool CheckControlerInput()
    {
        return false;
    }

    protected override bool CheckKeyboardInput()
    {
        return Input.GetKeyDown(KeyCode.Alpha1);
    }
}
