/*
 * Describes one scoring row: the check box and label that present it, its category, and a number
 * supplied by the caller. All four are fixed at construction. The class holds no running score and
 * does no scoring; other code reads Type and ScoreTypeValue to do that.
 */
using System;
using System.Windows.Forms;

namespace ZalraNix.Yahtzee
{
	public class Score
	{
		public enum ScoreType
		{
			SCORE_NUMBER = 0,
			SCORE_3OFAKIND,
			SCORE_4OFAKIND,
			SCORE_FULLHOUSE,
			SCORE_SMALL_STRAIGHT,
			SCORE_LARGE_STRAIGHT,
			SCORE_CHANCE,
			SCORE_YAHTZEE,
		}

		private ScoreType scoreType;
		private int scoreTypeValue;

		/// <summary>
		/// Both controls are also public fields; the check box is reachable only through its field,
		/// since no property exposes it.
		/// </summary>
		public System.Windows.Forms.CheckBox scoreCheckBox;
		public System.Windows.Forms.Label scoreLabel;

		public Score(
			System.Windows.Forms.CheckBox box,
			System.Windows.Forms.Label label,
			ScoreType type,
			int numValue
			)
		{
			scoreCheckBox = box;
			scoreLabel = label;
			scoreType = type;
			scoreTypeValue = numValue;
		}

		public ScoreType Type
		{
			get
			{
				return scoreType;
			}
		}

		public int ScoreTypeValue
		{
			get
			{
				return scoreTypeValue;
			}
		}

		public System.Windows.Forms.Label ScoreLabel
		{
			get
			{
				return scoreLabel;
			}
		}
	}
}
