/*
 * Keeps a player's win and loss counts and signed streaks, loading them from the registry key
 * given to the constructor and writing all five back after each change. ReportGameResult updates
 * the streak and totals after each game. ViewStreaksHighScoreList shows the values in
 * StreaksHighScoreForm and clears them if the user confirms a reset there.
 */
using System.Windows.Forms;

namespace ZalraNix
{
	public class StreaksHighScoreMgr
	{
		private const string BEST_WIN_STREAK = "BestWinStreak";
		private const string WORST_LOSS_STREAK = "WorstLossStreak";
		private const string CURRENT_STREAK = "CurrentStreak";
		private const string NUM_WINS = "NumWins";
		private const string NUM_LOSSES = "NumLosses";

		private int bestWinStreak;
		/// <summary>
		/// Holds the most negative value currentStreak has reached, so it is kept as a negative
		/// count.
		/// </summary>
		private int worstLosingStreak;
		/// <summary>
		/// A signed run length: positive for consecutive wins, negative for consecutive losses, and
		/// 0 before any game or after a reset.
		/// </summary>
		private int currentStreak;

		private int numWins;
		private int numLosses;

		private string registryKey;

		public StreaksHighScoreMgr(string regKey)
		{
			this.registryKey = regKey;
			this.LoadHighScoreValues();
		}

		public void ViewStreaksHighScoreList(Form parentForm)
		{
			StreaksHighScoreForm scoreForm = new StreaksHighScoreForm(this.numWins, this.numLosses, this.bestWinStreak, this.worstLosingStreak, this.currentStreak);
			Dialogs.ShowDialog(scoreForm, parentForm);

			// The form only receives the values, and the reset is applied here after
			// Dialogs.ShowDialog returns.
			if (scoreForm.WantScoresReset)
			{
				this.ResetHighScoreValues();
			}
		}

		public void ReportGameResult(bool wonGame)
		{
			if (wonGame)
			{
				// they won, so if the current streak is negative, then reset it to 1, otherwise add one to it
				if (this.currentStreak < 0)
				{
					this.currentStreak = 1;
				}
				else
				{
					// A first game from 0 also lands here and becomes 1.
					this.currentStreak ++;
				}

				// if this is the best winning streak, store that
				if (this.bestWinStreak < this.currentStreak)
				{
					this.bestWinStreak = this.currentStreak;
				}

				this.numWins ++;
			}
			else
			{
				// lost game.
				if (this.currentStreak > 0)
				{
					// After a winning run the losing run restarts at -1, and from 0 or a losing
					// run it decrements, so -2 becomes -3.
					this.currentStreak = -1;
				}
				else
				{
					this.currentStreak --;
				}

				// The comparison is reversed because losing runs are negative: at -3 with a record
				// of -2, the record becomes -3.
				if (this.worstLosingStreak > this.currentStreak)
				{
					this.worstLosingStreak = this.currentStreak;
				}

				this.numLosses ++;
			}

			// store values back to registry
			this.SaveHighScoreValues();

		}

		private void ResetHighScoreValues()
		{
			this.bestWinStreak = 0;
			this.worstLosingStreak = 0;
			this.currentStreak = 0;

			this.numWins = 0;
			this.numLosses = 0;

			// Writes the zeros at once, so the reset persists even if no further game is reported.
			this.SaveHighScoreValues();
		}

		private void LoadHighScoreValues()
		{
			// Each read passes 0 as its last argument, matching the values that
			// ResetHighScoreValues writes.
			this.bestWinStreak = Utility.ReadIntFromRegistry(this.registryKey, BEST_WIN_STREAK, 0);
			this.worstLosingStreak = Utility.ReadIntFromRegistry(this.registryKey, WORST_LOSS_STREAK, 0);
			this.currentStreak = Utility.ReadIntFromRegistry(this.registryKey, CURRENT_STREAK, 0);

			this.numWins = Utility.ReadIntFromRegistry(this.registryKey, NUM_WINS, 0);
			this.numLosses = Utility.ReadIntFromRegistry(this.registryKey, NUM_LOSSES, 0);
		}

		private void SaveHighScoreValues()
		{
			Utility.WriteIntToRegistry(this.registryKey, BEST_WIN_STREAK, this.bestWinStreak);
			Utility.WriteIntToRegistry(this.registryKey, WORST_LOSS_STREAK, this.worstLosingStreak);
			Utility.WriteIntToRegistry(this.registryKey, CURRENT_STREAK, this.currentStreak);

			Utility.WriteIntToRegistry(this.registryKey, NUM_WINS, this.numWins);
			Utility.WriteIntToRegistry(this.registryKey, NUM_LOSSES, this.numLosses);
		}

	}
}
