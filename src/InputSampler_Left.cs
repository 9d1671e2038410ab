using UnityEngine;

using InControl;
/// <summary>
/// Left sampler using the d-pad, the Left arrow on its press frame, or the left stick below -0.3.
/// The stick counts only 0.1 s after it last pointed right, so the rebound from a rightward flick
/// is ignored.
/// </summary>
internal class InputSampler_Left : InputSampler
{
    float timeLastOposite = 0f;
    protected override bool CheckControlerInput()
    {
        if (InputManager.ActiveDevice.DPadLeft)
        {
            return true;
        }
        float leftStickX = InputManager.ActiveDevice.LeftStickX;
        if (leftStickX < -0.3f)
        {
            if (Time.time - timeLastOposite > 0.1f)
            {
                return true;
            }
        }
        else if (leftStickX > 0f)
        {
            timeLastOposite = Time.time;
        }
        return false;

    }

    protected override bool CheckKeyboardInput()
    {
        return Input.GetKeyDown(KeyCode.LeftArrow);
    }
}
