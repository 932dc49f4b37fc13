/*
 * Ends a seeded Normal game, then writes score and bonus into PlayerStatus before tapping Result,
 * so totals, records, ranking reports, ads, sharing and the exit buttons are checked with chosen
 * numbers.
 */
using System;
using Xunit;

public class ResultTests : Session
{
	// Seed 14 ends a Normal game on its first wave with no score.
	string ToResult(int score, int bonus, int seed = 1)
	{
		Run("seed 14; " + Normal + "; wait 2");
		PlayerStatus.score = score;
		PlayerStatus.bonus = bonus;
		// The seed is set after the game has ended, so it steers only the result screen's random
		// choices, such as whether an interstitial shows.
		return Run("seed " + seed + "; tap Result; wait 0.1; show");
	}

	[Fact]
	public void NewBestIsTotalledKeptAndReportedButATieIsNoRecord()
	{
		string output = ToResult(60, 10);
		Assert.Contains("bgm result", output);
		// Score 60 and bonus 10 total 6500; with no earlier best this is a new record and is
		// reported to the ranking.
		Assert.Contains("BestScore: 6500\nScore: 6500\nnewRecord: New record", output);
		Assert.Contains("TrofiMessage(Clone): Total over 5000", output);
		Assert.Contains("score 6500 reported to NormalRanking", output);
		Assert.Contains("TitleLogo at 0 8.5", Run("wait 0.5; show TitleLogo"));
		Run("tap Title");
		// The same total again only equals the kept best, so it is neither a record nor reported.
		output = ToResult(60, 10);
		Assert.Contains("BestScore: 6500\nScore: 6500", output);
		Assert.DoesNotContain("newRecord", output);
		Assert.DoesNotContain("reported", output);
	}

	[Fact]
	public void BestScoreSurvivesARestart()
	{
		Assert.Contains("BestScore: 400", Run("seed 9; " + Normal + "; wait 14; tap Result; show"));
		Restart();
		// Restart zeroes bestScore in memory, so the 400 here can only come from the data folder.
		Assert.Contains("BestScore: 400\nScore: 0", ToResult(0, 0));
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(4, 1)]
	public void InterstitialShowsAboutOneResultInFive(int seed, int ads)
	{
		Assert.Equal(ads, Count(ToResult(1, 0, seed), "ad: interstitial"));
	}

	[Theory]
	[InlineData("Title", 0)]
	[InlineData("Retry", 1)]
	public void ButtonLoadsItsLevel(string button, int level)
	{
		ToResult(1, 0);
		Assert.Contains("level " + level + " loaded", Run("tap " + button));
	}

	[Theory]
	[InlineData("ja_JP.UTF-8", " 150スコアを獲得しました。 ")]
	[InlineData("en_US.UTF-8", "share Twitter: 150scores were recorded by the [#")]
	public void TweetSharesTheScreenshotInTheSystemLanguage(string language, string message)
	{
		string saved = Environment.GetEnvironmentVariable("LANG");
		Environment.SetEnvironmentVariable("LANG", language);
		ToResult(1, 1);
		string output = Run("tap tweet");
		Environment.SetEnvironmentVariable("LANG", saved);
		Assert.Contains("screenshot " + data + "/image.png\nshare Twitter: ", output);
		Assert.Contains(message, output);
		Assert.Contains("https://play.google.com/store/apps/details?id=", output);
		Assert.EndsWith(" " + data + "/image.png\n", output);
	}

	[Fact]
	public void GamesOpensGameFeat()
	{
		ToResult(1, 0);
		Assert.Contains("ad: GameFeat", Run("tap Games"));
	}
}
