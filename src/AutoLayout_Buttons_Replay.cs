/*
 * Shows a fixed grid of 40 replay thumbnails, 5 columns by 8 rows, each tied to a hard-coded act,
 * chapter and zone, and marks which ones the save progress reaches. CreateButtonsLayout builds the
 * buttons once through AutoLayout, which also fills the checkpoint table. UpdateActiveButtons then
 * refreshes their thumbnails and enabled state from SaveManager on every call. Index i is shared
 * by buttons_checkpoints, checkpoints and thumbnails, so thumbnails must already hold 40 sprites,
 * from the inspector or from LoadThumbnailsFromResources, before the layout is built.
 */
using UnityEngine;
using UnityEngine.UI;
using Synobex;

public class AutoLayout_Buttons_Replay : MonoBehaviour
{
    public MyButton button_template;

    public Image largePreview;
    public Image largePreviewFilter;

    public Sprite[] thumbnails;
    public Sprite thumbnailLocked;

    internal MyButton[] buttons_checkpoints;

    /// <summary>
    /// Shrinks the thumbnail image to 92% of the button so a margin of the button shows around it.
    /// </summary>
    private Vector3 scalingImage = new Vector3(0.92f, 0.92f, 0.92f);
    /// <summary>
    /// Guards AutoLayout so buttons are cloned only once per instance.
    /// </summary>
    private bool buttonsInstanciated = false;

    private bool allUnlocked = false;
    /// <summary>
    /// The table size, the total and the grid must stay consistent: rows_x columns times rows_y
    /// rows gives 5 * 8 = 40.
    /// </summary>
    CheckPointId[] checkpoints = new CheckPointId[40];
    int totalCheckpoints = 40;
    int refPixelY = 1080;
    int rows_x = 5;
    int rows_y = 8;

    /// <summary>
    /// The entries are only set by SetCheckpoints during the first layout.
    /// </summary>
    internal CheckPointId GetCheckpointId(int index)
    {
        return checkpoints[index];
    }

    internal void LoadThumbnailsFromResources()
    {
        // Resource names are 1-based, so index 0 loads Replay_Thumb_1. A missing or non-sprite
        // asset leaves a null entry, because Resources.Load returns null and the as cast yields
        // null.
        thumbnails = new Sprite[40];
        for (int i = 0; i < 40; i++)
        {
            thumbnails[i] = (Resources.Load("Replay_Thumb_" + (i+1)) as Sprite);
        }
    }

    private void SetCheckpoints()
    {
        // The order here fixes the on-screen order and must match the thumbnail numbering.
        checkpoints[0] = new CheckPointId(Act._1, Chapter._1, Zone._1);
        checkpoints[1] = new CheckPointId(Act._1, Chapter._1, Zone._4);
        checkpoints[2] = new CheckPointId(Act._1, Chapter._1, Zone._6);
        checkpoints[3] = new CheckPointId(Act._1, Chapter._1, Zone._10);

        checkpoints[4] = new CheckPointId(Act._1, Chapter._1, Zone._11);
        checkpoints[5] = new CheckPointId(Act._1, Chapter._1, Zone._13);
        checkpoints[6] = new CheckPointId(Act._1, Chapter._2, Zone._3);
        checkpoints[7] = new CheckPointId(Act._1, Chapter._3, Zone._1);

        checkpoints[8] = new CheckPointId(Act._1, Chapter._4, Zone._1);
        checkpoints[9] = new CheckPointId(Act._1, Chapter._4, Zone._4);
        checkpoints[10] = new CheckPointId(Act._1, Chapter._4, Zone._6);
        checkpoints[11] = new CheckPointId(Act._1, Chapter._4, Zone._8);

        checkpoints[12] = new CheckPointId(Act._1, Chapter._4, Zone._9);
        checkpoints[13] = new CheckPointId(Act._1, Chapter._4, Zone._12);
        checkpoints[14] = new CheckPointId(Act._1, Chapter._4, Zone._14);
        checkpoints[15] = new CheckPointId(Act._1, Chapter._4, Zone._15);
        
        checkpoints[16] = new CheckPointId(Act._2, Chapter._1, Zone._2);
        checkpoints[17] = new CheckPointId(Act._2, Chapter._1, Zone._5);
        checkpoints[18] = new CheckPointId(Act._2, Chapter._2, Zone._1);
        checkpoints[19] = new CheckPointId(Act._2, Chapter._2, Zone._5);

        checkpoints[20] = new CheckPointId(Act._2, Chapter._3, Zone._2);
        checkpoints[21] = new CheckPointId(Act._2, Chapter._3, Zone._4);
        checkpoints[22] = new CheckPointId(Act._2, Chapter._3, Zone._10);
        checkpoints[23] = new CheckPointId(Act._3, Chapter._1, Zone._1);
        
        checkpoints[24] = new CheckPointId(Act._3, Chapter._1, Zone._3);
        checkpoints[25] = new CheckPointId(Act._3, Chapter._1, Zone._9);
        checkpoints[26] = new CheckPointId(Act._3, Chapter._2, Zone._1);
        checkpoints[27] = new CheckPointId(Act._3, Chapter._2, Zone._7);

        checkpoints[28] = new CheckPointId(Act._3, Chapter._3, Zone._3);
        checkpoints[29] = new CheckPointId(Act._3, Chapter._3, Zone._12);
        checkpoints[30] = new CheckPointId(Act._3, Chapter._4, Zone._1);
        checkpoints[31] = new CheckPointId(Act._3, Chapter._4, Zone._3);

        checkpoints[32] = new CheckPointId(Act._3, Chapter._4, Zone._5);
        checkpoints[33] = new CheckPointId(Act._3, Chapter._4, Zone._11);
        checkpoints[34] = new CheckPointId(Act._3, Chapter._4, Zone._12);
        checkpoints[35] = new CheckPointId(Act._3, Chapter._4, Zone._14);

        checkpoints[36] = new CheckPointId(Act._3, Chapter._5, Zone._2);
        checkpoints[37] = new CheckPointId(Act._3, Chapter._5, Zone._6);
        checkpoints[38] = new CheckPointId(Act._3, Chapter._5, Zone._10);
        checkpoints[39] = new CheckPointId(Act._3, Chapter._5, Zone._15);
    }

