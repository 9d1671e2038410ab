/*
 * Swaps between default, over and selected child objects and plays a short press flash.
 * FlashButton only raises a flag. The next Update shows the over state, shrinks scaleNode to
 * scaleDown and plays the select sound. Once more than 0.14 seconds have passed, it hides the over
 * state and restores the default scale. MyReset cancels a flash partway through.
 */
using UnityEngine;
using UnityEngine.UI;
using Synobex;

public class PolygonButton : MonoBehaviour
{
    public GameObject buttonDefault;
    public GameObject buttonOver;
    public GameObject buttonSelected;
    public string text = "Empty";

    public GameObject scaleNode;
    public Text textDefault;
    public Text textSelected;
    public Text textOver;

    public float scaleDown = 1f;

    private Vector3 scaleDownVector;
    private Vector3 defaultScale;

    private bool flashMe = false;
    private bool isFlashing = false;
    private float startedFlashing = 0;

    void Awake()
    {
        // Captured before any flash so the default scale can be restored, which means Awake must
        // run before MyReset.
        defaultScale = scaleNode.transform.localScale;
        scaleDownVector = new Vector3(scaleDown,scaleDown,scaleDown);
        MyReset();
    }

    internal void MyReset()
    {
        buttonDefault.SetActive(true);
        buttonSelected.SetActive(false);
        buttonOver.SetActive(false);
        flashMe = false;
        isFlashing = false;
        scaleNode.transform.localScale = defaultScale;
    }

    /// <summary>
    /// Only toggles the selected overlay, and the default object stays active.
    /// </summary>
    internal void SetSelected(bool value)
    {
        buttonSelected.SetActive(value);
    }

    void OnValidate()
    {
        // Runs in the editor when inspector values change, so the three labels follow text without
        // entering play mode.
        SetButtonText();
    }

    private void SetButtonText()
    {

        textDefault.text = text.ToUpper();
        textSelected.text = text.ToUpper();
        textOver.text = text.ToUpper(); 
    }

    void Update()
    {
        if(flashMe)
        {
            // Set once per flash, so calling FlashButton again during a flash does not restart it.
            if(!isFlashing)
            {
                isFlashing = true;
                startedFlashing = Time.time;
                buttonOver.SetActive(true);
                scaleNode.transform.localScale = scaleDownVector;
                AudioBridge.PlayFx(AudioInterface.Menu_Select);
            }

            if( (Time.time - startedFlashing) > 0.14f)
            {
                isFlashing = false;
                flashMe = false;
                buttonOver.SetActive(false);
                scaleNode.transform.localScale = defaultScale;
            }
        }
    }

    internal void FlashButton()
    {
        flashMe = true;
    }
}
