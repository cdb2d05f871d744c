/*
 * Shows the message and the already formatted score as fixed labels, and fills the name box with
 * the given name so the player can keep it or edit it. The caller reads the result through
 * PlayerName.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalraNix
{
	/// <summary>
	/// Asks for the name to put beside a new high score; confirmed with the title bar "ok". The
	/// name is read through PlayerName after the dialog closes.
	/// </summary>
	public class HighScoreNameForm : Form
	{
		private Label messageLabel;
		private Label label1;
		private Label scoreLabel;
		private Label label2;
		private TextBox nameTextBox;

		public HighScoreNameForm(string message, string score, string name)
		{
			this.InitializeComponent();

			this.messageLabel.Text = message;
			this.scoreLabel.Text = score;
			this.nameTextBox.Text = name;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.messageLabel = new Label();
			this.label1 = new Label();
			this.scoreLabel = new Label();
			this.label2 = new Label();
			this.nameTextBox = new TextBox();
			// 
			// messageLabel
			// 
			this.messageLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
			this.messageLabel.Location = new Point(16, 5);
			this.messageLabel.Size = new Size(208, 20);
			// 
			// label1
			// 
			this.label1.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
			this.label1.Location = new Point(16, 34);
			this.label1.Size = new Size(56, 20);
			this.label1.Text = "Score";
			// 
			// scoreLabel
			// 
			this.scoreLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
			this.scoreLabel.Location = new Point(80, 34);
			this.scoreLabel.Size = new Size(144, 20);
			// 
			// label2
			// 
			this.label2.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
			this.label2.Location = new Point(16, 62);
			this.label2.Size = new Size(56, 20);
			this.label2.Text = "Name";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new Point(80, 60);
			this.nameTextBox.Size = new Size(144, 21);
			// 
			// HighScoreNameForm
			// 
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.scoreLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.nameTextBox);
			this.MinimizeBox = false;
			this.Text = "High Scores";
		}

		public string PlayerName
		{
			get
			{
				// Reads the text box as it is now. Read after the dialog returns, it gives the
				// name as the player left it, which is the given name if it was not edited.
				return this.nameTextBox.Text;
			}
		}
	}
}
