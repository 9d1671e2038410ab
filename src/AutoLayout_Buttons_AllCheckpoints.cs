/*
 * Builds a grid of checkpoint buttons sized to fill a 1920x1080 reference area, tags each with an
 * act, chapter and zone, and moves one selection through the grid. CreateButtonsLayout must run
 * first. It reads the total from LevelManager, derives the grid shape in CalculateRows, clones the
 * template in AutoLayout and labels each clone through SetButtonCheckpoint. The Move methods and
 * SetCheckpointActive then share currentIndex and previousIndex to deselect the old button, select
 * the new one and show its act, chapter and zone in text_Checkpoint_Info.
 */
using UnityEngine;
using UnityEngine.UI;
using Synobex;
using System;

public class AutoLayout_Buttons_AllCheckpoints : MonoBehaviour {

    public MyButton button_template;
    public Text text_Checkpoint_Info;

    /// <summary>
    /// Filled in row-major order, so a button's index is row * rows_x + col.
    /// </summary>
    internal MyButton[] buttons_checkpoints;

    private int currentIndex;
    private int previousIndex;
    private int totalCheckpoints;

    private int refPixelX = 1920;
    private int refPixelY = 1080;

    /// <summary>
    /// rows_x holds the number of columns and rows_y the number of rows; both are set by
    /// CalculateRows.
    /// </summary>
    private int rows_x;
    private int rows_y;
    private bool layoutSet = false;

    internal MyButton GetSelectedButton()
    {
        return buttons_checkpoints[currentIndex];
    }

    internal void CreateButtonsLayout()
    {
        // Buttons are built only once, so later calls just move the selection back to the first
        // button and do not re-read totalCheckpoints.
        if (layoutSet)
        {
            Reset(); 
            return;
        }

        Logger.Info("Init Layout for Select Chapter");
        totalCheckpoints = LevelManager.grandTotalCheckpoints;
        Logger.Info("TOTAL CHECKPOINTS " + totalCheckpoints);
        CalculateRows();
        AutoLayout();
        layoutSet = true;
        Reset();
    }

    internal void Reset()
    {
        currentIndex = 0;
        previousIndex = -1;

        // Passing false means the first selection plays no sound.
        SetCheckpointActive(currentIndex,false);
    }

    private void CalculateRows()
    {
        // Starts from a square side and widens it by the 16:9 ratio so the grid fills the wide
        // area. For example, with 100 checkpoints, ceil(sqrt 100) = 10, and 10 * 1.78 rounds up to
        // 18 columns. Then ceil(100 / 18) = 6 rows, which leaves 10 buttons in the last row.
        float numberOfPerRow = (float)Math.Ceiling(Mathf.Sqrt(totalCheckpoints));
        float ratio = (float)refPixelX / (float)refPixelY;

        rows_x = Mathf.CeilToInt(numberOfPerRow * ratio);
        rows_y = Mathf.CeilToInt((float)totalCheckpoints / rows_x);
    }

    private void AutoLayout()
    {
        buttons_checkpoints = new MyButton[totalCheckpoints];

        int margin_top = 100;
        int margin_bottom = 100;
        int margin_left = 100;
        int margin_right = 100;

        int MyPaddingY = 20;
        int MyPaddingX = 20;

        int totalPadding_PixelY = MyPaddingY * (rows_y - 1) + margin_top + margin_bottom;
        // This is integer division, so the fraction is dropped before the value is stored as a
        // float. With 6 rows, (1080 - (20*5 + 200)) / 6 = 130, and with 18 columns the width below
        // is (1920 - 540) / 18 = 76.
        float boxHeight = (refPixelY - totalPadding_PixelY) / rows_y;

        int totalPadding_PixelX = MyPaddingX * (rows_x - 1) + margin_left + margin_right;
        float boxWidth = (refPixelX - totalPadding_PixelX) / rows_x;

        bool hasFoundProgressBeginning = false;

        int index = 0;
        for (int row = 0; row < rows_y; row++)
        {
            for (int col = 0; col < rows_x; col++)
            {
                // Only the last row can be partial. The break leaves the inner loop, and any later
                // rows stop at once because index stays at the total.
                if (index >= totalCheckpoints)
                {
                    break;
                }

                // A negative y places rows downward from the anchor, so in the 100-checkpoint
                // example row 0, column 0 sits at (138, -165).
                float y_pos = -(boxHeight / 2f + margin_top + boxHeight * row + MyPaddingY * row);

                float x_pos = boxWidth / 2f + margin_left + boxWidth * col + MyPaddingX * col;

                MyButton newButton = Instantiate(button_template);
                // Clones share the template's parent so they sit in the same container, and
                // localScale is reset below after reparenting.
                newButton.transform.SetParent(button_template.transform.parent);
                newButton.gameObject.SetActive(true);

                RectTransform rect = newButton.GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(boxWidth, boxHeight);
                rect.anchoredPosition = new Vector2(x_pos, y_pos);
                rect.localScale = Vector3.one;

                Text txt = newButton.GetComponentInChildren<Text>();
                // Labels are 1-based.
                txt.text = "" + (index + 1);

                Button_Checkpoint c = newButton.GetComponent<Button_Checkpoint>();
                SetButtonCheckpoint(index, c);

                if (!hasFoundProgressBeginning)
                {
                    bool isHigherThanProgress = SaveManager.Instance.IsHigherThanMaxCheckpoint(c.act, c.chapter, c.zone);
                    if (isHigherThanProgress)
                    {
                        hasFoundProgressBeginning = true;
                    }
                }
                buttons_checkpoints[index] = newButton;

                index++;
            }
        }
        Logger.Info("Total index" + index);
    }

