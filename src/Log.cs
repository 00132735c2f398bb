/// <summary>
/// The game's debug log, on the engine log.
/// </summary>
public class Log
{
	public static void Debug(string message)
	{
		UnityEngine.Debug.Log(message);
	}
}
