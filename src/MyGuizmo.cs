/*
 * Maps the chosen GuizmoType to the file name of an icon, stored in guizmoFileName.
 */
using UnityEngine;

public class MyGuizmo : MonoBehaviour
{
	public GuizmoType	guizmoType;
	string guizmoFileName;

    void MyInit()
    {
		// A type with no case here leaves guizmoFileName unchanged, which is null if it was never
		// set.
		switch (guizmoType)
		{
			case GuizmoType.Electricity:					guizmoFileName	= "IconElectricity.png"; break;
			case GuizmoType.ElectricityStart:				guizmoFileName	= "IconHandleYellow.png"; break;
			case GuizmoType.ElectricityEnd:					guizmoFileName	= "IconHandleOrange.png"; break;

			case GuizmoType.Handle:							guizmoFileName	= "IconHandle.png"; break;
			case GuizmoType.HandleLadder:					guizmoFileName	= "IconHandleLadder.png"; break;

			case GuizmoType.RopeGroup:						guizmoFileName	= "IconRopeGroup.png"; break;
			case GuizmoType.RopePointA:						guizmoFileName	= "IconRopePointA.png"; break;
			case GuizmoType.RopePointB:						guizmoFileName	= "IconRopePointB.png"; break;
		}
	}

}
