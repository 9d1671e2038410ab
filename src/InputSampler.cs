/*
 * Base for button samplers that turn controller and keyboard reads into a held flag and a one-shot
 * press. MyUpdate must run every frame: it samples both sources, lets subclasses refresh an analog
 * value, and tracks down and release edges. HasInputBeenPressed then reports a press at most once
 * per button-down, and still counts a release that happened within releaseThreshold seconds.
 */
using UnityEngine;

using InControl;

abstract class InputSampler
{
    private bool buttonIsDown = false;
    private bool buttonConsumed = false;
    private float buttonWasReleased= 0f;
    protected abstract bool CheckControlerInput();
    protected abstract bool CheckKeyboardInput();
    protected string inputName = "NotAssigned";
    protected float releaseThreshold = 0.15f;
    internal float timeLastConsume { get; private set; }

    internal InputSampler()
    {
        Init();
    }
    protected virtual void Init()
    {

    }
    internal void Reset()
    {
        buttonIsDown = false;
        // Marked consumed so a press already under way before Reset is not reported.
        buttonConsumed = true;
        buttonWasReleased = 0f;
        timeLastConsume = -1000f;
    }
    internal float Threshold
    {
        get { return releaseThreshold; }
    }
    internal bool IsInputHeld()
    {
        return buttonIsDown;
    }
    internal bool HasInputBeenPressed()
    {
        if (buttonConsumed) { return false; }
        if (buttonIsDown)
        {
            SetConsumed();
            return true;
        }
        // A short tap still counts, e.g. released at 10.00 and queried at 10.10 with the 0.15
        // threshold.
        if (Time.time - buttonWasReleased < releaseThreshold)
        {
            SetConsumed();
            return true;
        }

        Logger.Info("Button pressed after threshold! " + inputName);
        
        // Consumed even when too late, so the stale press is not reported on a later query.
        SetConsumed();

        return false;
    }
    internal void SetConsumed()
    {
        buttonConsumed = true;
        timeLastConsume = Time.time;
    }
    internal void MyUpdate()
    {        
        bool controllerDown = CheckControlerInput();
        bool keyboardDown = CheckKeyboardInput();

        // Runs after both Check calls, because analog subclasses fill their fields inside those
        // calls.
        UpdateValue();

        if (controllerDown || keyboardDown)
        {
            if (!buttonIsDown)
            {
                // Only the up-to-down edge re-arms the press; holding the button does not.
                buttonConsumed = false;
                buttonIsDown = true;
            }
        }
        else
        {
            if (buttonIsDown)
            {
                buttonWasReleased = Time.time;
                buttonIsDown = false;
            }
        }

    }

    internal float Value
    {
        get { return GetInputValue(); }
    }
    protected virtual void UpdateValue()
    {
        //this should work regardles of the layout() for versus or menu or what ever
    }
    protected virtual float GetInputValue() {
        return 0f;
    
    }
}
