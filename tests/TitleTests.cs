/*
 * Checks the title screen: boot music, the sliding logo and panels, mode choice, help, ranking,
 * achievements, the ad view and trophy messages that are kept in the data folder.
 */
using UnityEngine;
using Xunit;

public class TitleTests : Session
{
	[Fact]
	public void TitleOpensWithItsMusicAndSlidesTheLogoIn()
	{
		// Boot prints the title level's load before its music starts.
		Assert.Contains("level 0 loaded\nbgm title", booted);
		Assert.Equal(new[] { "0 10.5", "0 8.5" }, Positions(Run("show TitleLogo; wait 0.5; show TitleLogo"), "TitleLogo"));
	}

	[Fact]
	public void StartSwapsThePanelsAndIgnoresTapsMidSlide()
	{
		// The second Start tap arrives mid-slide and is dropped: one GameStart sound, the Normal
		// panel at X 0 and Ranking off screen at X -11.
		string output = Run("tap Start; tap Start; wait 0.5; show Normal; show Ranking");
		Assert.Equal(1, Count(output, "se GameStart"));
		Assert.Equal(new[] { "0 2" }, Positions(output, "Normal"));
		Assert.Equal(new[] { "-11 3" }, Positions(output, "Ranking"));
		// Once the slide has ended, Start swaps the panels back.
		output = Run("tap Start; wait 0.5; show Normal; show Ranking");
		Assert.Equal(new[] { "-11 2" }, Positions(output, "Normal"));
		Assert.Equal(new[] { "0 3" }, Positions(output, "Ranking"));
	}

	[Theory]
	[InlineData("Normal", 0, "Played Normal")]
	[InlineData("Extra", 1, "Played Extra")]
	public void ModeStartsTheGameAtItsLevel(string mode, int level, string trophy)
	{
		string output = Run("tap Start; wait 0.5; tap " + mode + "; show");
		Assert.Contains("level 1 loaded", output);
		Assert.Contains("TrofiMessage(Clone): " + trophy, output);
		// Both modes load level 1; only PlayerStatus.level tells them apart.
		Assert.Equal(level, PlayerStatus.level);
	}

	[Fact]
	public void HelpOpensWithItsTrophyAndHelpbgClosesIt()
	{
		string output = Run("tap Help; show; show HelpPanel");
		Assert.Contains("TrofiMessage(Clone): Read the help", output);
		Assert.Contains("HelpPanel at 0 0", output);
		Assert.Contains("HelpPanel inactive", Run("tap Helpbg; show HelpPanel"));
	}

	[Fact]
	public void RankingSignsInAndShowsTheLeaderboard()
	{
		Assert.Contains("signed in\nleaderboard empty", Run("tap Ranking"));
	}

	[Fact]
	public void AchiveLoadsTheAchievementsLevel()
	{
		Assert.Contains("level 4 loaded", Run("tap Achive"));
	}

	[Fact]
	public void GamesOpensTheAdViewWithItsTrophy()
	{
		string output = Run("tap Games; show");
		Assert.Contains("ad: appC ad view", output);
		Assert.Contains("TrofiMessage(Clone): Visited Games", output);
	}

	[Fact]
	public void TrophyMessageShowsOnceEvenAfterARestart()
	{
		Assert.Contains("TrofiMessage(Clone): Read the help", Run("tap Help; show"));
		Assert.DoesNotContain("TrofiMessage", Run("tap Helpbg; wait 1.5; tap Help; show"));
		// Restart keeps the data folder, so the trophy already shown stays silent.
		Restart();
		Assert.DoesNotContain("TrofiMessage", Run("tap Help; show"));
	}
}
