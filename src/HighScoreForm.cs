/*
 * Builds NUM_ROWS rows of rank, name and score labels, then fills rows from the top with the given
 * arrays. Rows past the end of scores show only their rank.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalraNix
{
	/// <summary>
	/// Read-only view of a high score list: rank, name and score a row, with empty rows for the
	/// places not yet taken.
	/// </summary>
	public class HighScoreForm : Form
	{
		private const int NUM_ROWS = 5;

		private Label[] rankLabels = new Label[NUM_ROWS];
		private Label[] nameLabels = new Label[NUM_ROWS];
		private Label[] scoreLabels = new Label[NUM_ROWS];

		public HighScoreForm(string title, string[] names, string[] scores)
		{
			this.InitializeComponent();

			this.Text = title;

			// The loop is bounded by scores.Length, and names is read at the same index, so names
			// must hold at least that many entries. For example, 3 scores fill rows 1 to 3 and
			// leave rows 4 and 5 blank.
			for (int i = 0; i < scores.Length && i < NUM_ROWS; i++)
			{
				this.nameLabels[i].Text = names[i];
				this.scoreLabels[i].Text = scores[i];
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			for (int i = 0; i < NUM_ROWS; i++)
			{
				int y = 5 + (i * 22);

				this.rankLabels[i] = new Label();
				this.rankLabels[i].Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
				this.rankLabels[i].Location = new Point(8, y);
				this.rankLabels[i].Size = new Size(24, 20);
				this.rankLabels[i].Text = string.Format("{0}.", i + 1);

				this.nameLabels[i] = new Label();
				this.nameLabels[i].Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
				this.nameLabels[i].Location = new Point(32, y);
				this.nameLabels[i].Size = new Size(112, 20);

				this.scoreLabels[i] = new Label();
				this.scoreLabels[i].Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
				this.scoreLabels[i].Location = new Point(148, y);
				this.scoreLabels[i].Size = new Size(80, 20);

				this.Controls.Add(this.rankLabels[i]);
				this.Controls.Add(this.nameLabels[i]);
				this.Controls.Add(this.scoreLabels[i]);
			}
			this.MinimizeBox = false;
		}
	}
}
