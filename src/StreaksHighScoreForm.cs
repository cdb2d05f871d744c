/*
 * Shows a player's win and loss totals and streaks, formatted from the integers passed to the
 * constructor, and offers a button to ask for a reset. The form changes no stored data itself: a
 * confirmed reset only sets a flag and closes the form, and the caller reads WantScoresReset
 * afterwards to act on it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalraNix
{
	public class StreaksHighScoreForm : Form
	{
		private Label label1;
		private Label totalPercentLabel;
		private Label label2;
		private Label winCountLabel;
		private Label lostCountLabel;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label winStreakLabel;
		private Label lostStreakLabel;
		private Label label7;
		private Button resetTotals;
		private Label label3;
		private Label currentStreakLabel;

		/// <summary>
		/// Set only when the user confirms the reset prompt, and stays false if the form is closed
		/// any other way.
		/// </summary>
		private bool wantScoresReset;

		public StreaksHighScoreForm(
			int numWins,
			int numLosses,
			int bestWinStreak,
			int worstLosingStreak,
			int currentStreak)
		{
			this.InitializeComponent();

			this.wantScoresReset = false;

			float percentage = 0;
			int intPercent = 0;

			// Skips the division when no games are recorded, so the label shows "0 %" instead of a
			// NaN result.
			if (numWins + numLosses > 0)
			{
				percentage = (float) numWins / (numWins + numLosses);
				percentage *= 100;
				// Convert.ToInt32 rounds to the nearest integer, so 2 wins and 1 loss give 66.67,
				// shown as 67.
				intPercent = Convert.ToInt32(percentage);
			}			

			this.totalPercentLabel.Text = string.Format("{0} %", intPercent.ToString());

			this.winCountLabel.Text = numWins.ToString();
			this.lostCountLabel.Text = numLosses.ToString();

			this.winStreakLabel.Text = bestWinStreak.ToString();

			// Losing streaks arrive as negative counts, so -3 is shown as 3.
			int displayWorstLosingStreak = worstLosingStreak * -1;
			this.lostStreakLabel.Text = displayWorstLosingStreak.ToString();

			// A negative streak counts losses, while zero or a positive streak counts wins, so 0
			// reads "0 wins" and -1 reads "1 loss".
			if (currentStreak < 0)
			{
				int displayCurrentStreak = currentStreak * -1;
				if (displayCurrentStreak > 1)
				{
					this.currentStreakLabel.Text = string.Format("{0} losses", displayCurrentStreak.ToString());
				}
				else
				{
					this.currentStreakLabel.Text = string.Format("{0} loss", displayCurrentStreak.ToString());
				}
			}
			else
			{
				if (currentStreak == 1)
				{
					this.currentStreakLabel.Text = string.Format("{0} win", currentStreak);
				}
				else
				{
					this.currentStreakLabel.Text = string.Format("{0} wins", currentStreak);
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.totalPercentLabel = new Label();
			this.label2 = new Label();
			this.winCountLabel = new Label();
			this.label3 = new Label();
			this.lostCountLabel = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.label6 = new Label();
			this.winStreakLabel = new Label();
			this.lostStreakLabel = new Label();
			this.label7 = new Label();
			this.currentStreakLabel = new Label();
			this.resetTotals = new Button();

			// 
			// label1
			// 
			this.label1.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
			this.label1.Location = new Point(16, 5);
			this.label1.Size = new Size(56, 20);
			this.label1.Text = "Total";
			// 
			// totalPercentLabel
			// 
			this.totalPercentLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
			this.totalPercentLabel.Location = new Point(132, 5);
			this.totalPercentLabel.Size = new Size(80, 20);
			this.totalPercentLabel.Text = "0%";
			// 
			// label2
			// 
			this.label2.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
			this.label2.Location = new Point(48, 26);
			this.label2.Size = new Size(56, 20);
			this.label2.Text = "Won";
			// 
			// winCountLabel
			// 
			this.winCountLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
			this.winCountLabel.Location = new Point(132, 26);
			this.winCountLabel.Size = new Size(80, 20);
			this.winCountLabel.Text = "0";
			// 
			// label3
			// 
			this.label3.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
			this.label3.Location = new Point(48, 48);
			this.label3.Size = new Size(56, 20);
			this.label3.Text = "Lost";
			// 
			// lostCountLabel
			// 
			this.lostCountLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
			this.lostCountLabel.Location = new Point(132, 48);
			this.lostCountLabel.Size = new Size(80, 20);
			this.lostCountLabel.Text = "0";
			// 
			// label4
			// 
			this.label4.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
			this.label4.Location = new Point(16, 77);
			this.label4.Size = new Size(56, 20);
			this.label4.Text = "Streaks";
			// 
			// label5
			// 
			this.label5.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
			this.label5.Location = new Point(48, 98);
			this.label5.Size = new Size(56, 20);
			this.label5.Text = "Wins";
			// 
			// label6
			// 
			this.label6.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
			this.label6.Location = new Point(48, 120);
			this.label6.Size = new Size(56, 20);
			this.label6.Text = "Losses";
			// 
			// winStreakLabel
			// 
			this.winStreakLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
			this.winStreakLabel.Location = new Point(132, 98);
			this.winStreakLabel.Size = new Size(80, 20);
			this.winStreakLabel.Text = "0";
			// 
			// lostStreakLabel
			// 
			this.lostStreakLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
			this.lostStreakLabel.Location = new Point(132, 120);
			this.lostStreakLabel.Size = new Size(80, 20);
			this.lostStreakLabel.Text = "0";
			// 
			// label7
			// 
			this.label7.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
			this.label7.Location = new Point(48, 142);
			this.label7.Size = new Size(56, 20);
			this.label7.Text = "Current";
			// 
			// currentStreakLabel
			// 
			this.currentStreakLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
			this.currentStreakLabel.Location = new Point(132, 142);
			this.currentStreakLabel.Size = new Size(80, 20);
			this.currentStreakLabel.Text = "99 Losses";
			// 
			// resetTotals
			// 
			this.resetTotals.Location = new Point(56, 176);
			this.resetTotals.Size = new Size(128, 22);
			this.resetTotals.Text = "Reset Totals...";
			this.resetTotals.Click += new System.EventHandler(this.resetTotals_Click);
			// 
			// StreaksHighScoreForm
			// 
			this.Controls.Add(this.resetTotals);
			this.Controls.Add(this.totalPercentLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.winCountLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lostCountLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.winStreakLabel);
			this.Controls.Add(this.lostStreakLabel);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.currentStreakLabel);
			this.Text = "High Scores";
		}

		private void resetTotals_Click(object sender, EventArgs e)
		{
			// bring up a confirmation
			DialogResult result = MessageBox.Show("Are you sure you want to reset all totals?", "ZalraNix", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

			// The prompt's default is No (Button2), so pressing Enter leaves the totals untouched.
			if (result == DialogResult.Yes)
			{
				this.wantScoresReset = true;
				this.Close();
			}

		}

		public bool WantScoresReset
		{
			get
			{
				return this.wantScoresReset;
			}
		}
	}
}
