/*
 * Pairs a die's numeric value with the picture box that shows it and the check box that marks it.
 * The value lives in this object, while the checked state lives in the check box, so DieChecked
 * always matches what the user sees.
 */
using System.Windows.Forms;

namespace ZalraNix.Yahtzee
{
	public class Die
	{
		private int dieValue;

		private System.Windows.Forms.CheckBox dieCheckBox;
		public System.Windows.Forms.PictureBox dieImage;

		public Die(
			PictureBox pictureBox,
			CheckBox checkBox
			)
		{
			dieImage = pictureBox;
			dieCheckBox = checkBox;

			// A new die starts at value 0 and unchecked.
			dieValue = 0;
			dieCheckBox.Checked = false;
		}

		public int DieValue
		{
			get	{ return dieValue; }
			set	{ dieValue = value; }
		}

		public bool DieChecked
		{
			get { return dieCheckBox.Checked; }
			set { dieCheckBox.Checked = value; }
		}

		public System.Windows.Forms.CheckBox DieCheckBox
		{
			get { return dieCheckBox; }
		}

		public System.Windows.Forms.PictureBox DieImage
		{
			get { return dieImage; }
		}
	}
}
