/// <summary>
/// The switch for the triggers' log of what enters and leaves them.
/// </summary>
public static class TriggerListener
{
	internal static bool log;
}
