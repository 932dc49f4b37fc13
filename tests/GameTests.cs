/*
 * Drives whole games through Session commands and checks the play screen from the printed output:
 * gauge size per mode, the character's columns and dodges, attack waves and speed, hits, scores,
 * bonuses, pause and the special move. Each test starts from a fresh boot, so later Run calls
 * continue the same game. The seed command comes first so that the waves are the ones the class
 * comment describes.
 */
using System;
using System.Linq;
using Xunit;

// Seeds 6 and 9 send the first waves down the outer columns, past the standing character; seed 14 sends the
// first attack along the lower row, into it, and seed 1 along the upper row.
public class GameTests : Session
{
	[Theory]
	[InlineData("Normal", 10)]
	[InlineData("Extra", 5)]
	public void GameStartsAtItsLevelsGaugeSizeAndTheRightArrowStepsIt(string mode, int size)
	{
		// For Normal, size 10 gives nine right-arrow presses, one short of full, so GageFull stays
		// absent until the single press that follows.
		string output = Run("tap Start; wait 0.5; tap " + mode + "; show" + string.Concat(Enumerable.Repeat("; key right", size - 1)));
		Assert.Contains("bgm game", output);
		Assert.Contains("Score: 0", output);
		Assert.DoesNotContain("se GageFull", output);
		Assert.Contains("se GageFull", Run("key right"));
	}

	[Fact]
	public void SwipesMoveTheCharacterBetweenThreeColumnsAndDodge()
	{
		string output = Run("seed 9; " + Normal + "; swipe left; wait 0.3; show Character; swipe left; wait 0.3; show Character; swipe right; wait 0.3; swipe right; wait 0.3; swipe right; wait 0.3; show Character; swipe up; wait 0.5; show Character; wait 0.3; show Character; swipe down; wait 0.5; show Character; wait 0.3; swipe left 10; wait 0.3; show Character");
		// The trace: two left swipes stop at X -3, three right swipes stop at X 3, up lifts to Y 4
		// and down drops to Y 0, each back at Y 2 within 0.3 s, and swipe left 10 leaves it at 3
		// 2.
		Assert.Equal(new[] { "-3 2", "-3 2", "3 2", "3 4", "3 2", "3 0", "3 2" }, Positions(output, "Character"));
	}

	[Theory]
	[InlineData("Normal", 1)]
	[InlineData("Extra", 2)]
	public void EachWaveSpawnsItsLanesWithTheirWarnings(string mode, int lanes)
	{
		string[] wave = Positions(Run("seed 6; tap Start; wait 0.5; tap " + mode + "; show Attack(Clone)"), "Attack(Clone)");
		Assert.Equal(lanes, wave.Distinct().Count());
		// After 2.1 s each lane has played two Caution sounds and one AttackComming, and twice as
		// many attack clones as lanes are shown.
		string output = Run("wait 2.1; show Attack(Clone)");
		Assert.Equal(lanes * 2, Count(output, "se Caution"));
		Assert.Equal(lanes, Count(output, "se AttackComming"));
		Assert.Equal(lanes * 2, Positions(output, "Attack(Clone)").Length);
	}

	[Fact]
	public void AttacksMoveAtTheControllersSpeedAndFasterAfterItRaisesIt()
	{
		// Precision 1 compares to one decimal place: 2.5 units per half second at first, then 3.0
		// once 5.6 s more have passed.
		Assert.Equal(2.5, Moved(Run("seed 9; " + Normal + "; wait 1; show Attack(Clone)"), Run("wait 0.5; show Attack(Clone)")), 1);
		Assert.Equal(3.0, Moved(Run("wait 5.6; show Attack(Clone)"), Run("wait 0.5; show Attack(Clone)")), 1);
	}

	// How far the newest attack went between two shows.
	static double Moved(string before, string after)
	{
		float[] from = Positions(before, "Attack(Clone)").Last().Split(' ').Select(float.Parse).ToArray();
		float[] to = Positions(after, "Attack(Clone)").Last().Split(' ').Select(float.Parse).ToArray();
		// Adding the X and Y differences measures a move along either axis, so column and row
		// attacks need no separate case.
		return Math.Abs(to[0] - from[0]) + Math.Abs(to[1] - from[1]);
	}

	[Fact]
	public void AttackThatHitsTheStandingCharacterEndsTheGame()
	{
		string output = Run("seed 14; " + Normal + "; wait 1; show; wait 1; show");
		Assert.Equal(1, Count(output, "Hit_Character"));
		Assert.Equal(1, Count(output, "Dodge: 0"));
		Assert.Equal(1, Count(output, "Bonus: 0"));
		Assert.Contains("level 2 loaded", Run("tap Result"));
	}

	[Fact]
	public void AttackThatCrossesTheFieldScores()
	{
		Assert.Contains("Score: 0", Run("seed 9; " + Normal + "; wait 5.5; show"));
		Assert.Contains("Score: 1", Run("wait 0.5; show"));
		string output = Run("tap PauseButton; show");
		Assert.Contains("Dodge: 1\nBonus: 0", output);
		Assert.DoesNotContain("Score", output);
	}

	// The character cannot be hit until all of its moves have ended.
	[Theory]
	[InlineData("seed 14; " + Normal + "; wait 1.55; swipe up")]
	[InlineData("seed 1; " + Normal + "; swipe right; wait 1.7; swipe up; wait 0.35; swipe left")]
	[InlineData("seed 1; " + Normal + "; swipe right; wait 1.8; swipe left; swipe up")]
	public void AttackDodgedCloseByScoresABonus(string moves)
	{
		// Each move list ends with the character off the attack's path; 1.4 s later the pause
		// screen counts it as a bonus, not a dodge.
		string output = Run(moves + "; wait 1.4; tap PauseButton; show");
		Assert.DoesNotContain("Hit_Character", output);
		Assert.Contains("Dodge: 0\nBonus: 1", output);
	}

	[Fact]
	public void PauseStopsTheAttacksUntilBackAndTitleLeaves()
	{
		string[] paused = Positions(Run("seed 9; " + Normal + "; wait 1; tap PauseButton; show Attack(Clone); wait 1; show Attack(Clone)"), "Attack(Clone)");
		Assert.Equal(paused[0], paused[1]);
		string output = Run("tap back; wait 0.5; show Attack(Clone); show");
		Assert.NotEqual(paused[0], Positions(output, "Attack(Clone)")[0]);
		Assert.Contains("Score: 0", output);
		Assert.Contains("level 0 loaded", Run("tap PauseButton; tap title"));
	}

	[Fact]
	public void GaugeFillsWithScoresAndOnlyThenTheSpecialMoveDrainsIt()
	{
		// Nine presses leave the Normal gauge one short, so this tap does nothing; the attack that
		// scores near 6 s in fills it.
		string output = Run("seed 9; " + Normal + string.Concat(Enumerable.Repeat("; key right", 9)) + "; wait 1; tap SpecialButton; show Special");
		Assert.Contains("Special inactive", output);
		Assert.Contains("se GageFull", Run("wait 5"));
		output = Run("tap SpecialButton; show; show Special");
		Assert.Contains("TrofiMessage(Clone): Used the special move", output);
		Assert.Contains("Special at 0 0", output);
		Assert.Contains("Special inactive", Run("wait 3.5; show Special"));
		// With the gauge drained, a further tap does not start the special again.
		Assert.Contains("Special inactive", Run("tap SpecialButton; show Special"));
	}
}
