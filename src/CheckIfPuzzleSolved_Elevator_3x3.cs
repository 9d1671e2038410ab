/*
 * Runs a 3x3 colored-light puzzle. Three int rows hold color indices 0–2, and after every move
 * each color's light objects are moved to the slots those indices name. A move either rotates one
 * row or rotates one of three wrapped diagonals across the rows. CheckIfPuzzleIsSolved then tests
 * whether row N holds only color N-1. Solving enables the real lever instead of the fake one,
 * turns off the unsolved checkpoints, turns on the solved one, and makes MyUpdate flash the
 * lights. Base-class checkpoint resets load the solved or the start layout, and MyAwake must run
 * first so the slot positions are recorded.
 */
using UnityEngine;
using System;
using Synobex;

public class CheckIfPuzzleSolved_Elevator_3x3 : ResetGate_CheckPoints
{
	#region public
	public GameObject leverElevator;
	public GameObject leverElevatorFake;
	public GameObject checkpoint_Unsolved01;
	public GameObject checkpoint_Unsolved02;
	public GameObject checkpoint_Solved01;

	/// <summary>
	/// Each color array needs at least three objects. Their scene positions at awake become one
	/// row's slots (color0 for row 1, and so on), and the same objects are then moved around as
	/// that color's lights.
	/// </summary>
	public GameObject[] color0;
	public GameObject[] color1;
	public GameObject[] color2;
	/// <summary>
	/// MyAwake overwrites these with zeros, so inspector values are not used; the layout comes from
	/// SetStart or SetSolved.
	/// </summary>
	public int[] currentRow1;
	public int[] currentRow2;
	public int[] currentRow3;

	public bool startSolved;

	#endregion

	#region private
	int[] solvedRow1;
	int[] solvedRow2;
	int[] solvedRow3;

	int[] startRow1;
	int[] startRow2;
	int[] startRow3;

	bool solved;

	Vector3[] positionRow1 = new Vector3[3];
	Vector3[] positionRow2 = new Vector3[3];
	Vector3[] positionRow3 = new Vector3[3];

	/// <summary>
	/// Counts how many objects of each color have been placed in the current layout pass.
	/// SetColorForRow takes the next object from these counts, so they must be zeroed before laying
	/// out all three rows.
	/// </summary>
	int pool0;
	int pool1;
	int pool2;

	public bool goLeft = true;
	/// <summary>
	/// Maps for a three-cell rotation, where new[k] = old[map[k]]. Left {2,0,1} turns {2,1,0} into
	/// {0,2,1}; right {1,2,0} turns it into {1,0,2}.
	/// </summary>
	int[] directionLeft = {2,0,1};
	int[] directionRight = {1,2,0};
	#endregion

	protected override void MyAwake()
	{
		currentRow1 = new int[3];
		currentRow2 = new int[3];
		currentRow3 = new int[3];

		solvedRow1 = new int[3]{0,0,0};
		solvedRow2 = new int[3]{1,1,1};
		solvedRow3 = new int[3]{2,2,2};

		startRow1 = new int[3]{2,1,0};
		startRow2 = new int[3]{1,2,0};
		startRow3 = new int[3]{1,2,0};

		InitPositions(positionRow1, color0);
		InitPositions(positionRow2, color1);
		InitPositions(positionRow3, color2);
	}

	private void InitPositions(Vector3[] array, GameObject[] positions)
	{
		for(int i = 0; i < 3; i++)
		{
			array[i] = positions[i].transform.position;
		}
	}
	
	protected override void ResetOnCheckpoints_Solved()
	{
		SetLightsVisible(true);
		SetSolved(false);
	}
	
	protected override void ResetOnOtherCheckpoints_Unsolved()
	{
		SetLightsVisible(true);

		// With startSolved set, an unsolved checkpoint still loads the solved state, and passing
		// false leaves the player's spawn point unchanged.
		if(startSolved) { SetSolved(false);} 
		else			{ SetStart();	}
	}
	