    void Awake()
    {
        buttonsInstanciated = false;        
    }

    internal void SetPreviewImage(int index)
    {
        largePreview.sprite = thumbnails[index];
        CheckPointId id = checkpoints[index];
        // Dims the large preview with the filter overlay when SaveManager reports the checkpoint
        // as beyond the saved maximum.
        if (SaveManager.Instance.IsHigherThanMaxCheckpoint(id.GetAct(), id.GetChapter(), id.GetZone()))
        {
            largePreviewFilter.gameObject.SetActive(true);
        }
        else
        {
            largePreviewFilter.gameObject.SetActive(false);
        }
    }

    private void UpdateActiveButtons()
    {
        int activeCount = 0;
        int index = 0;
        // Uses the same row-major walk as AutoLayout, so each index matches the button created at
        // that cell.
        for (int row = 0; row < rows_y; row++)
        {
            for (int col = 0; col < rows_x; col++)
            {
                if (index >= totalCheckpoints)
                {
                    break;
                }

                // In this branch only the sprite is set, and the enabled state stays as it was.
                if(allUnlocked)
                {
                    buttons_checkpoints[index].imageField.sprite = thumbnails[index];
                }
                else
                {
                    CheckPointId id = checkpoints[index];
                    buttons_checkpoints[index].imageField.sprite = thumbnails[index];
                    // Buttons past the saved maximum are disabled, and activeCount only feeds the
                    // log.
                    if (SaveManager.Instance.IsHigherThanMaxCheckpoint(id.GetAct(), id.GetChapter(), id.GetZone()))
                    {
                        buttons_checkpoints[index].SetDisabled();
                    }
                    else
                    {
                        activeCount++;
                        buttons_checkpoints[index].SetEnabled();

                    }
                }
                index++;
            }
        }
        Logger.Info("<<>>> Enabled buttons : " + activeCount);
    }

    /// <summary>
    /// The layout is built once, but the enabled state is refreshed on every call so progress saved
    /// since the last call is shown.
    /// </summary>
    internal void CreateButtonsLayout()
    {
        AutoLayout();
        UpdateActiveButtons();
    }

    private void AutoLayout()
    {
        if (buttonsInstanciated)
            return;
        buttonsInstanciated = true;

        SetCheckpoints();

        buttons_checkpoints = new MyButton[totalCheckpoints];

        int margin_top = 100;
        int margin_bottom = 100;
        int margin_left = 200;

        int MyPaddingY = 3;
        int MyPaddingX = 3;

        int totalPadding_PixelY = MyPaddingY * (rows_y - 1) + margin_top + margin_bottom;
        // Integer division gives (1080 - (3*7 + 200)) / 8 = 859 / 8 = 107, and the width equals it
        // so the cells are square.
        float boxHeight = (refPixelY - totalPadding_PixelY) / rows_y;
        
        float boxWidth = boxHeight;

        int index = 0;
        for (int row = 0; row < rows_y; row++)
        {
            for (int col = 0; col < rows_x; col++)
            {
                if (index >= totalCheckpoints)
                {
                    break;
                }

                // Adding 540 measures rows from the vertical centre rather than the top. Row 0
                // sits at y = -(53.5 + 100) + 540 = 386.5, and column 0 at x = 53.5 + 200 = 253.5.
                float y_pos = -(boxHeight / 2f + margin_top + boxHeight * row + MyPaddingY * row) + 1080/2;

                float x_pos = boxWidth / 2 + margin_left + boxWidth * col + MyPaddingX * col;

                MyButton newButton = Instantiate(button_template);
                newButton.transform.SetParent(button_template.transform.parent);
                newButton.gameObject.SetActive(true);

                RectTransform rect = newButton.GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(boxWidth, boxHeight);
                rect.anchoredPosition = new Vector2(x_pos, y_pos);
                rect.localScale = Vector3.one;

                newButton.imageField.sprite = thumbnails[index];

                RectTransform rectImage = newButton.imageField.GetComponent<RectTransform>();
                // The image takes the button's size before the 0.92 scale is applied, so it shows
                // at about 98 pixels in a 107-pixel cell.
                rectImage.sizeDelta = rect.sizeDelta;
                rectImage.localScale = scalingImage;
                buttons_checkpoints[index] = newButton;
                index++;
            }
        }
    }

}
