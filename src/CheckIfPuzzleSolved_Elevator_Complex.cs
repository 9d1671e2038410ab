/*
 * Runs a colored-light puzzle with three columns of two cells, each holding a color index 0–2, and
 * moves each color's lights to the slots those indices name after every move. A move either swaps
 * one column's two cells or rotates one cell index across all three columns. The puzzle is solved
 * when column N holds only color N-1, unless doNotSolve is set. Solving shows the solved visual,
 * enables the real lever and the solved checkpoint, and starts MyUpdate's light flashing.
 * Checkpoint resets load the start or the solved layout.
 */
using UnityEngine;
using System;
using Synobex;

public class CheckIfPuzzleSolved_Elevator_Complex : ResetGate_CheckPoints
{
	/// <summary>
	/// Sets the cells per column and also how many objects of each color array are read for
	/// positions and lights.
	/// </summary>
	const int rows = 2;

	#region public
	public GameObject leverElevator;
	public GameObject leverElevatorFake;
	public GameObject checkpoint_Unsolved01;
	public GameObject checkpoint_Unsolved02;
	public GameObject checkpoint_Solved01;
	public GameObject electric_Visual_Solved;

	/// <summary>
	/// Each array needs at least rows objects. Their awake positions become one column's two slots
	/// (color0 for column 1, and so on).
	/// </summary>
	public GameObject[] color0;
	public GameObject[] color1;
	public GameObject[] color2;
	public int[] currentColumn1;
	public int[] currentColumn2;
	public int[] currentColumn3;

	public bool startSolved;
	public bool doNotSolve;
	#endregion

	#region private
	int[] solvedColumn1;
	int[] solvedColumn2;
	int[] solvedColumn3;

	int[] startColumn1;
	int[] startColumn2;
	int[] startColumn3;

	bool solved;

	Vector3[] positionRow1 = new Vector3[rows];
	Vector3[] positionRow2 = new Vector3[rows];
	Vector3[] positionRow3 = new Vector3[rows];

	int pool0;
	int pool1;
	int pool2;

	/// <summary>
	/// Sets the rotation direction, and the two rotating moves turn opposite ways for the same
	/// value; flipping it reverses both.
	/// </summary>
	public bool reverse = true;
	#endregion

	protected override void MyAwake()
	{
		// These overwrite any inspector values. SetStart later copies the start layout into these
		// same arrays.
		currentColumn1 = new int[rows] {0,0};
		currentColumn2 = new int[rows] {0,0};
		currentColumn3 = new int[rows] {0,0};
		
		solvedColumn1 = new int[rows]	{0,0};
		solvedColumn2 = new int[rows]	{1,1};
		solvedColumn3 = new int[rows]	{2,2};
		
		startColumn1 = new int[rows]	{1,0};
		startColumn2 = new int[rows]	{1,0};
		startColumn3 = new int[rows]	{2,2};
		
		InitPositions(positionRow1, color0);
		InitPositions(positionRow2, color1);
		InitPositions(positionRow3, color2);
	}
	
	private void InitPositions(Vector3[] array, GameObject[] positions)
	{
		for(int i = 0; i < rows; i++)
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
		Logger.Info("RESET !!! ");
		electric_Visual_Solved.SetActive(false);
		
		SetLightsVisible(true);
		
		if(startSolved) { SetSolved(false);} 
		else			{ SetStart();	}
	}
	
	private void CheckIfPuzzleIsSolved()
	{
		// doNotSolve blocks only solving by play; a reset can still set the solved state.
		if(doNotSolve)	{ return;}
		if(solved)		{ return;}
		
		bool row1Solved = (currentColumn1[0] == 0 && currentColumn1[1] == 0);
		bool row2Solved = (currentColumn2[0] == 1 && currentColumn2[1] == 1);
		bool row3Solved = (currentColumn3[0] == 2 && currentColumn3[1] == 2);
		
		if(row1Solved && row2Solved && row3Solved){ SetSolved(true);}
	}
	
