/// <summary>
/// Choices and counters that outlive a scene load.
/// </summary>
public static class gameplay
{
	// Index of the chosen player model in ActivePlayers.playerModels.
	public static int count;
	// ShowFailed alternates the failed and skip panels on it.
	public static int skipCount;
	// Set when a level is won and the next one is on its way.
	public static bool startCrazyLevel;
}
