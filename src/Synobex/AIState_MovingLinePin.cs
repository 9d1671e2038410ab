/*
 * Line pin game over. From the chest, a ray along the touched collider's down axis finds ground.
 * From that point a random zigzag path of 6 to 8 corners is built, alternating upward legs with
 * diagonal sideways legs that avoid static geometry. The path is resampled into dense offsets and
 * drawn as a Vectrosity line under the collider's parent, growing over timeToDraw with a tapering
 * width. Once the growing tip is farther from the ground point than the chest was, the body is
 * pinned to a tracker that follows the tip, and the camera follows the tracker.
 */
namespace Synobex
{
  using System;
  using UnityEngine;
  using Vectrosity;

  internal class AIState_MovingLinePin : AIState_GameOver
  {
    private Color lineColor = new Color(0.96f, 0.66f, 0.19f);

    /// <summary>
    /// Diagonal offsets added to the collider's right and left axes to get the two sideways
    /// directions.
    /// </summary>
    private readonly Vector3 deg45Left = new Vector3(-0.5f, 0.5f, 0);
    private readonly Vector3 deg45Right = new Vector3(0.5f, 0.5f, 0);

    /// <summary>
    /// This is the chest-to-ground distance; pinning happens once the tip passes it.
    /// </summary>
    private float distanceToPin;
    /// <summary>
    /// These are the collider's up and right axes at entry, and every leg is built from them.
    /// </summary>
    private Vector3 rayDirecitonUp;
    private Vector3 rayDirecitonRight;

    /// <summary>
    /// These budgets shrink by a factor of 0.6 to 0.8 before each leg of their kind.
    /// </summary>
    private float remainingDistanceUp;
    private float remainingDistanceSide;

    /// <summary>
    /// Path corners in world space, with index 0 being the ground point.
    /// </summary>
    private Vector3[] linePoints;
    /// <summary>
    /// Length of the leg ending at each index; entry 0 is 0.
    /// </summary>
    private float[] lineDistance;
    /// <summary>
    /// Dense points stored as offsets from linePoints[0], read in track01's space.
    /// </summary>
    private Vector3[] linePointsDense;
    private VectorLine myLine;

    /// <summary>
    /// Count of dense points, which is also the line's length in points.
    /// </summary>
    private int totalDensity;
    private float timeToDraw;
    private bool animationDone;
    private bool pinnedChest;
    /// <summary>
    /// Follows the drawn tip; the body is pinned to it and the camera targets it.
    /// </summary>
    private GameObject pinTracker;
    /// <summary>
    /// debug takes track01's rotation so that debug2, its child, is turned by that rotation.
    /// </summary>
    private Transform debug;
    private Transform debug2;

    /// <summary>
    /// track01 sits at the ground point under the collider's parent and serves as the line's draw
    /// transform.
    /// </summary>
    private Transform track01;
    private Transform track02;
    private bool isLineExist;
    /// <summary>
    /// Together with dalayCounter, this keeps the line hidden for the first LateUpdate call after
    /// entry.
    /// </summary>
    private bool delayDraw;
    private int dalayCounter;

    internal AIState_MovingLinePin(EntityPlayer player) : base(player, AIStateType_Player.GameOver_LinePin)
    {
      // The helper objects are created once per state instance and reused on every entry.
      pinTracker = new GameObject("_MovingLinePinTracker");
      track01 = new GameObject("_MovingLineTrack01").transform;
      track02 = new GameObject("_MovingLineTrack02").transform;
      track02.SetParent(track01);
      debug = new GameObject("_MovingLine_Debug").transform;
      debug2 = new GameObject("_MovingLine_Debug2").transform;
      debug2.SetParent(debug);
    }