	private void CheckIfPuzzleIsSolved()
	{
		if(solved) { return;}

		bool row1Solved = (currentRow1[0] == 0 && currentRow1[1] == 0 && currentRow1[2] == 0);
		bool row2Solved = (currentRow2[0] == 1 && currentRow2[1] == 1 && currentRow2[2] == 1);
		bool row3Solved = (currentRow3[0] == 2 && currentRow3[1] == 2 && currentRow3[2] == 2);

		if(row1Solved && row2Solved && row3Solved){ SetSolved(true);}
	}
	
	private void SetSolved(bool setCheckpoint)
	{
		solved = true;
		Logger.Info("SOLVED!");
		
		// The current rows now refer to the solved arrays themselves. The solved guard at the top
		// of every move keeps them unchanged, and SetStart replaces them with clones.
		currentRow1 = solvedRow1;
		currentRow2 = solvedRow2;
		currentRow3 = solvedRow3;
		
		pool0 = 0;
		pool1 = 0;
		pool2 = 0;

		SetColorForRow(solvedRow1, positionRow1);
		SetColorForRow(solvedRow2, positionRow2);
		SetColorForRow(solvedRow3, positionRow3);

		leverElevator.SetActive(true);
		leverElevatorFake.SetActive(false);
		
		checkpoint_Unsolved01.SetActive(false);
		checkpoint_Unsolved02.SetActive(false);
		checkpoint_Solved01.SetActive(true);
		// Only a solve reached by play passes true here, making the solved checkpoint the player's
		// spawn point; resets pass false.
		if(setCheckpoint)
		{
			EntityPlayer p = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
			p.RegisterSpawnPoint(checkpoint_Solved01.GetComponent<CheckPoint>().GetCheckPointId());
		}
	}

	private void SetStart()
	{
		solved = false;
		Logger.Info("Set puzzle START");

		// The clones keep moves from altering the start arrays, so every reset restores the same
		// layout.
		currentRow1 = (int[])startRow1.Clone();
		currentRow2 = (int[])startRow2.Clone();
		currentRow3 = (int[])startRow3.Clone();

		pool0 = 0;
		pool1 = 0;
		pool2 = 0;

		SetColorForRow(startRow1, positionRow1);
		SetColorForRow(startRow2, positionRow2);
		SetColorForRow(startRow3, positionRow3);

		leverElevator.SetActive(false);
		leverElevatorFake.SetActive(true);
		
		checkpoint_Unsolved01.SetActive(true);
		checkpoint_Unsolved02.SetActive(true);
		checkpoint_Solved01.SetActive(false);
	}
	#region ROW METHODS

	private void UpdateCurrent()
	{
		pool0 = 0;
		pool1 = 0;
		pool2 = 0;
		
		SetColorForRow(currentRow1, positionRow1);
		SetColorForRow(currentRow2, positionRow2);
		SetColorForRow(currentRow3, positionRow3);
	}

	/// <summary>
	/// Rotates row 1 in place by goLeft's map. The copy in temp is needed because each write must
	/// read an old value.
	/// </summary>
	internal void MoveRowDown_1()
	{
		if(solved) { return;}
		
		int[] directionList = goLeft ? directionLeft : directionRight;
		int[] temp = new int[3];
		
		
		Array.Copy(currentRow1, temp, 3);
		
		currentRow1[0] = temp[directionList[0]];
		currentRow1[1] = temp[directionList[1]];
		currentRow1[2] = temp[directionList[2]];
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}
	
	internal void MoveRowDown_2()
	{
		if(solved) { return;}
		
		int[] directionList = goLeft ? directionLeft : directionRight;
		int[] temp = new int[3];		
		
		Array.Copy(currentRow2, temp, 3);
		
		currentRow2[0] = temp[directionList[0]];
		currentRow2[1] = temp[directionList[1]];
		currentRow2[2] = temp[directionList[2]];
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}
	
