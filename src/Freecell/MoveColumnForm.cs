/*
 * Asks whether to move a whole column or a single card and records the answer. The caller reads it
 * back through the three Get methods after the dialog closes. Each button stores its result and
 * then closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalraNix.Freecell
{
	public class MoveColumnForm : System.Windows.Forms.Form
	{
        private Label label1;
        private Button moveColumnButton;
        private Button moveCardButton;
        private Button cancelButton;
        private FormResult formResult;

        private enum FormResult { CANCEL, MOVECARD, MOVECOLUMN };

        public Boolean GetCancelled()
        {
            return formResult == FormResult.CANCEL;
        }
        public Boolean GetMoveCard()
        {
            return formResult == FormResult.MOVECARD;
        }
        public Boolean GetMoveColumn()
        {
            return formResult == FormResult.MOVECOLUMN;
        }

		public MoveColumnForm()
		{
			InitializeComponent();

            // Defaults to CANCEL, so closing the window without pressing a button reads as
            // cancelled.
            formResult = FormResult.CANCEL;
		}
		
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

		/// <summary>
		/// Builds the label and three buttons at fixed positions and wires each button's Click to
		/// the handler that sets formResult.
		/// </summary>
		private void InitializeComponent()
		{
            this.moveColumnButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.moveCardButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            // 
            // moveColumnButton
            // 
            this.moveColumnButton.Location = new System.Drawing.Point(64, 58);
            this.moveColumnButton.Size = new System.Drawing.Size(112, 25);
            this.moveColumnButton.Text = "Move Column";
            this.moveColumnButton.Click += new System.EventHandler(this.moveColumnButton_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(32, 16);
            this.label1.Size = new System.Drawing.Size(184, 20);
            this.label1.Text = "Would you like to:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // moveCardButton
            // 
            this.moveCardButton.Location = new System.Drawing.Point(48, 109);
            this.moveCardButton.Size = new System.Drawing.Size(144, 25);
            this.moveCardButton.Text = "Move Single Card";
            this.moveCardButton.Click += new System.EventHandler(this.moveCardButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(74, 164);
            this.cancelButton.Size = new System.Drawing.Size(85, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // MoveColumnForm
            // 
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.moveCardButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.moveColumnButton);
            this.Text = "Move Form";

        }

        private void moveColumnButton_Click(object sender, EventArgs e)
        {
            formResult = FormResult.MOVECOLUMN;
            Close();
        }

        private void moveCardButton_Click(object sender, EventArgs e)
        {
            formResult = FormResult.MOVECARD;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            formResult = FormResult.CANCEL;
            Close();
        }
		#endregion
	}
}