    private void CreateLine()
    {
      // An existing line is resized and refilled rather than rebuilt, so one VectorLine is kept
      // across entries.
      if (isLineExist)
      {
        myLine.Resize(linePointsDense.Length);

        for (int i = 0; i < linePointsDense.Length; i++)
        {
          myLine.points3[i] = linePointsDense[i];
          myLine.SetColor(lineColor, i);
        }
      }
      else
      {
        // The first line starts inactive with drawEnd at 0, so nothing shows until LateUpdate
        // activates it.
        myLine = new VectorLine("GameOver_LinePin", linePointsDense, null, 2f, LineType.Continuous, Joins.Weld);
        myLine.active = false;
        myLine.smoothColor = false;
        myLine.SetColor(lineColor);
        myLine.drawTransform = track01;
        myLine.maxWeldDistance = 25;
        isLineExist = true;

        myLine.drawStart = 0;
        myLine.drawEnd = 0;
        myLine.Draw3D();
      }
    }

    private void CreateNewPath(Collider2D collider)
    {
      rayDirecitonUp = collider.transform.up;
      rayDirecitonRight = collider.transform.right;

      Vector3 startPoint = physic.GetChestPosition();

      // The ray runs 10 units, against the static layer, opposite the collider's up.
      RaycastHit2D hit = Physics2D.Raycast(startPoint, -rayDirecitonUp, 10f, Globals.layerInt_Static);

      if (hit.collider == null)
      {
        Logger.Error("No ground detected for Game Over State: " + ID);
        this.fsm.ChangeState(AIStateType_Player.GameOver_Ragdoll);
        return;
      }


      Vector3 endPoint = (Vector3)hit.point + (-rayDirecitonUp * 0.2f); // Smack it a little bit;

      distanceToPin = Vector2.Distance(startPoint, endPoint);

      // Random.Range with int arguments excludes the upper bound, so the path has 6, 7 or 8
      // corners.
      int segments = UnityEngine.Random.Range(6, 9);


      linePoints = new Vector3[segments];
      linePoints[0] = endPoint;

      lineDistance = new float[segments];
      lineDistance[0] = 0;

      remainingDistanceUp = UnityEngine.Random.Range(3f, 6f);
      remainingDistanceSide = UnityEngine.Random.Range(2f, 3f);

      int i = 1;

      // Odd indices go up and even ones go sideways, so with 7 corners the legs run up, side, up,
      // side, up, side.
      while (i < segments)
      {
        GoUp(i);
        i++;

        if (i < segments)
        {
          TurnLeftOrRight(i);
          i++;
        }
      }

      // Create Precision
      float density = 0.1f;
      totalDensity = 0;

      // Each leg yields floor(length / 0.1) points, e.g. a 3.5 leg gives 35; a zero-length leg
      // yields none.
      for (i = 1; i < segments; i++)
      {
        int mySegs = (int)(lineDistance[i] / density);
        totalDensity += mySegs;
      }

      linePointsDense = new Vector3[totalDensity];

      int tracker = 0;

      for (i = 1; i < segments; i++)
      {
        int mySegs = (int)(lineDistance[i] / density);
        for (int id = 0; id < mySegs; id++)
        {
          // t stops short of 1, so each leg's end comes from the next leg's start and the final
          // corner itself is left out.
          float t = (float)id / (float)mySegs;
          linePointsDense[tracker] = Vector3.Lerp(linePoints[i - 1], linePoints[i], t) - linePoints[0];
          tracker++;
        }
      }

      // For example, 7 corners at 0.18 each give 1.26 s to draw, so the respawn delay becomes 2.26
      // s, replacing the base default set earlier in OnEnter.
      timeToDraw = segments * UnityEngine.Random.Range(0.15f, 0.2f);
      animationDone = false;

      this.respawnDelay = timeToDraw + 1;
    }

    private void UpdateTrackers(Collider2D collider)
    {
      // The dense points are unscaled world offsets, so a parent scale other than one would
      // stretch the drawn line; this case is only logged.
      if (collider.transform.parent.localScale != Vector3.one)
      {
        Logger.Error("FIX SCALING to 111 for : " + collider.transform.parent.name);
      }

      // SetParent keeps the world pose, so track01 stays unrotated at the ground point while it
      // now moves with the collider's parent.
      track01.SetParent(collider.transform.parent);
      track01.position = linePoints[0];
      track02.localPosition = Vector3.up;
      track02.localEulerAngles = Vector3.zero;
    }

