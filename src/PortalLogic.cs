/*
 * When the character controller runs into an object named Portal, records the time from that
 * object's TimeCounter as the finish time. It then sends the run's seed, method, gold, finish
 * time, difficulty and gold count through a newly added SendPostScript, and loads the scene at
 * build index RATING_MENU.
 */
using UnityEngine;

public class PortalLogic : MonoBehaviour {

	private static int RATING_MENU = 3;

	void OnControllerColliderHit(ControllerColliderHit hit) 
	{
		if (hit.gameObject.name.Equals ("Portal")) {
			GameObject timeCounterObject = GameObject.Find("Portal");
			TimeCounter tc = timeCounterObject.GetComponent("TimeCounter") as TimeCounter;
			int time = tc.getTimeInfo();
			ActualGameInformation.setPlayerFinishTime(time);

			int easy = -1;
			int medium = -1;
			int hard = -1;
			int expert = -1;

			int afSeed = ActualGameInformation.getGameSeed();
			int afMehtod = ActualGameInformation.getMethod();
			int gold = ActualGameInformation.PLAYER.getGold();
			// Reads back the time stored just above, so the store must stay before this read.
			int finishTime = ActualGameInformation.getPlayerFinishTime();
			int difficulty = ActualGameInformation.getDifficulty();
			int numberOfGolds = ActualGameInformation.PLAYER.getTotalNumberOfGolds();

			SendPostScript sendPostScript = gameObject.AddComponent<SendPostScript>();
			sendPostScript.sendFinalExperiment(
				afSeed,
				afMehtod,
				gold,
				finishTime,
				difficulty,
				numberOfGolds,
				easy,
				medium,
				hard,
				expert,
				true,
				2
				);

			 Application.LoadLevel(RATING_MENU);
				}
	}
}
