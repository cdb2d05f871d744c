/*
 * Shows the name from GameStrings.APP_NAME and the version read from this assembly's metadata. The
 * labels only exist after InitializeComponent, so it must run before versionLabel is filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalraNix
{
	/// <summary>
	/// Shows the program's name and version; confirmed with the title bar "ok".
	/// </summary>
	public class AboutForm : Form
	{
		private Label nameLabel;
		private Label versionLabel;

		public AboutForm()
		{
			this.InitializeComponent();

			this.versionLabel.Text = string.Format("Version {0}", typeof(AboutForm).Assembly.GetName().Version.ToString());
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.nameLabel = new Label();
			this.versionLabel = new Label();
			// 
			// nameLabel
			// 
			this.nameLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
			this.nameLabel.Location = new Point(16, 20);
			this.nameLabel.Size = new Size(208, 20);
			this.nameLabel.Text = GameStrings.APP_NAME;
			this.nameLabel.TextAlign = ContentAlignment.TopCenter;
			// 
			// versionLabel
			// 
			this.versionLabel.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Regular);
			this.versionLabel.Location = new Point(16, 48);
			this.versionLabel.Size = new Size(208, 20);
			this.versionLabel.TextAlign = ContentAlignment.TopCenter;
			// 
			// AboutForm
			// 
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.versionLabel);
			this.MinimizeBox = false;
			this.Text = "About " + GameStrings.APP_NAME;
		}
	}
}
