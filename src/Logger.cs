using UnityEngine;

/// <summary>
/// The game's log: each line goes to the engine's console.
/// </summary>
public static class Logger
{
	public static void Info(string message)
	{
		Debug.Log(message);
	}

	public static void Warning(string message)
	{
		Debug.LogWarning(message);
	}

	public static void Error(string message)
	{
		Debug.LogError(message);
	}
}
