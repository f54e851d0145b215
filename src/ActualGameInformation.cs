/// <summary>
/// What the scenes hand on to each other for one run: the player, the drawn method, the chosen
/// difficulty, the level's seed and the finish time.
/// </summary>
public static class ActualGameInformation {

	public static Player PLAYER;
	private static int method;
	private static int difficulty;
	private static int gameSeed;
	private static int playerFinishTime;

	public static int getMethod() {
		return method;
	}

	public static void setMethod(int method) {
		ActualGameInformation.method = method;
	}

	public static int getDifficulty() {
		return difficulty;
	}

	public static void setDifficulty(int difficulty) {
		ActualGameInformation.difficulty = difficulty;
	}

	public static int getGameSeed() {
		return gameSeed;
	}

	public static void setGameSeed(int gameSeed) {
		ActualGameInformation.gameSeed = gameSeed;
	}

	public static int getPlayerFinishTime() {
		return playerFinishTime;
	}

	public static void setPlayerFinishTime(int playerFinishTime) {
		ActualGameInformation.playerFinishTime = playerFinishTime;
	}
}