    protected override void OnEnter()
    {
      base.OnEnter();

      if (PassedObj == null)
      {
        Logger.Error("No collider passed!");
        this.fsm.ChangeState(AIStateType_Player.GameOver_Ragdoll);
        return;
      }

      Collider2D col2D = (Collider2D)PassedObj;

      // Zeroed before reparenting so that the dense offsets, taken along world axes, line up with
      // track01's local axes.
      track01.eulerAngles = Vector3.zero;

      CreateNewPath(col2D);
      // With no ground the path is not built and the state is already left for the ragdoll.
      if (fsm.GetCurrentState() != this)
      {
        return;
      }
      UpdateTrackers(col2D);

      CreateLine();

      pinnedChest = false;

      delayDraw = true;

      dalayCounter = 0;
    }

    protected override void PlayGameOverRobotAudio()
    {
      audioObj = AudioBridge.PlayFx(AudioEnvironment.T09_LinePin_Activation_Long);
    }


    private void UpResLine(int segmentDensity)
    {
    }

    private void UpdateWidth(int segments)
    {
      float maxWidth = 5;
      float minWidth = 0.01f;

      // Width tapers linearly from 5 at the first point to 0.01 at the given count, e.g. with 40
      // the point at index 20 gets about 2.5; the loop also stops at totalDensity.
      for (int i = 0; i < segments && i < totalDensity; i++)
      {
        float t = (float)i / (float)segments;
        float width = Mathf.Lerp(maxWidth, minWidth, t);

        myLine.SetWidth(width, i);
      }

      myLine.smoothWidth = true;

      myLine.capLength = minWidth;
    }

    private void TurnLeftOrRight(int currentIndex)
    {
      remainingDistanceSide *= UnityEngine.Random.Range(0.6f, 0.8f);

      // Adding the 45° offsets gives up-right and up-left directions. They are not normalized, so
      // a leg runs longer than its budget; lineDistance is measured from the points themselves.
      Vector3 direction1 = rayDirecitonRight + deg45Right;
      Vector3 direction2 = -rayDirecitonRight + deg45Left;

      Vector3 dir = (UnityEngine.Random.value > 0.5f) ? direction1 : direction2;

      // The full budget is tried first, then half; if both fail, the corner repeats the previous
      // one and the leg has zero length.
      if (!TryToGoThere(remainingDistanceSide, currentIndex, dir))
      {
        if (!TryToGoThere(remainingDistanceSide / 2, currentIndex, dir))
        {
          linePoints[currentIndex] = linePoints[currentIndex - 1];
          lineDistance[currentIndex] = 0;
        }
      }

      Debug.DrawLine(linePoints[currentIndex], linePoints[currentIndex - 1], Color.magenta);
    }

    private bool TryToGoThere(float distance, int currentIndex, Vector3 rayDirection)
    {
      // The probe reaches 0.3 beyond the leg's length.
      RaycastHit2D hit = Physics2D.Raycast(linePoints[currentIndex - 1], rayDirection, distance + 0.3f, Globals.layer_Static);

      if (hit.collider != null)
      {
        Debug.DrawLine(linePoints[currentIndex - 1], hit.point, Color.magenta);

        // When blocked, the whole vector is negated, so the fallback heads down toward the other
        // side. False is returned only when both ways are blocked.
        rayDirection = -rayDirection;

        hit = Physics2D.Raycast(linePoints[currentIndex - 1], rayDirection, distance + 0.3f, Globals.layer_Static);
        if (hit.collider != null)
        {
          Debug.DrawLine(linePoints[currentIndex - 1], hit.point, Color.magenta);
          return false;
        }
      }

      linePoints[currentIndex] = linePoints[currentIndex - 1] + (rayDirection * distance);
      lineDistance[currentIndex] = Vector3.Distance(linePoints[currentIndex], linePoints[currentIndex - 1]);

      return true;
    }

