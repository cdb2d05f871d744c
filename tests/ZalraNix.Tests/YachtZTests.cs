/*
 * Plays the dice game form by reflection. Roll clicks the roll button and ticks the animation
 * timer until it stops. SetDice writes faces into each die's DieValue. Score rolls, sets the dice,
 * clicks a box's checkbox and returns that box's label. The tests cover each box's rule, the upper
 * bonus, the total and high score, zero scores with undo, and the three-roll turn with held dice.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZalraNix.Yahtzee;

namespace ZalraNix.Tests
{
	public class YachtZTests : TestBase
	{
		private void Roll(YahtzeeForm form)
		{
			Call(form, "rollButton_Click", form, EventArgs.Empty);
			while (Field<Timer>(form, "animationTimer").Enabled)
			{
				Call(form, "animationTimer_Tick", form, EventArgs.Empty);
			}
		}

		private void SetDice(YahtzeeForm form, params int[] faces)
		{
			ArrayList dice = Field<ArrayList>(form, "diceList");
			for (int i = 0; i < faces.Length; i++)
			{
				// DieValue holds the face minus one, so faces 1 to 6 are stored as 0 to 5.
				dice[i].GetType().GetProperty("DieValue").SetValue(dice[i], faces[i] - 1, null);
			}
		}

		private int DieValue(YahtzeeForm form, int index)
		{
			object die = Field<ArrayList>(form, "diceList")[index];
			return (int) die.GetType().GetProperty("DieValue").GetValue(die, null);
		}

		/// <summary>
		/// Rolls once, sets the dice to the given faces and scores them in the box; returns the
		/// points the box shows.
		/// </summary>
		private string Score(YahtzeeForm form, string box, string label, params int[] faces)
		{
			// Rolls first so the turn has a roll, then overwrites the dice with the chosen faces.
			Roll(form);
			SetDice(form, faces);
			Call(form, "checkBox_Click", Field<CheckBox>(form, box), EventArgs.Empty);
			return Field<Label>(form, label).Text;
		}

		[Fact]
		public void EachBoxScoresByItsRuleAndTheTotalGoesIntoTheHighScores()
		{
			using (MainForm main = new MainForm())
			using (YahtzeeForm form = new YahtzeeForm(main))
			using (new ModalAnswerer(DialogResult.OK))
			{
				Assert.Equal("3", Score(form, "onesCheckbox", "onesScore", 1, 1, 1, 2, 3));
				Assert.Equal("8", Score(form, "twosCheckbox", "twosScore", 2, 2, 2, 2, 5));
				Assert.Equal("9", Score(form, "threesCheckbox", "threesScore", 3, 3, 3, 1, 1));
				Assert.Equal("12", Score(form, "foursCheckbox", "foursScore", 4, 4, 4, 2, 2));
				Assert.Equal("15", Score(form, "fivesCheckbox", "fivesScore", 5, 5, 5, 1, 2));
				// The upper boxes so far give 3 + 8 + 9 + 12 + 15 = 47, with no bonus yet.
				Assert.Equal("0", Field<Label>(form, "upperBonus").Text);
				Assert.Equal("24", Score(form, "sixesCheckbox", "sixesScore", 6, 6, 6, 6, 1));
				// With sixes the upper total is 71, and the bonus shows 35.
				Assert.Equal("35", Field<Label>(form, "upperBonus").Text);

				// Three of a kind scores the sum of all five dice: 3+3+3+4+5 = 18. Four of a kind
				// gives 2*4 + 6 = 14.
				Assert.Equal("18", Score(form, "threeOAKCheckbox", "threeOAKScore", 3, 3, 3, 4, 5));
				Assert.Equal("14", Score(form, "fourOAKCheckbox", "fourOAKScore", 2, 2, 2, 2, 6));
				Assert.Equal("25", Score(form, "fullHouseCheckbox", "fullHouseScore", 2, 2, 3, 3, 3));
				Assert.Equal("30", Score(form, "smallStrCheckbox", "smallStrScore", 1, 2, 3, 4, 6));
				Assert.Equal("40", Score(form, "largeStrCheckbox", "largeStrScore", 2, 3, 4, 5, 6));
				Assert.Equal("19", Score(form, "chanceCheckbox", "chanceScore", 6, 5, 4, 3, 1));
				Assert.Equal("50", Score(form, "yahtzeeCheckbox", "yahtzeeScore", 4, 4, 4, 4, 4));

				Assert.True(Field<bool>(form, "gameOver"));
				// 71 upper plus 35 bonus plus 18+14+25+30+40+19+50 = 196 lower gives 302.
				Assert.Equal("302", Field<Label>(form, "overallScore").Text);
				Assert.Equal(302, Utility.ReadIntFromRegistry("Yacht Z", "Score0", 0));
			}
		}

		[Fact]
		public void DiceThatDontFitScoreNothingAndUndoTakesTheChoiceBack()
		{
			using (MainForm main = new MainForm())
			using (YahtzeeForm form = new YahtzeeForm(main))
			{
				string[] boxes = { "threeOAKCheckbox", "fourOAKCheckbox", "fullHouseCheckbox", "smallStrCheckbox", "largeStrCheckbox", "yahtzeeCheckbox" };
				string[] labels = { "threeOAKScore", "fourOAKScore", "fullHouseScore", "smallStrScore", "largeStrScore", "yahtzeeScore" };
				for (int i = 0; i < boxes.Length; i++)
				{
					// 1, 2, 2, 3, 5 fits none of these boxes, so each scores 0. Undo then clears
					// the label and re-enables the box.
					Assert.Equal("0", Score(form, boxes[i], labels[i], 1, 2, 2, 3, 5));
					Call(form, "undoItem_Click", form, EventArgs.Empty);
					Assert.Equal("", Field<Label>(form, labels[i]).Text);
					Assert.True(Field<CheckBox>(form, boxes[i]).Enabled);
					// Chance is scored and undone as well, so nothing stays scored and the total
					// is still 0.
					Call(form, "checkBox_Click", Field<CheckBox>(form, "chanceCheckbox"), EventArgs.Empty);
					Call(form, "undoItem_Click", form, EventArgs.Empty);
				}
				Assert.Equal("0", Field<Label>(form, "overallScore").Text);
			}
		}

		[Fact]
		public void ATurnHasThreeRollsAndHeldDiceKeepTheirFaces()
		{
			using (MainForm main = new MainForm())
			using (YahtzeeForm form = new YahtzeeForm(main))
			{
				Roll(form);
				int held = DieValue(form, 0);
				// Holds die 0 through the next two rolls.
				Field<CheckBox>(form, "die1CheckBox").Checked = true;
				Roll(form);
				Roll(form);
				Assert.Equal(held, DieValue(form, 0));
				// After the third roll the roll button is disabled.
				Assert.False(Field<Button>(form, "rollButton").Enabled);

				// A turn of the screen lays the board out again and keeps the rolled faces.
				SetField(form, "screenMode", Utility.ScreenMode.NOT_SET);
				Call(form, "SetupBoardForScreenLayout");
				Image face = Field<ImageList>(form, "dieImageList").Images[held + 1];
				// Compares one pixel of die 1's picture with image held + 1 of the die image list.
				Assert.Equal(((Bitmap) face).GetPixel(16, 16), ((Bitmap) Field<PictureBox>(form, "die1").Image).GetPixel(16, 16));
				Assert.Equal("Roll (3)", Field<Button>(form, "rollButton").Text);
			}
		}
	}
}
