/*
 * Turns a difficulty button press into the stored difficulty 0, 1 or 2 in ActualGameInformation,
 * then loads build index 2, where play starts.
 */
using UnityEngine;
using UnityEngine.UI;
public class DifficultyMenuCanvas : MonoBehaviour {

	
	private static int PLAY_SCENE=2;
	public Button easy;
	public Button medium;
	public Button hard;

	private static int EASY_DIFF = 0;
	private static int MEDIUM_DIFF = 1;
	private static int HARD_DIFF = 2;
	// Use this for initialization
	void Start () {
		easy.onClick.AddListener (() => startLevelByDifficulty(EASY_DIFF));
		medium.onClick.AddListener (() => startLevelByDifficulty(MEDIUM_DIFF));
		hard.onClick.AddListener (() => startLevelByDifficulty(HARD_DIFF));
	}
	
	
	private void startLevelByDifficulty (int diff) {
		// The difficulty has to be stored before the load, because the next scene reads it from
		// static state.
		ActualGameInformation.setDifficulty (diff);
		loadNewLevel (PLAY_SCENE);
	}

	
	private void loadNewLevel(int level) {
		Application.LoadLevel (level);
	}
}
