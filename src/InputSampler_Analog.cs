/*
 * Base for axis samplers. Subclasses fill the stick, d-pad and keyboard fields in SampleStick and
 * SampleKeyboard, which run through the Check calls in the base MyUpdate. UpdateValue then keeps
 * whichever source has the largest magnitude, and Value returns it. The axis counts as held when
 * any source is non-zero after the dead zone.
 */
using UnityEngine;

using InControl;
/// <summary> Analog axis input from sticks, d-pad and keyboard </summary>
class InputSampler_Analog : InputSampler
{
    protected float stickLeft;
    protected float stickRight;
    protected float dPad;
    protected float keyBoard;
    private const float sensitivityThreshold = 0.25f;
    private float analogValue = 0f;

    protected override bool CheckControlerInput()
    {
        SampleStick();
        if (stickLeft == 0f && stickRight == 0f && dPad == 0f)
        {
            return false;
        }
        return true;

    }

    protected override bool CheckKeyboardInput()
    {
        SampleKeyboard();
        if (keyBoard == 0f)
        {
            return false;
        }
        return true;
    }
    protected virtual void SampleStick()
    {
    }
    protected virtual void SampleKeyboard()
    {
    }    


    protected override float GetInputValue()
    {
        return analogValue;
    }
    protected override void UpdateValue()
    {
        analogValue = ShortInputs();
    }

    private float[] inputs = new float[4];
    /// <summary>
    /// Ties keep the earlier source, so stickLeft wins over later sources of equal size; inputs
    /// 0.3, -0.8, 0, 1 give 1 from the keyboard.
    /// </summary>
    private float ShortInputs()
    {
        inputs[0] = stickLeft;
        inputs[1] = stickRight;
        inputs[2] = dPad;
        inputs[3] = keyBoard;

        int longestInputPosition = 0;
        float longestValue = Mathf.Abs(inputs[0]);

        for (int i = 1; i < inputs.Length; i++) { //skip first, already assigned
            float thisInput = Mathf.Abs(inputs[i]);
            if (thisInput > longestValue) {
                longestInputPosition = i;
                longestValue = thisInput;
            }
        }
        
        return inputs[longestInputPosition];
    }

    /// <summary>
    /// Dead zone: values strictly between -0.25 and 0.25 become zero, so 0.2 gives 0 while 0.3
    /// passes unchanged.
    /// </summary>
    protected float Clamp(float value) {
        if (value > 0f)
        {
            if (value < sensitivityThreshold)
            {
                value = 0f;
            }        
        }
        else if (value < 0f)
        {
            if (value > -0.25f)
            {
                value = 0f;
            }
        }

        return value;
    }
}
