using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Synobex;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs each test as a new run of the program: the game, the engine stand-in and the start are
/// loaded afresh, so every static starts from its first value; the prefs go to a file of the
/// test's own; the start's scenes are registered.
/// </summary>
static class World
{
	static readonly string[] fresh = { "Game", "Stubs", "Start", "Game.Tests" };

	public static void Run(Action test, string prefsFile = null)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile ?? NewPrefsFile());
		var context = new Isolated();
		try {
			var world = context.LoadFromAssemblyName(new AssemblyName("Game.Tests")).GetType("World");
			world.GetMethod("Enter", BindingFlags.Static | BindingFlags.NonPublic)
				.Invoke(null, new object[] { test.Method.DeclaringType.FullName, test.Method.Name });
		} catch (TargetInvocationException e) {
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		} finally {
			context.Unload();
		}
	}

	public static string NewPrefsFile()
	{
		return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".prefs");
	}

	static void Enter(string type, string method)
	{
		EngineHost.Echo = false;
		Scenes.RegisterAll();
		var body = typeof(World).Assembly.GetType(type).GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		try {
			body.Invoke(null, null);
		} catch (TargetInvocationException e) {
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		Assert.True(EngineHost.Exceptions.Count == 0, string.Join("\n", EngineHost.Exceptions));
	}

	sealed class Isolated : AssemblyLoadContext
	{
		public Isolated() : base(true) { }
		protected override Assembly Load(AssemblyName name)
		{
			return fresh.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}
	}

	/// <summary>Builds objects as a scene load does: their fields are set before any Awake runs.</summary>
	public static void Build(Action builder)
	{
		var name = "Built_" + Guid.NewGuid().ToString("N");
		EngineHost.RegisterScene(name, builder);
		EngineHost.LoadScene(name);
	}

	/// <summary>The first level, built as the start builds it, with its player standing in Idle.</summary>
	public static EntityPlayer LoadLevel()
	{
		EngineHost.LoadScene(LevelName.Act1_Chapter1.ToString());
		var player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
		RunUntil(() => In(player, AIStateType_Player.Idle));
		return player;
	}

	public static bool In(EntityPlayer player, AIStateType_Player state)
	{
		return player.GetCurrentStateEnum() == state;
	}

	/// <summary>Runs frames until the condition holds, noting every state the player goes through.</summary>
	public static List<AIStateType_Player> Watch(EntityPlayer player, Func<bool> until, float seconds = 5)
	{
		return Watch(() => player.GetCurrentStateEnum(), until, seconds);
	}

	/// <summary>Runs frames until the condition holds, noting every state the creature goes through.</summary>
	public static List<T> Watch<T>(Func<T> state, Func<bool> until, float seconds)
	{
		var seen = new List<T> { state() };
		RunUntil(() => {
			if (!seen[seen.Count - 1].Equals(state())) seen.Add(state());
			return until();
		}, seconds);
		return seen;
	}

	/// <summary>Runs frames until the condition holds, failing after that much game time.</summary>
	public static void RunUntil(Func<bool> condition, float seconds = 10f)
	{
		for (float t = 0; t < seconds; t += EngineHost.FrameTime) {
			if (condition()) return;
			EngineHost.Frame();
		}
		Assert.True(condition(), "condition not met in " + seconds + " s of game time");
	}

	public static bool Logged(string text)
	{
		return EngineHost.Log.Any(l => l != null && l.Contains(text));
	}
}
