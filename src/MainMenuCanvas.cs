/*
 * Wires the main menu. Play stores a generation method chosen at random when the scene starts,
 * then loads the difficulty scene; both settings buttons open the settings scene, and exit quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuCanvas : MonoBehaviour {
	
	public Button play;
	public Button settingsButton;
	public Button exitButton;
	public Button settings;
	/// <summary>
	/// Build indices for LoadLevel.
	/// </summary>
	private static int MAIN_MENU_SCENE=0;
	private static int DIFFICULTY_SCENE = 1;
	private static int PLAY_FIRST_METHOD = 0;
	private static int PLAY_SECOND_METHOD = 1;
	private static int PLAY_THIRD_METHOD = 2;
	private static int SETTING_SCENE = 4;
	
	// Use this for initialization
	void Start () {
		System.Random rand = new System.Random();
		// The upper bound is exclusive, so the method is 0, 1 or 2. It is fixed for this menu
		// visit and reused on every Play click.
		int randomMethod = rand.Next(0,3);
		play.onClick.AddListener (() => playOptionListenner(randomMethod));
		settingsButton.onClick.AddListener(() => loadNewLevel(SETTING_SCENE));
		exitButton.onClick.AddListener (() => Application.Quit());
		settings.onClick.AddListener (() => loadNewLevel(SETTING_SCENE));
		
		
	}
	
	private void playOptionListenner (int method) {
		ActualGameInformation.setMethod (method);
		loadNewLevel (DIFFICULTY_SCENE);		
	}
	
	private void loadNewLevel(int level) {
		Application.LoadLevel (level);
	}
	}
