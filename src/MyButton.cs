/*
 * Shows a menu button in a default, selected, pressed or disabled look. It does this by swapping
 * the sprite on its own Image, the text colour, an optional child image and an optional disabled
 * overlay. Each Set method runs MyInit first, so it works even if called before Awake. The
 * isDisabled and isSelected flags persist across looks. SetDefault chooses between the enabled and
 * disabled looks, and FlashButton starts a short pressed animation in Update that ends by
 * restoring the selected or default look.
 */
using UnityEngine;
using UnityEngine.UI;
using Synobex;
using System;

public class MyButton : MonoBehaviour
{
    public ButtonActions buttonAction;

    public string displayText = "Empty";

    public Text textField;
    public Image imageField;

    public Sprite defaultSprite;
    public Sprite pressedSprite;
    public Sprite selectedSprite;
    public Sprite disabledSprite;
    public Image disabledFilter;

    public float scaleDown = 1f;

    private Vector3 scaleDownVector;
    private Vector3 defaultScale;
    public Color defaultColor = Color.white;
    public Color pressedColor = Color.white;
    public Color selectedColor = Color.white;
    public Color disabledColor = Color.gray;

    private Image image;

    private void Awake()
    {
        MyInit();
    }

    /// <summary>
    /// initiated is set before MyReset because MyReset reaches SetEnabled, which calls MyInit
    /// again; the flag makes that nested call return at once. Example: a localScale of (1,1,1) with
    /// scaleDown 0.9 gives a flash scale of (0.9,0.9,0.9).
    /// </summary>
    private void MyInit()
    {
        if (initiated)
        {
            return;
        }

        if (!textField)
        {
            hasText = false;
        }
        else
        {
            hasText = true;
        }

        if (!imageField)
        {
            hasImage = false;
        }
        else
        {
            hasImage = true;
        }

        initiated = true;
        image = GetComponent<Image>();

        defaultScale = this.transform.localScale;
        scaleDownVector = defaultScale * scaleDown;

        isSelected = false;

        MyReset();
    }

    internal void MyReset()
    {
        SetDefault();
        flashMe = false;
        isFlashing = false;
        this.transform.localScale = defaultScale;
    }

    private void SetDefault()
    {
        if (isDisabled)
        {
            SetDisabled();
            return;
        }
        SetEnabled();
    }

    internal void SetEnabled()
    {
        MyInit();
        if (defaultSprite)
        {
            image.sprite = defaultSprite;
        }
        if (hasText)
        {
            textField.color = defaultColor;
        }
        if (hasImage)
        {
            imageField.gameObject.SetActive(true);
        }
        RemoveFilter();
        isDisabled = false;
    }

    /// <summary>
    /// A disabled button keeps its disabled text colour; with an overlay it shows selectedSprite
    /// under the overlay, and without one it falls back to defaultSprite.
    /// </summary>
    private void SetSelected()
    {
        MyInit();
        if (isDisabled)
        {
            if (disabledFilter)
            {
                image.sprite = selectedSprite;
                disabledFilter.gameObject.SetActive(true);
            }
            else
            {
                image.sprite = defaultSprite;
            }
        }
        else
        {
            if (selectedSprite)
            {
                image.sprite = selectedSprite;
            }

            if (hasText)
            {
                textField.color = selectedColor;
            }
            if (hasImage)
            {
                imageField.gameObject.SetActive(true);
            }
            RemoveFilter();
        }
    }

    private bool isDisabled;

    internal bool IsDisabled
    {
        get { return isDisabled; }
    }

    internal void SetDisabled()
    {
        MyInit();
        if (disabledFilter)
        {
            disabledFilter.gameObject.SetActive(true);
            image.sprite = defaultSprite;
        }
        else
        {
            image.sprite = disabledSprite;
            if (hasImage)
            {
                imageField.gameObject.SetActive(false);
            }
        }
        if (hasText)
        {
            textField.color = disabledColor;
        }
        isDisabled = true;
    }

    /// <summary>
    /// The overlay is hidden even on a disabled button; the end of the flash restores it through
    /// SetSelected or SetDefault.
    /// </summary>
    private void SetPressed()
    {
        MyInit();

        if (isDisabled == false)
        {
            if (pressedSprite)
            {
                image.sprite = pressedSprite;
            }
            if (hasText)
            {
                textField.color = pressedColor;
            }
            if (hasImage)
            {
                imageField.gameObject.SetActive(true);
            }
        }

        RemoveFilter();
    }

    private void RemoveFilter()
    {
        if (disabledFilter)
        {
            disabledFilter.gameObject.SetActive(false);
        }
    }

    private bool isSelected;

    /// <summary>
    /// isSelected is what Update uses to choose the look after a flash.
    /// </summary>
    internal void SetSelected(bool value, bool playSound = true)
    {
        isSelected = value;
        if (isSelected)
        {
            SetSelected();
            if (playSound)
            {
                AudioBridge.PlayFx(AudioInterface.MainMenu_Select);
            }
        }
        else
        {
            SetDefault();
        }
    }

    private void OnValidate()
    {
        SetButtonText();
    }

    private void SetButtonText()
    {
        if (hasText)
        {
            textField.text = displayText.ToUpper();
        }
    }

    private bool flashMe;
    private bool isFlashing;
    private float startedFlashing;

    private bool initiated;

    private bool hasText;
    private bool hasImage;


    /// <summary>
    /// On the first frame after FlashButton, the button shrinks, shows the pressed look and plays
    /// the select sound; on the first frame more than 0.14 s later, scale and look are restored.
    /// Calling FlashButton during a flash does not restart the timer.
    /// </summary>
    private void Update()
    {
        if (flashMe)
        {
            if (!isFlashing)
            {
                isFlashing = true;
                startedFlashing = Time.time;
                this.SetPressed();
                this.transform.localScale = scaleDownVector;
                AudioBridge.PlayFx(AudioInterface.MainMenu_Select);
            }

            if (Time.time - startedFlashing > 0.14f)
            {
                isFlashing = false;
                flashMe = false;
                if (isSelected)
                {
                    this.SetSelected();
                }
                else
                {
                    this.SetDefault();
                }
                this.transform.localScale = defaultScale;
            }
        }
    }

    internal void FlashButton()
    {
        flashMe = true;
    }
}
