/*
 * Exercises HighScoreMgr directly against the registry, with a ModalAnswerer answering OK to its
 * dialogs. Each test reports totals through ReportScoreTotal, then reads the stored NameN and
 * ScoreN values back by place to check the order. The first constructor argument sets the
 * direction: true ranks higher totals first and false ranks lower ones first. The second argument
 * names the registry key the list is kept under.
 */
using System.Windows.Forms;
using Xunit;

namespace ZalraNix.Tests
{
	public class HighScoreTests : TestBase
	{
		private string Entry(string key, int place)
		{
			// An empty slot reads as " -1" from the defaults, so a missing entry never matches a
			// real name and score.
			return Utility.ReadStringFromRegistry(key, "Name" + place, "") + " " + Utility.ReadIntFromRegistry(key, "Score" + place, -1);
		}

		[Fact]
		public void MorePointsRankFirstAndTheListSurvivesAReload()
		{
			using (Form parent = new Form())
			using (ModalAnswerer answerer = new ModalAnswerer(DialogResult.OK))
			{
				HighScoreMgr mgr = new HighScoreMgr(true, "Word Hunt", "{0} pts", "Word Hunt High Scores");
				Assert.Equal("ann", mgr.ReportScoreTotal(10, "You got a high score!", "ann", parent));
				Assert.Equal("bob", mgr.ReportScoreTotal(30, "You got a high score!", "bob", parent));
				Assert.Equal("cid", mgr.ReportScoreTotal(20, "You got a high score!", "cid", parent));
				Assert.Equal(3, answerer.Seen.Count);

				// A new manager starts from what the registry holds, so 25 lands between 30 and
				// 20, in place 1.
				mgr = new HighScoreMgr(true, "Word Hunt", "{0} pts", "Word Hunt High Scores");
				mgr.ReportScoreTotal(25, "You got a high score!", "dee", parent);
				Assert.Equal("bob 30", Entry("Word Hunt", 0));
				Assert.Equal("dee 25", Entry("Word Hunt", 1));
				Assert.Equal("cid 20", Entry("Word Hunt", 2));
				Assert.Equal("ann 10", Entry("Word Hunt", 3));
			}
		}

		[Fact]
		public void FewerSecondsRankFirstAndAScoreOffAFullListChangesNothing()
		{
			using (Form parent = new Form())
			using (ModalAnswerer answerer = new ModalAnswerer(DialogResult.OK))
			{
				HighScoreMgr mgr = new HighScoreMgr(false, "Memory", "{0} secs", "Memory Best Times");
				foreach (int seconds in new int[] { 50, 40, 60, 30, 45 })
				{
					// Fewer seconds rank first: 50, 40, 60, 30 and 45 settle as 30, 40, 45, 50, 60
					// and fill all five places.
					mgr.ReportScoreTotal(seconds, "You got a best time!", "p" + seconds, parent);
				}
				Assert.Equal("p30 30", Entry("Memory", 0));
				Assert.Equal("p60 60", Entry("Memory", 4));

				// Slower than the last of a full list: no name is asked and the name comes back.
				int shown = answerer.Seen.Count;
				// 61 is slower than the last entry of a full list, so no dialog is shown and the
				// name passed in is returned unchanged.
				Assert.Equal("same", mgr.ReportScoreTotal(61, "You got a best time!", "same", parent));
				Assert.Equal(shown, answerer.Seen.Count);
				Assert.Equal("p60 60", Entry("Memory", 4));

				// A faster one pushes the last one out.
				mgr.ReportScoreTotal(35, "You got a best time!", "new", parent);
				// 35 goes in after 30 and shifts the rest down: 60 drops off, 50 becomes last, and
				// the count stays at 5.
				Assert.Equal("new 35", Entry("Memory", 1));
				Assert.Equal("p50 50", Entry("Memory", 4));
				Assert.Equal(5, Utility.ReadIntFromRegistry("Memory", "NumScores", 0));
			}
		}

		[Fact]
		public void ScramblesThreeListsStayApart()
		{
			using (Form parent = new Form())
			using (new ModalAnswerer(DialogResult.OK))
			{
				new HighScoreMgr(false, "Scramble\\HighScore3x3", "{0} secs", "Scramble 3x3 Best Times").ReportScoreTotal(12, "", "three", parent);
				new HighScoreMgr(false, "Scramble\\HighScore4x4", "{0} secs", "Scramble 4x4 Best Times").ReportScoreTotal(34, "", "four", parent);

				Assert.Equal("three 12", Entry("Scramble\\HighScore3x3", 0));
				Assert.Equal("four 34", Entry("Scramble\\HighScore4x4", 0));
				Assert.Equal(0, Utility.ReadIntFromRegistry("Scramble\\HighScore5x5", "NumScores", 0));
			}
		}
	}
}
