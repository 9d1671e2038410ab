using System;
using System.Collections.Generic;
using System.Linq;
using Synobex;
using UnityEngine;
using Xunit;

public class MechanismTests
{
	static EntityPlayer LoadLevel()
	{
		EngineHost.LoadScene(LevelName.Act1_Chapter1.ToString());
		var player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle);
		return player;
	}

	static List<AIStateType_Player> Watch(EntityPlayer player, Func<bool> until, float seconds = 5)
	{
		var seen = new List<AIStateType_Player> { player.GetCurrentStateEnum() };
		World.RunUntil(() => {
			var state = player.GetCurrentStateEnum();
			if (seen[seen.Count - 1] != state) seen.Add(state);
			return until();
		}, seconds);
		return seen;
	}

	static bool In(EntityPlayer player, AIStateType_Player state) { return player.GetCurrentStateEnum() == state; }

	static void Dump(EntityPlayer p, string tag)
	{
		Console.WriteLine(tag + " t=" + Time.time + " state=" + p.GetCurrentStateEnum() + " pos=" + p.transform.position + " chest=" + p.chest.position + " v=" + p.physic.Velocity);
	}

	[Fact]
	public void Ladder() { World.Run(LadderBody); }
	static void LadderBody()
	{
		var player = LoadLevel();
		var ladder = Scenes.BuildLadder(new Vector2(3, 4), 4);
		Input.Press(KeyCode.RightArrow);
		for (int i = 0; i < 60 && !player.IsInLadder(); i++) { EngineHost.Frame(); }
		Dump(player, "in ladder");
		Input.Press(KeyCode.Space);
		var seen = Watch(player, () => In(player, AIStateType_Player.Ladder_Idle), 2);
		Input.Release(KeyCode.Space);
		Input.Release(KeyCode.RightArrow);
		Console.WriteLine(string.Join(",", seen));
		Dump(player, "on ladder");
		Input.Press(KeyCode.UpArrow);
		for (int i = 0; i < 10; i++) { EngineHost.Run(0.2f); Dump(player, "up"); }
		Input.Release(KeyCode.UpArrow);
		Input.Press(KeyCode.DownArrow);
		for (int i = 0; i < 5; i++) { EngineHost.Run(0.2f); Dump(player, "down"); }
		Input.Release(KeyCode.DownArrow);
		Input.Press(KeyCode.RightArrow);
		Input.Press(KeyCode.Space);
		for (int i = 0; i < 10; i++) { EngineHost.Run(0.1f); Dump(player, "jump"); }
		Input.Release(KeyCode.Space);
		Input.Release(KeyCode.RightArrow);
		foreach (var l in EngineHost.Log) Console.WriteLine("LOG " + l);
	}

	[Fact]
	public void Rope() { World.Run(RopeBody); }
	static void RopeBody()
	{
		var player = LoadLevel();
		var rope = Scenes.BuildLadder(new Vector2(4, 5), 4, true);
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.5f, 3);
		Input.Press(KeyCode.Space);
		EngineHost.Run(0.1f);
		Input.Release(KeyCode.Space);
		EngineHost.Run(0.1f);
		Input.Press(KeyCode.Space);
		for (int i = 0; i < 40; i++) { EngineHost.Run(0.05f); Dump(player, "fly"); Console.WriteLine("  rope z=" + rope.transform.eulerAngles.z + " E=" + rope.ropeSwing.Energy); if (In(player, AIStateType_Player.Ladder_Idle)) break; }
		Input.Release(KeyCode.Space);
		for (int i = 0; i < 30; i++) { EngineHost.Run(0.1f); Dump(player, "swing"); Console.WriteLine("  rope z=" + rope.transform.eulerAngles.z + " E=" + rope.ropeSwing.Energy + " right=" + rope.ropeSwing.IsGoingRight); }
		Input.Press(KeyCode.Space);
		for (int i = 0; i < 10; i++) { EngineHost.Run(0.1f); Dump(player, "jump"); }
		foreach (var l in EngineHost.Log) Console.WriteLine("LOG " + l);
	}

	[Fact]
	public void Ledge() { World.Run(LedgeBody); }
	static void LedgeBody()
	{
		var player = LoadLevel();
		var wall = Scenes.Block(new Vector2(3, 0), new Vector2(6, 1.8f));
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.7f, 3);
		Dump(player, "stand");
		Input.Press(KeyCode.Space);
		for (int i = 0; i < 30; i++) { EngineHost.Run(0.05f); Dump(player, "jump"); Console.WriteLine("  hand=" + player.fullBodyBipedIK.solver.leftHandEffector.position + " w=" + player.fullBodyBipedIK.solver.leftHandEffector.positionWeight + " hinge=" + player.ledgeHinge.GetComponent<HingeJoint2D>().enabled); }
		Input.Release(KeyCode.Space);
		Input.Press(KeyCode.UpArrow);
		for (int i = 0; i < 20; i++) { EngineHost.Run(0.05f); Dump(player, "climb"); Console.WriteLine("  hand=" + player.fullBodyBipedIK.solver.leftHandEffector.position + " w=" + player.fullBodyBipedIK.solver.leftHandEffector.positionWeight+ " hinge=" + player.ledgeHinge.GetComponent<HingeJoint2D>().enabled); }
		Input.Release(KeyCode.UpArrow);
		foreach (var l in EngineHost.Log) Console.WriteLine("LOG " + l);
	}

	[Fact]
	public void Lever() { World.Run(LeverBody); }
	static void LeverBody()
	{
		var player = LoadLevel();
		var lever = Scenes.BuildLever(new Vector2(3, 0));
		int fired = 0;
		lever.TriggerEnter += () => { fired++; Console.WriteLine("FIRED at " + Time.time); };
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.4f, 3);
		Input.Release(KeyCode.RightArrow);
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 3);
		Dump(player, "stand");
		Input.Press(KeyCode.LeftShift);
		for (int i = 0; i < 30; i++) { EngineHost.Run(0.05f); Dump(player, "pull"); Console.WriteLine("  anim=" + lever.leverAnim.isPlaying + " sounds=" + string.Join(",", UnityEngine.Object.FindObjectsOfType<AudioSpawn>().Where(a => a.IsActive).Select(a => a.name))); }
		Input.Release(KeyCode.LeftShift);
		foreach (var l in EngineHost.Log) Console.WriteLine("LOG " + l);
	}

	[Fact]
	public void Push() { World.Run(PushBody); }
	static void PushBody()
	{
		var player = LoadLevel();
		var crate = Scenes.BuildMovable(new Vector2(3, 0), new Vector2(4, 1));
		var box = Scenes.BuildMovable(new Vector2(-5, 0), new Vector2(-4, 1), MovableType.KinematicBox);
		var other = Scenes.BuildMovable(new Vector2(-9, 2), new Vector2(-8, 3), MovableType.KinematicBox);
		Scenes.BuildEcho(box, new[] { other }, new[] { true });
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.7f, 3);
		Dump(player, "at crate"); Console.WriteLine(" crate=" + crate.transform.position);
		Input.Press(KeyCode.LeftShift);
		for (int i = 0; i < 10; i++) { EngineHost.Run(0.1f); Dump(player, "push"); Console.WriteLine("  crate=" + crate.transform.position); }
		Input.Release(KeyCode.RightArrow);
		Input.Press(KeyCode.LeftArrow);
		for (int i = 0; i < 10; i++) { EngineHost.Run(0.1f); Dump(player, "pull"); Console.WriteLine("  crate=" + crate.transform.position); }
		Input.Release(KeyCode.LeftShift);
		for (int i = 0; i < 30; i++) { EngineHost.Run(0.1f); Dump(player, "left"); Console.WriteLine("  crate=" + crate.transform.position + " box=" + box.transform.position + " other=" + other.transform.position); }
		Input.Press(KeyCode.LeftShift);
		Input.Press(KeyCode.RightArrow);
		Input.Release(KeyCode.LeftArrow);
		for (int i = 0; i < 10; i++) { EngineHost.Run(0.1f); Dump(player, "pullbox"); Console.WriteLine("  box=" + box.transform.position + " other=" + other.transform.position); }
		foreach (var l in EngineHost.Log) Console.WriteLine("LOG " + l);
	}

	[Fact]
	public void JumpOn() { World.Run(JumpOnBody); }
	static void JumpOnBody()
	{
		var player = LoadLevel();
		var pf = Scenes.BuildJumpOn(new Vector2(-1, -0.5f), new Vector2(1, 0.5f), new[] { .5f, .5f }, new[] { .3f, .3f }, 2);
		pf.triggerOnLastAnimEnd = true;
		int fired = 0;
		pf.TriggerEnter += () => { fired++; Console.WriteLine("FIRED at " + Time.time); };
		player.transform.position = new Vector3(0, 3, 0);
		for (int i = 0; i < 30; i++) { EngineHost.Run(0.05f); Dump(player, "drop"); Console.WriteLine("  pf=" + pf.transform.position); }
		Input.Press(KeyCode.Space);
		for (int i = 0; i < 40; i++) { EngineHost.Run(0.05f); Dump(player, "jump"); Console.WriteLine("  pf=" + pf.transform.position); }
		Input.Release(KeyCode.Space);
		Console.WriteLine("fired=" + fired);
		foreach (var l in EngineHost.Log) Console.WriteLine("LOG " + l);
	}

	[Fact]
	public void Tip() { World.Run(TipBody); }
	static void TipBody()
	{
		var player = LoadLevel();
		var crate = Scenes.BuildMovable(new Vector2(3, 0), new Vector2(4, 1));
		var tip = Scenes.BuildToolTip<ToolTip>(new Vector2(2, 0), new Vector2(3, 2), crate.GetComponent<Collider2D>());
		var done = Scenes.BuildToolTipComplete(new Vector2(6, 0), new Vector2(7, 2), tip, crate.GetComponent<Collider2D>());
		Func<string> st = () => "grab=" + tip.grab.activeSelf + " pull=" + tip.pull.activeSelf + " win=" + tip.button_Windows.activeSelf + " xbox=" + tip.button_Xbox.activeSelf + " ps=" + tip.button_Ps3.activeSelf + " size=" + tip.GetComponent<BoxCollider2D>().size + " und=" + tip.isActionUnderstood;
		Input.Press(KeyCode.RightArrow);
		for (int i = 0; i < 20; i++) { EngineHost.Run(0.05f); Dump(player, "walk"); Console.WriteLine("  " + st()); }
		Input.Press(KeyCode.LeftShift);
		for (int i = 0; i < 30; i++) { EngineHost.Run(0.1f); Dump(player, "push"); Console.WriteLine("  " + st() + " crate=" + crate.transform.position); }
		Input.Release(KeyCode.LeftShift);
		Input.Release(KeyCode.RightArrow);
		foreach (var l in EngineHost.Log) Console.WriteLine("LOG " + l);
	}
}