	internal void MoveRowDown_3()
	{
		if(solved) { return;}
		
		int[] directionList = goLeft ? directionLeft : directionRight;
		int[] temp = new int[3];
		
		
		Array.Copy(currentRow3, temp, 3);
		
		currentRow3[0] = temp[directionList[0]];
		currentRow3[1] = temp[directionList[1]];
		currentRow3[2] = temp[directionList[2]];
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}

	/// <summary>
	/// Rotates the wrapped diagonal row1[0], row2[1], row3[2] with the same map; with goLeft,
	/// values {a,b,c} on those cells become {c,a,b}. MoveRowRight_2 and _3 rotate the diagonals
	/// shifted by one and two columns.
	/// </summary>
	internal void MoveRowRight_1()
	{
		if(solved) { return;}
		
		int[] directionList = goLeft ? directionLeft : directionRight;
		int[] temp = new int[3];
		
		temp[0] = currentRow1[0];
		temp[1] = currentRow2[1];
		temp[2] = currentRow3[2];
		
		currentRow1[0] =  temp[directionList[0]];
		currentRow2[1] =  temp[directionList[1]];
		currentRow3[2] =  temp[directionList[2]];
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}
	
	internal void MoveRowRight_2()
	{
		if(solved) { return;}
		
		int[] directionList = goLeft ? directionLeft : directionRight;
		int[] temp = new int[3];
		
		temp[0] = currentRow1[1];
		temp[1] = currentRow2[2];
		temp[2] = currentRow3[0];
		
		currentRow1[1] =  temp[directionList[0]];
		currentRow2[2] =  temp[directionList[1]];
		currentRow3[0] =  temp[directionList[2]];
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}
	
	internal void MoveRowRight_3()
	{
		if(solved) { return;}
		
		int[] directionList = goLeft ? directionLeft : directionRight;
		int[] temp = new int[3];
		
		temp[0] = currentRow1[2];
		temp[1] = currentRow2[0];
		temp[2] = currentRow3[1];
		
		currentRow1[2] =  temp[directionList[0]];
		currentRow2[0] =  temp[directionList[1]];
		currentRow3[1] =  temp[directionList[2]];
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}

	#endregion

	/// <summary>
	/// For each slot i, takes the next unused object of color rowColors[i] and moves it to
	/// rowPositions[i]. If a color appears more times in a pass than its array has objects, the
	/// exception is caught and logged, and the rest of that row stays unplaced. Values outside 0–2
	/// place nothing.
	/// </summary>
	private void SetColorForRow(int[] rowColors, Vector3[] rowPositions)
	{
		try
		{
			for(int i = 0; i < 3; i++)
			{
				int currentColor = rowColors[i];
				switch(currentColor)
				{
				case 0:	color0[pool0].transform.position = rowPositions[i];	pool0++;
					break;
				case 1:	color1[pool1].transform.position = rowPositions[i];	pool1++;
					break;
				case 2:	color2[pool2].transform.position = rowPositions[i];	pool2++;
					break;
				}
			}
		}
		catch(IndexOutOfRangeException e)
		{
			Logger.Error("Index out of Range Exception! " + e);
		}
	}
	
	float nextLightFlash;
	bool lightIsOn;
	/// <summary>
	/// While solved, toggles every light every 0.2 seconds; the reset handlers set the lights
	/// visible again.
	/// </summary>
	protected override void MyUpdate()
	{		
		if(!solved) { return;}
		
		if(Time.time > nextLightFlash)
		{
			lightIsOn = !lightIsOn;
			SetLightsVisible(lightIsOn);			
			nextLightFlash = Time.time + 0.2F;
		}
	}
	
	private void SetLightsVisible(bool visible)
	{
		for(int i = 0; i < 3; i++)
		{
			color0[i].SetActive(visible);
			color1[i].SetActive(visible);
			color2[i].SetActive(visible);
		}
	}
}