    /// <summary>
    /// Walks acts 1, 2 and then 3 with one shared counter, so indices run on across acts. If act 1
    /// holds 30 zones, index 32 lands in act 2 on its first chapter's third zone (zone value 2). If
    /// no act matches, the component keeps its previous values.
    /// </summary>
    private void SetButtonCheckpoint(int indexToMatch, Button_Checkpoint buttonChecktpoint)
    {
        int cumulIndex = 0;

        Act actFound = Act._1;
        if( FindCheckpointFromIndex(LevelManager.GetTotals_Act1(), indexToMatch, buttonChecktpoint, ref cumulIndex))
        {
            buttonChecktpoint.act = actFound;
            return;
        }

        actFound = Act._2;
        if (FindCheckpointFromIndex(LevelManager.GetTotals_Act2(), indexToMatch, buttonChecktpoint, ref cumulIndex))
        {
            buttonChecktpoint.act = actFound;
            return;
        }

        actFound = Act._3;
        if (FindCheckpointFromIndex(LevelManager.GetTotals_Act3(), indexToMatch, buttonChecktpoint, ref cumulIndex))
        {
            buttonChecktpoint.act = actFound;
            return;
        }
    }

    private bool FindCheckpointFromIndex(System.Collections.Generic.Dictionary<Chapter, int> act, int indexToMatch, Button_Checkpoint buttonChecktpoint, ref int cumulIndex)
    {
        // Counts every zone of every chapter in the dictionary's enumeration order, and cumulIndex
        // carries into the next act when nothing matches.
        foreach (var chapterInfo in act)
        {
            int maxZone = chapterInfo.Value;
            for (int i = 0; i < maxZone; i++)
            {
                if (cumulIndex == indexToMatch)
                {
                    buttonChecktpoint.chapter = chapterInfo.Key;
                    // The zone comes from the 0-based loop counter.
                    buttonChecktpoint.zone = (Zone)i;
                    return true;
                }
                cumulIndex++;
            }
        }
        return false;
    }

    internal void MoveLeft()
    {
        buttons_checkpoints[currentIndex].SetSelected(false);

        previousIndex = currentIndex;
        currentIndex--;
        // Wraps from the first button to the last.
        if (currentIndex < 0)
        {
            currentIndex = totalCheckpoints - 1;
        }

        SetCheckpointActive(currentIndex);
    }
    internal void MoveRight()
    {
        buttons_checkpoints[currentIndex].SetSelected(false);

        previousIndex = currentIndex;
        currentIndex++;
        if (currentIndex >= totalCheckpoints)
        {
            currentIndex = 0;
        }

        SetCheckpointActive(currentIndex);
    }
    internal void MoveUp()
    {
        buttons_checkpoints[currentIndex].SetSelected(false);
        previousIndex = currentIndex;
        // Moves up one grid row. From the top row it jumps to the same column in the last row, or
        // to the row above that when the cell is past the end. With 100 checkpoints in an 18x6
        // grid, index 5 goes to 95, while index 12 goes to 102 and then to 84.
        currentIndex -= rows_x;
        if (currentIndex < 0)
        {
            currentIndex += (rows_x * rows_y);
            if(currentIndex >= totalCheckpoints)
            {
                currentIndex -= rows_x;
            }
        }

        SetCheckpointActive(currentIndex);
    }
    internal void MoveDown()
    {
        buttons_checkpoints[currentIndex].SetSelected(false);
        previousIndex = currentIndex; 
        // Mirrors MoveUp: past the end it returns to the same column in the top row. Index 95
        // gives 113 and then 5, while index 84 gives 102, then -6, so it uses 102 - 90 = 12.
        currentIndex += rows_x;
        if (currentIndex >= totalCheckpoints)
        {
            int tmpIndex = currentIndex - (rows_x * rows_y);
            if (tmpIndex < 0)
            {
                tmpIndex = currentIndex - (rows_x * (rows_y - 1));
            }
            currentIndex = tmpIndex;

        }

        SetCheckpointActive(currentIndex);
    }
    internal void SetCheckpointActive(int newIndex, bool playsound = true)
    {
        // After Reset this is -1, meaning there is nothing to deselect yet.
        if(previousIndex >= 0)
        {
            buttons_checkpoints[previousIndex].SetSelected(false);
        }


        // The Move methods have already updated both indices, so after this line previousIndex
        // equals currentIndex.
        previousIndex = currentIndex;
        currentIndex = newIndex;

        

        Button_Checkpoint c = buttons_checkpoints[currentIndex].GetComponent<Button_Checkpoint>();
        // Shows the enum names joined with " / ".
        text_Checkpoint_Info.text = c.act + " / " + c.chapter + " / " + c.zone;

        buttons_checkpoints[currentIndex].SetSelected(true, playsound);
    }

    internal Button_Checkpoint GetCurrentCheckpoint()
    {
        return buttons_checkpoints[currentIndex].GetComponent<Button_Checkpoint>();        
    }
}