	private void SetSolved(bool setCheckpoint)
	{
		solved = true;
		Logger.Info("SOLVED!");

		electric_Visual_Solved.SetActive(true);
		
		currentColumn1 = (int[])solvedColumn1.Clone();
		currentColumn2 = (int[])solvedColumn2.Clone();
		currentColumn3 = (int[])solvedColumn3.Clone();
		
		pool0 = 0;
		pool1 = 0;
		pool2 = 0;
		
		SetColorForRow(solvedColumn1, positionRow1);
		SetColorForRow(solvedColumn2, positionRow2);
		SetColorForRow(solvedColumn3, positionRow3);
		
		leverElevator.SetActive(true);
		leverElevatorFake.SetActive(false);
		
		checkpoint_Unsolved01.SetActive(false);
		checkpoint_Unsolved02.SetActive(false);
		checkpoint_Solved01.SetActive(true);
		
		// Resets pass false, so only a solve reached by play registers the solved checkpoint as
		// the player's spawn point.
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

		// Copies into the existing current arrays, so the start arrays keep their values across
		// moves.
		Array.Copy(startColumn1, 0, currentColumn1, 0, rows);
		Array.Copy(startColumn2, 0, currentColumn2, 0, rows);
		Array.Copy(startColumn3, 0, currentColumn3, 0, rows);

		UpdateCurrent();
		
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
		
		SetColorForRow(currentColumn1, positionRow1);
		SetColorForRow(currentColumn2, positionRow2);
		SetColorForRow(currentColumn3, positionRow3);
	}
	
	/// <summary>
	/// Swaps column 1's two cells, so {1,0} becomes {0,1}.
	/// </summary>
	internal void MoveRowDown_1()
	{
		if(solved) { return;}
		
		int currentPos = currentColumn1[0];
		currentColumn1[0] = currentColumn1[1];
		currentColumn1[1] = currentPos;
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}
	
	internal void MoveRowDown_2()
	{
		if(solved) { return;}

		int currentPos = currentColumn2[0];
		currentColumn2[0] = currentColumn2[1];
		currentColumn2[1] = currentPos;
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}
	
	internal void MoveRowDown_3()
	{
		if(solved) { return;}

		int currentPos = currentColumn3[0];
		currentColumn3[0] = currentColumn3[1];
		currentColumn3[1] = currentPos;
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}
	
	/// <summary>
	/// Rotates the index-0 cell of the three columns. With reverse, each column takes the next
	/// column's value and column 3 takes column 1's, so (1,1,2) becomes (1,2,1).
	/// </summary>
	internal void MoveRowLeft_1()
	{
		if(solved) { return;}

		int[] temp = new int[3];
		
		temp[0] = currentColumn1[0];
		temp[1] = currentColumn2[0];
		temp[2] = currentColumn3[0];
		
		if(reverse)
		{
			currentColumn1[0] = temp[1];
			currentColumn2[0] = temp[2];
			currentColumn3[0] = temp[0];
		}
		else
		{
			currentColumn1[0] = temp[2];
			currentColumn2[0] = temp[0];
			currentColumn3[0] = temp[1];
		}
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}
	
	/// <summary>
	/// Rotates the index-1 cells opposite to MoveRowLeft_1. With reverse, each column takes the
	/// previous column's value and column 1 takes column 3's.
	/// </summary>
	internal void MoveRowRight_2()
	{
		if(solved) { return;}

		int[] temp = new int[3];
		
		temp[0] = currentColumn1[1];
		temp[1] = currentColumn2[1];
		temp[2] = currentColumn3[1];
		
		if(reverse)
		{
			currentColumn1[1] = temp[2];
			currentColumn2[1] = temp[0];
			currentColumn3[1] = temp[1];
		}
		else
		{
			currentColumn1[1] = temp[1];
			currentColumn2[1] = temp[2];
			currentColumn3[1] = temp[0];
		}
		
		UpdateCurrent();
		CheckIfPuzzleIsSolved();
	}
	#endregion

	/// <summary>
	/// For each cell, moves the next unused object of that cell's color to the cell's slot.
	/// Overrunning a color array is caught and logged, and the later cells of that column stay
	/// unplaced.
	/// </summary>
	private void SetColorForRow(int[] rowColors, Vector3[] rowPositions)
	{
		try
		{
			for(int i = 0; i < rows; i++)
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
	/// While solved, toggles all the lights every 0.2 seconds.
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
		for(int i = 0; i < rows; i++)
		{
			color0[i].SetActive(visible);
			color1[i].SetActive(visible);
			color2[i].SetActive(visible);
		}
	}
}
