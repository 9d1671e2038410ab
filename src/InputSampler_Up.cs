using UnityEngine;

using InControl;
/// <summary>
/// Up sampler using the d-pad, the Up arrow on its press frame, or the left stick above 0.3. The
/// stick counts only 0.1 s after it last pointed down, so the rebound from a downward flick is
/// ignored.
/// </summary>
internal class InputSampler_Up : InputSampler
{
    float timeLastOposite;
    protected override bool CheckControlerInput()
    {
        if (InputManager.ActiveDevice.DPadUp)
        {
            return true;
        }
        float leftStickY = InputManager.ActiveDevice.LeftStickY;
        if (leftStickY > 0.3f)
        {
            if (Time.time - timeLastOposite > 0.1f)
            {
                return true;
            }
        }
        else if (leftStickY < 0f)
        {
            timeLastOposite = Time.time;
        }


        return false;

    }

    protected override bool CheckKeyboardInput()
    {
        return Input.GetKeyDown(KeyCode.UpArrow);
    }
}
