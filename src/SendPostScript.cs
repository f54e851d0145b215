/*
 * Posts experiment results as form data and reports the outcome in the static info string and the
 * log. sendData posts a single rating with the text "submit" field. sendFinalExperiment posts four
 * ratings and the device identifier, choosing the second endpoint when submit exceeds 1. Both hand
 * the request to a coroutine, so the component must stay active until the reply arrives.
 */
using UnityEngine;
using System.Collections;

public class SendPostScript : MonoBehaviour
{
	private string URL = "http://survey.example/experiments/experimentpost.php";
	private string URL2 = "http://survey.example/experiments/experimentpost2.php";
	/// <summary>
	/// Static, so it holds the result of the most recent finished request across all instances.
	/// </summary>
	public static string info = string.Empty;
	
	
	void OnGUI ()
	{
	}
	
	public void sendData (int seed, int experiment_id, int alg_type,int picked_gold, int end_time, int difficulty, int max_gold, bool showInfo) {
		WWWForm form = new WWWForm();
		form.AddField("submit", "submit");
		form.AddField("seed", seed);
		form.AddField("picked_gold", picked_gold);
		form.AddField("end_time", end_time);
		form.AddField("alg_type", alg_type);
		form.AddField("difficulty", difficulty);
		form.AddField("max_gold", max_gold);
		form.AddField("experiment_id", experiment_id);
		
		
		WWW www = new WWW(URL, form);
		StartCoroutine(WaitForRequest(www, showInfo));
	}
	
	public void sendFinalExperiment(int seed, int alg_type,int picked_gold, int end_time, int difficulty, int max_gold
	                                ,int rateDifficulty, int rateOrientation, int rateSinuosity, int rateEntertaining, bool showInfo, int submit) {
		WWWForm form = new WWWForm();
		form.AddField("submit", submit);
		form.AddField("seed", seed);
		form.AddField("picked_gold", picked_gold);
		form.AddField("end_time", end_time);
		form.AddField("alg_type", alg_type);
		form.AddField("difficulty", difficulty);
		form.AddField("max_gold", max_gold);
		form.AddField("rate_difficulty", rateDifficulty);
		form.AddField("rate_orientation", rateOrientation);
		form.AddField("rate_sinuosity", rateSinuosity);
		form.AddField("rate_entertaining", rateEntertaining);
		// This sends the platform's device identifier with every final submission.
		form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
		WWW www = null;
		// A submit of 0 or 1 goes to the first endpoint, and 2 or more to the second.
		if (submit>1) {
			www = new WWW(URL2, form);
		} else {
			www = new WWW(URL, form);
		}
		StartCoroutine(WaitForRequest(www, showInfo));
	}
	
	
	IEnumerator WaitForRequest(WWW www, bool showInfo)
	{
		// The coroutine resumes only once the request has finished, whether it succeeded or
		// failed.
		yield return www;
		if (showInfo) {
			// check for errors
			if (www.error == null) {
				info="OK";
				DebugInfo.normal("WWW Ok!: " + www.data);
			} else {
				// On failure, info holds the response body while the log gets the error text.
				info="WWW Error!: " + www.data;
				DebugInfo.normal("WWW Error: " + www.error);
			}    
		}
	}
}
