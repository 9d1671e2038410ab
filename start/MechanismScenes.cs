using Synobex;
using UnityEngine;

/// <summary>
/// The mechanisms a level holds: ladders and ropes, levers, movable objects with their echoes and
/// transformer zones, jump-on platforms and tool-tips. Each is built inactive and woken whole, as a
/// scene's objects are, so its fields are set before its Awake.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// A ladder hanging from the point, as long as given: a trigger with its Top and Bottom handles
	/// (it makes its Width handle itself). A rope is a ladder that a RopeSwing swings about its top.
	/// </summary>
	public static Trigger_Ladder BuildLadder(Vector2 top, float length, bool rope = false)
	{
		var go = Inactive(rope ? "Rope" : "Ladder", top);
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		var ladder = go.AddComponent<Trigger_Ladder>();
		ladder.triggerType = TriggerType.OnEveryEnter;
		Child(go, "Top");
		Child(go, "Bottom").transform.localPosition = new Vector3(0, -length, 0);
		if (rope) {
			go.AddComponent<RopeSwing>();
		}
		go.SetActive(true);
		return ladder;
	}

	/// <summary>
	/// A lever standing on the ground at the point, with its one-second pull clip and the place the
	/// player's chest takes to pull it.
	/// </summary>
	public static Trigger_Lever BuildLever(Vector2 at, bool facingRight = true)
	{
		var go = Inactive("Lever", at);
		Box(go, new Vector2(.4f, 1f), true).offset = new Vector2(0, .5f);
		var lever = go.AddComponent<Trigger_Lever>();
		lever.triggerType = TriggerType.OnEveryEnter;
		lever.isFacingRight = facingRight;
		lever.leverAnim = go.AddComponent<Animation>();
		lever.leverAnim.clip = new AnimationClip { name = "Lever_Pull", length = 1f };
		lever.alignAt = Child(go, "AlignAt").transform;
		lever.alignAt.localPosition = new Vector3(facingRight ? -.3f : .3f, .5522995f, 0);
		go.SetActive(true);
		return lever;
	}

	/// <summary>
	/// An object the player can push and pull, on the Dynamic layer and tagged Movable: a crate left
	/// to physics, or a box moved by script (KinematicBox).
	/// </summary>
	public static MovableObject BuildMovable(Vector2 min, Vector2 max, MovableType type = MovableType.None)
	{
		var go = Inactive(type == MovableType.KinematicBox ? "KinematicBox" : "Crate", (min + max) / 2);
		go.layer = Globals.layer_Dynamic;
		go.tag = "Movable";
		go.AddComponent<Rigidbody2D>().isKinematic = type == MovableType.KinematicBox;
		go.AddComponent<BoxCollider2D>().size = max - min;
		var movable = go.AddComponent<MovableObject>();
		movable.movableType = type;
		go.SetActive(true);
		return movable;
	}

	/// <summary>Repeats the moves of one kinematic object on others, the other way where inverse.</summary>
	public static EchoMovements BuildEcho(MovableObject from, MovableObject[] to, bool[] inverse)
	{
		var go = Inactive("EchoMovements", from.transform.position);
		var echo = go.AddComponent<EchoMovements>();
		echo.from = from;
		echo.to = to;
		echo.inverse = inverse;
		go.SetActive(true);
		return echo;
	}

	/// <summary>
	/// A transformer zone of the given kind between two corners, acting only on the one collider
	/// when given. Its settings are read when something comes in.
	/// </summary>
	public static T BuildTransformer<T>(Vector2 min, Vector2 max, Collider2D onlyThisObject = null) where T : TransformerBase
	{
		var go = Inactive(typeof(T).Name, (min + max) / 2);
		Box(go, max - min, true);
		var transformer = go.AddComponent<T>();
		transformer.onlyThisObject = onlyThisObject;
		go.SetActive(true);
		return transformer;
	}

	/// <summary>
	/// A prop on the Dynamic layer left to physics, that a checkpoint reset puts back (ResetMe) and
	/// that sounds when it lands (AudioPlayOnGroundImpact).
	/// </summary>
	public static GameObject BuildProp(Vector2 min, Vector2 max)
	{
		var go = Inactive("Prop", (min + max) / 2);
		go.layer = Globals.layer_Dynamic;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>().size = max - min;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ResetMe>();
		go.AddComponent<AudioPlayOnGroundImpact>();
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// A platform the player sinks by jumping on it (or turns, by degrees, through an
	/// AnimReset_Rotate): a body moved by script between the corners, and above it the trigger the
	/// player falls through.
	/// </summary>
	public static Trigger_JumpOn BuildJumpOn(Vector2 min, Vector2 max, float[] distancesY, float[] speeds, int jumpToTrigger, bool rotate = false)
	{
		var go = Inactive("JumpOn", (min + max) / 2);
		go.layer = Globals.layer_Static;
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		go.AddComponent<BoxCollider2D>().size = max - min;
		Box(go, new Vector2(max.x - min.x, .5f), true).offset = new Vector2(0, (max.y - min.y) / 2 + .25f);
		var jumpOn = go.AddComponent<Trigger_JumpOn>();
		jumpOn.triggerType = TriggerType.OnEveryEnter;
		jumpOn.onlyUsePlayerYellowTrigger = true;
		jumpOn.distancesY = distancesY;
		jumpOn.speeds = speeds;
		jumpOn.jumpToTrigger = jumpToTrigger;
		if (rotate) {
			jumpOn.rotate = true;
			jumpOn.animResetRotate = go.AddComponent<AnimReset_Rotate>();
			jumpOn.animResetRotate.makeChilds = new Rigidbody2D[0];
		}
		go.SetActive(true);
		return jumpOn;
	}

	/// <summary>
	/// A tool-tip zone between two corners (ToolTip, ToolTip_Base or ToolTip_Jump) with its hints
	/// and device icons, hidden until the player comes in. A ToolTip speaks only while the watched
	/// collider is still where it was (the box to pull not pulled yet).
	/// </summary>
	public static T BuildToolTip<T>(Vector2 min, Vector2 max, Collider2D watched = null) where T : AResetMe
	{
		var go = Inactive(typeof(T).Name, (min + max) / 2);
		Box(go, max - min, true);
		var toolTip = go.AddComponent<T>();
		Fill(toolTip);
		var tip = toolTip as ToolTip;
		if (tip && watched) {
			tip.testCollider.transform.position = watched.bounds.center;
			tip.testCollider.testMe = watched;
			tip.testCollider.layerMask = Physics2D.AllLayers;
		}
		go.SetActive(true);
		return toolTip;
	}

	/// <summary>The zone where the given collider, coming in, tells the tool-tip it was understood.</summary>
	public static ToolTip_Complete BuildToolTipComplete(Vector2 min, Vector2 max, ToolTip toolTip, Collider2D trigger)
	{
		var go = Inactive("ToolTip_Complete", (min + max) / 2);
		Box(go, max - min, true);
		var complete = go.AddComponent<ToolTip_Complete>();
		complete.toolTip = toolTip;
		complete.trigger = trigger;
		go.SetActive(true);
		return complete;
	}
}
