/*
 * Checks Utility's typed registry read and write helpers and the streak manager that keeps its
 * counts there, plus the help launcher.
 */
using System;
using Xunit;

namespace ZalraNix.Tests
{
	public class SharedTests : TestBase
	{
		[Fact]
		public void RegistryKeepsStringsAndDwordsApart()
		{
			Assert.True(Utility.WriteIntToRegistry("Test", "Count", 42));
			Assert.True(Utility.WriteUIntToRegistry("Test\\Sub Key", "Big Value", 4000000000));

			Assert.Equal(42, Utility.ReadIntFromRegistry("Test", "Count", -1));
			Assert.Equal(4000000000u, Utility.ReadUIntFromRegistry("Test\\Sub Key", "Big Value", 7));

			// A value of the other kind, or a missing one, gives the default.
			Assert.Equal(7u, Utility.ReadUIntFromRegistry("Test", "Count", 7));
			Assert.Equal(-1, Utility.ReadIntFromRegistry("Test\\Sub Key", "Big Value", -1));
			Assert.Equal("none", Utility.ReadStringFromRegistry("Test", "Missing", "none"));
		}

		[Fact]
		public void StreaksSurviveAReload()
		{
			// The sequence is win, win, loss, loss, loss, win: best win streak 2, worst loss
			// streak -3 (losses count negative), current streak 1, and 3 of each.
			StreaksHighScoreMgr mgr = new StreaksHighScoreMgr("Streaks");
			mgr.ReportGameResult(true);
			mgr.ReportGameResult(true);
			mgr.ReportGameResult(false);
			mgr.ReportGameResult(false);
			mgr.ReportGameResult(false);
			mgr.ReportGameResult(true);

			// Building a second manager over the same key must leave the stored counts as they
			// were.
			new StreaksHighScoreMgr("Streaks");
			Assert.Equal(2, Utility.ReadIntFromRegistry("Streaks", "BestWinStreak", 0));
			Assert.Equal(-3, Utility.ReadIntFromRegistry("Streaks", "WorstLossStreak", 0));
			Assert.Equal(1, Utility.ReadIntFromRegistry("Streaks", "CurrentStreak", 0));
			Assert.Equal(3, Utility.ReadIntFromRegistry("Streaks", "NumWins", 0));
			Assert.Equal(3, Utility.ReadIntFromRegistry("Streaks", "NumLosses", 0));
		}

		[Fact]
		public void HelpStartsTheViewerThroughTheStandIn()
		{
			Assert.True(Utility.ShowHelp("boxes"));
		}
	}
}
