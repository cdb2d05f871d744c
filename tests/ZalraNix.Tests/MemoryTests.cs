/*
 * Plays a whole ConcentrationForm game through its mouse-up handler. A mismatched pair turns back
 * face down after one animation tick. Every pair is then matched, and the time set beforehand is
 * stored as the first best time.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZalraNix.Concentration;

namespace ZalraNix.Tests
{
	public class MemoryTests : TestBase
	{
		private void Tap(ConcentrationForm form, Card card)
		{
			// The +5 offset puts the tap just inside the card's top-left corner.
			Call(form, "ConcentrationForm_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, card.Location.X + 5, card.Location.Y + 5, 0));
		}

		[Fact]
		public void AMismatchTurnsBackAndClearingTheBoardRecordsTheTime()
		{
			using (MainForm main = new MainForm())
			using (ConcentrationForm form = new ConcentrationForm(main))
			using (new ModalAnswerer(DialogResult.OK))
			{
				Card[,] cards = Field<Card[,]>(form, "cardList");
				Card first = cards[0, 0];
				Card other = null;
				foreach (Card card in cards)
				{
					if (other == null && card.ImageListIndex != first.ImageListIndex)
					{
						other = card;
					}
				}

				Tap(form, first);
				Tap(form, other);
				Assert.True(first.FaceUp && other.FaceUp);
				Assert.True(Field<Timer>(form, "gameTimer").Enabled);
				Call(form, "animationTimer_Tick", form, EventArgs.Empty);
				Assert.False(first.FaceUp || other.FaceUp);

				// The seconds are set by hand so the recorded time is known: 77 must come back as
				// Score0.
				SetField(form, "numSeconds", 77);
				foreach (Card card in cards)
				{
					if (card.FaceUp)
					{
						continue;
					}
					// Each card still face down is tapped, then its match. The card itself is face
					// up by then, so the inner check skips it.
					Tap(form, card);
					foreach (Card pair in cards)
					{
						if (!pair.FaceUp && pair.ImageListIndex == card.ImageListIndex)
						{
							Tap(form, pair);
						}
					}
					Assert.True(card.FaceUp);
				}

				Assert.True(Field<bool>(form, "gameOver"));
				Assert.Equal(77, Utility.ReadIntFromRegistry("Memory", "Score0", 0));
			}
		}
	}
}
