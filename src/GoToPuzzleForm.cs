/*
 * Shows a modal dialog for picking a puzzle number with a NumericUpDown limited to 1..40 by
 * default. OK and Cancel each set DialogResult and close the form, and the caller then reads
 * SelectedPuzzle.
 */
namespace ZalraNix {
	using System;
	using System.Windows.Forms;
	
	/// <summary> An ugly dialog that doesn't use any resources </summary>
	public class GoToPuzzleForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown puzzleNumUpDown;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		public uint SelectedPuzzle
		{
			get { return (uint) this.puzzleNumUpDown.Value; }
			// The setter stores value + 1, so assigning 0 shows puzzle 1, which is the control's
			// minimum.
			set { this.puzzleNumUpDown.Value = value + 1; }
		}
		public uint MaxValue
		{
			get { return (uint) this.puzzleNumUpDown.Maximum; }
			// Raising Maximum above its default of 40 allows higher puzzle numbers to be chosen.
			set { this.puzzleNumUpDown.Maximum = value; }
		}
	
		public GoToPuzzleForm()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.puzzleNumUpDown = new System.Windows.Forms.NumericUpDown();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(40, 58);
			this.label1.Size = new System.Drawing.Size(112, 20);
			this.label1.Text = "Puzzle Number:";
			// 
			// puzzleNumUpDown
			// 
			this.puzzleNumUpDown.Location = new System.Drawing.Point(153, 60);
			this.puzzleNumUpDown.Maximum = new decimal(new int[] {40, 0, 0, 0});
			this.puzzleNumUpDown.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.puzzleNumUpDown.Size = new System.Drawing.Size(48, 20);
			this.puzzleNumUpDown.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// cancelButton
			// 
			this.cancelButton.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.cancelButton.Location = new System.Drawing.Point(87, 104);
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.okButton.Location = new System.Drawing.Point(8, 104);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(28, 14);
			this.label2.Size = new System.Drawing.Size(192, 20);
			this.label2.Text = "Select a puzzle to play.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// GoToPuzzleForm
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.puzzleNumUpDown);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Text = "Go to puzzle";
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// DialogResult is set before Close so that the code that showed the dialog gets OK
			// back.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
