/*
 * Takes a rating from 1 to 10 from a text field and submits it with the run's seed, method, gold,
 * finish time and difficulty through a SendPostScript. Invalid input sets a warning that OnGUI
 * shows for HIDE_TIME seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RatingForm : MonoBehaviour {
	public Button sendRankingButton;
	public Button mainMenu;
	public InputField experiment_idField;
	private bool displayWarning;
	private static int MAIN_MENU = 0;
	/// <summary>
	/// Holds the Time.time at which the warning expires; -1 means none has been set.
	/// </summary>
	private float currentHideTime = -1;
	private static float HIDE_TIME = 5;
	// Use this for initialization
	void Start () {
		sendRankingButton.onClick.AddListener (() => onSendrankingButtonClick ());
		mainMenu.onClick.AddListener (() => loadLevel (MAIN_MENU));
	}
	
	
	private void loadLevel (int level) {
		Application.LoadLevel (level);
		
	}
	
	/// <summary>
	/// Text that is no number from 1 to 10 shows the warning and is not sent.
	/// </summary>
	private void onSendrankingButtonClick () {

		int ranking;
		try {
			ranking = int.Parse(experiment_idField.text);
		} catch (Exception e) {
			DebugInfo.error ("fail parsing: "+e);
			// The warning expires 5 seconds from now.
			currentHideTime = Time.time+HIDE_TIME;
			displayWarning = true;
			return;
		}
		// "11" parses but fails here and gets the same warning as text that is not a number.
		if (ranking < 1 || ranking > 10) {
			currentHideTime = Time.time+HIDE_TIME;
			displayWarning = true;
			return;
		}
		int seed =ActualGameInformation.getGameSeed ();
		int alg_type = ActualGameInformation.getMethod ();
		int picked_gold = ActualGameInformation.PLAYER.getGold ();
		int end_time = ActualGameInformation.getPlayerFinishTime ();
		int difficulty = ActualGameInformation.getDifficulty ();
		int max_gold = ActualGameInformation.PLAYER.getTotalNumberOfGolds ();
		// Each accepted click adds another SendPostScript to this object and sends one more
		// request.
		SendPostScript sendPost = gameObject.AddComponent<SendPostScript>();
		// The rating is sent as the experiment_id field.
		sendPost.sendData (seed, ranking, alg_type, picked_gold, end_time, difficulty, max_gold, true);
	}
	
	void OnGUI () {
		if (displayWarning) {
			// The warning shows for HIDE_TIME seconds after the rejected rating, then clears itself.
			if (Time.time <= currentHideTime && currentHideTime > 0) {
				RectTransform tbTransform = experiment_idField.GetComponent<RectTransform>();
				float x = tbTransform.position.x;
				float y = tbTransform.position.y;
				GUI.Label (new Rect (x-Screen.width/4, y, 400, 100), "Ranking has to be number 1-10");
			} else {
				displayWarning = false;
			}
		}
	}
}
