using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalraNix
{
	/// <summary>
	/// Shows a game's name and its help text, scrolling where the text doesn't fit; confirmed with
	/// the title bar "ok".
	/// </summary>
	public class HelpForm : Form
	{
		private Label titleLabel;
		private TextBox helpTextBox;

		public HelpForm(string title, string text)
		{
			this.InitializeComponent();

			this.titleLabel.Text = title;
			// A TextBox breaks lines only at "\r\n".
			this.helpTextBox.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");

			this.Resize += new EventHandler(this.HelpForm_Resize);
			this.Shown += new EventHandler(this.HelpForm_Shown);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.titleLabel = new Label();
			this.helpTextBox = new TextBox();
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
			this.titleLabel.Location = new Point(4, 4);
			this.titleLabel.Size = new Size(232, 20);
			// 
			// helpTextBox
			// 
			this.helpTextBox.Font = new Font("Comic Sans MS", 9F, FontStyle.Regular);
			this.helpTextBox.Location = new Point(4, 28);
			this.helpTextBox.Multiline = true;
			this.helpTextBox.ReadOnly = true;
			this.helpTextBox.ScrollBars = ScrollBars.Vertical;
			this.helpTextBox.Size = new Size(232, 200);
			// 
			// HelpForm
			// 
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.helpTextBox);
			this.MinimizeBox = false;
			this.Text = "Help";
		}

		/// <summary>
		/// The text box selects all its text as it takes the focus: nothing is shown selected.
		/// </summary>
		private void HelpForm_Shown(object sender, EventArgs e)
		{
			this.helpTextBox.Select(0, 0);
		}

		private void HelpForm_Resize(object sender, EventArgs e)
		{
			this.titleLabel.Width = this.ClientSize.Width - 8;
			this.helpTextBox.Size = new Size(this.ClientSize.Width - 8, this.ClientSize.Height - 32);
		}
	}
}