    private void GoUp(int currentIndex)
    {
      // For example, a budget of 5 scaled by 0.7 gives a 3.5 leg, and the next up leg is shorter
      // again.
      remainingDistanceUp *= UnityEngine.Random.Range(0.6f, 0.8f);

      linePoints[currentIndex] = linePoints[currentIndex - 1] + (rayDirecitonUp * remainingDistanceUp);
      lineDistance[currentIndex] = remainingDistanceUp;
      Debug.DrawLine(linePoints[currentIndex], linePoints[currentIndex - 1], Color.yellow);
    }

    protected override void OnExit()
    {
      base.OnExit();

      // No line yet when the first entry is left at once for the ragdoll.
      if (isLineExist)
      {
        this.myLine.active = false;
      }
      // The camera alt target set at pin time is cleared, even when no pin took place.
      SmoothCamera2DXtremeLiteRad sc = GoRegistry.Find(RegisterUniqueTag.MAINCAMERA).GetComponent<SmoothCamera2DXtremeLiteRad>();

      sc.RemoveAltTarget();
    }

    internal override void Update()
    {
      base.Update();
      UpdateLineDrawing();
    }

    private void UpdateLineDrawing()
    {
      if (!isLineExist)
      {
        return;
      }

      float percentDone;
      if (!animationDone)
      {
        // The fraction of timeToDraw that has elapsed since entry.
        percentDone = ((Time.time - TimeEnteredState)) / (timeToDraw);

        int drawEnd;

        if (percentDone >= 1)
        {
          percentDone = 1f;
          animationDone = true;

          drawEnd = totalDensity + 2;
        }
        else
        {
          // Two points ahead of the proportional count, e.g. 120 points at 50% gives 62. drawEnd
          // on the line is clamped to the last index, while the width pass gets the unclamped
          // count.
          drawEnd = (int)(percentDone * totalDensity) + 2;
        }

        myLine.drawEnd = Math.Min(drawEnd, totalDensity - 1);
        UpdateWidth(drawEnd);
      }
      else
      {
        percentDone = 1f;
      }

      Vector3 dot = myLine.GetPoint3D01(percentDone);

      // debug is reset to no rotation before debug2 is placed at the point, then turned to
      // track01's angles, which swings debug2 around track01's position by that rotation.
      debug.localEulerAngles = Vector3.zero;
      debug.position = track01.position;
      debug2.position = dot;
      debug.localEulerAngles = track01.eulerAngles;

      pinTracker.transform.position = debug2.position;

      if (!pinnedChest)
      {
        float distance = Vector3.Distance(track01.position, debug2.position);

        // This fires once, when the tip is farther from the ground point than the chest was at
        // entry.
        if (distance > distanceToPin)
        {
          // The chest is moved onto the tracker before physics are removed and the body parts are
          // pinned to it.
          physic.MoveChestRigidBody(pinTracker.transform.position);
          pinnedChest = true;
          RemovePhysics();

          player.bodyParts.Pin(pinTracker.transform);

          SmoothCamera2DXtremeLiteRad sc = GoRegistry.Find(RegisterUniqueTag.MAINCAMERA).GetComponent<SmoothCamera2DXtremeLiteRad>();

          sc.SetAltTarget(pinTracker.transform);
        }
      }
      else
      {
        // After pinning, the pin follows the tracker on every Update.
        player.bodyParts.UpdatePinPosition();
      }
    }

    internal override void LateUpdate()
    {
      base.LateUpdate();

      if (!isLineExist)
      {
        return;
      }

      if (delayDraw)
      {
        dalayCounter++;
        // The counter passes 1 on the second LateUpdate after entry, and the line shows from then
        // on; Draw3D runs on every call.
        if (dalayCounter > 1)
        {
          delayDraw = false;
          myLine.active = true;
        }
      }

      myLine.Draw3D();
    }
  }
}
