/*
 * Drives the rating scene through run clicks and field edits, then checks the post the local
 * survey server received, the status in SendPostScript.info, the drawn GUI text or the loaded
 * level. The constructor rewrites the static game state and empties the received posts before
 * loading level 3, so each test starts from the same values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RatingTests : Play
{
	public RatingTests()
	{
		ActualGameInformation.PLAYER = new Player();
		ActualGameInformation.PLAYER.addTotalGold(9);
		ActualGameInformation.PLAYER.addGold(4);
		ActualGameInformation.setGameSeed(1234);
		ActualGameInformation.setMethod(1);
		ActualGameInformation.setDifficulty(2);
		ActualGameInformation.setPlayerFinishTime(77);
		SendPostScript.info = "";
		lock (survey.received) survey.received.Clear();
		Engine.load(3);
	}

	[Fact]
	public void ANumberIsPostedWithTheRunsData()
	{
		run("set", "experiment_idField", "7");
		run("click", "sendRankingButton");
		framesUntil(() => SendPostScript.info != "");
		Assert.Equal("OK", SendPostScript.info);
		var post = Assert.Single(survey.received);
		Assert.Equal("/experiments/experimentpost.php", post.Key);
		// Each field comes from the constructor: picked_gold=4 from addGold, max_gold=9 from
		// addTotalGold and alg_type=1 from setMethod; only experiment_id comes from the typed
		// field, and the fields arrive in this fixed order.
		Assert.Equal("submit=submit seed=1234 picked_gold=4 end_time=77 alg_type=1 difficulty=2 max_gold=9 experiment_id=7",
			string.Join(" ", post.Value.Select(f => f.Key + "=" + f.Value)));
	}

	[Fact]
	public void TextThatIsNoNumberShowsTheWarningForFiveSecondsAndPostsNothing()
	{
		run("set", "experiment_idField", "seven");
		run("click", "sendRankingButton");
		Assert.Contains(GUI.drawn, d => d.text == "Ranking has to be number 1-10");
		// The warning is still shown after 95 frames and is gone 10 frames later.
		run("frames", "95");
		Assert.Contains(GUI.drawn, d => d.text == "Ranking has to be number 1-10");
		run("frames", "10");
		Assert.DoesNotContain(GUI.drawn, d => d.text == "Ranking has to be number 1-10");
		Assert.Empty(survey.received);
	}

	[Fact]
	public void AFailedPostIsReported()
	{
		int port = survey.port;
		survey.stop();
		try
		{
			run("set", "experiment_idField", "3");
			run("click", "sendRankingButton");
			framesUntil(() => SendPostScript.info != "");
			Assert.StartsWith("WWW Error!", SendPostScript.info);
		}
		finally
		{
			// The server is restarted on the same port so later tests can post again.
			survey = startSurvey(port);
		}
	}

	[Fact]
	public void MainMenuButtonReturnsToTheMenu()
	{
		run("click", "mainMenu");
		Assert.Equal(0, Application.loadedLevel);
	}
}
