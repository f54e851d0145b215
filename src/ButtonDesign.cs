/*
 * Runs the in-game HUD. The panel button pauses or resumes play by showing the pause panel and
 * setting Time.timeScale to 0 or 1. The panel's buttons reload a scene, quit, or toggle the radar,
 * and every GUI pass rewrites the gold and key counters from ActualGameInformation.PLAYER.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDesign : MonoBehaviour {
	public Button panelMenuButton;
	public RectTransform panel;
	public GUIStyle style;
	public Button restart;
	public Button menu;
	public Button quit;
	public Button map;
	public Text gold_info;
	
	public Text numberOfKeys;
	
	private bool showPanel;
	private static int MENU = 0;
	/// <summary>
	/// Build index 1 is also the scene MainMenuCanvas loads as its difficulty scene, so restart
	/// returns to the difficulty choice.
	/// </summary>
	private static int RESTART_LEVEL = 1;
	
	
	// Use this for initialization
	void Start () {
		panelMenuButton.onClick.AddListener(() => onPanelClickListener());
		
		// The panel starts hidden to match showPanel's default of false.
		panel.gameObject.SetActive (false);
		restart.onClick.AddListener(() => loadLevel(RESTART_LEVEL));
		menu.onClick.AddListener (() => loadLevel(MENU));
		quit.onClick.AddListener (()=>exitGame());
		map.onClick.AddListener (()=>setMapOnOff());
	}
	
	void OnGUI(){
		if (showPanel) {
			
			GUI.Label (new Rect (Screen.width / 2 , Screen.height / 2 , 0, 0), "Game is paused!", style);
		}
		// This runs on every GUI event, so the counters follow pickups without callbacks, and
		// PLAYER must exist before this scene draws; 3 of 12 gold shows "3/12".
		gold_info.text = ActualGameInformation.PLAYER.getGold ().ToString()+"/"+ActualGameInformation.PLAYER.getTotalNumberOfGolds ().ToString();
		numberOfKeys.text = ActualGameInformation.PLAYER.getNumberOfkeys ().ToString();
		
	}
	
	
	private void onPanelClickListener () {
		if (showPanel) {
			
			panel.gameObject.SetActive (false);
			showPanel = false;
			Time.timeScale = 1;
		} else {
			panel.gameObject.SetActive (true);
			showPanel = true;
			// A timeScale of 0 stops time-scaled movement and physics, while UI clicks still
			// arrive so the panel stays usable.
			Time.timeScale = 0;
		}
		
		
	}
	
	/// <summary>
	/// The clock runs again, so leaving from the paused panel does not freeze the loaded scene.
	/// </summary>
	private void loadLevel(int level) {
		Time.timeScale = 1;
		Application.LoadLevel (level);
		
	}
	
	private void exitGame () {
		Application.Quit ();
	}
	
	private void setMapOnOff () {
		// Found by name on each click, so the player object must be named exactly "Player" and
		// carry a Radar.
		GameObject player = GameObject.Find ("Player");
		Radar radar = player.GetComponent<Radar> ();
		if (radar.Show) {
			radar.Show = false;
		} else {
			radar.Show = true;
		}
		
		
		
	}
}
