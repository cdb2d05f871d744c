using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZalraNix.Boxes;

namespace ZalraNix.Tests
{
	public class BoxesTests : TestBase
	{
		private void TapLine(BoxesForm form, Line line)
		{
			int x = (line.startPt.X + line.endPt.X) / 2;
			int y = (line.startPt.Y + line.endPt.Y) / 2;
			Call(form, "BoxesForm_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		[Fact]
		public void AGameIsPlayedToItsWinner()
		{
			using (MainForm main = new MainForm())
			using (BoxesForm form = new BoxesForm(main))
			{
				foreach (Line line in Field<ArrayList>(form, "lineList"))
				{
					Assert.False(Field<bool>(form, "gameOver"));
					TapLine(form, line);
				}

				Assert.True(Field<bool>(form, "gameOver"));
				int total1 = Field<int>(form, "player1Total");
				int total2 = Field<int>(form, "player2Total");
				Assert.Equal(25, total1 + total2);
				Assert.Equal(string.Format("Player {0} wins", total1 > total2 ? 1 : 2), Field<Label>(form, "winLabel").Text);

				// The next tap starts a new game.
				TapLine(form, (Line) Field<ArrayList>(form, "lineList")[0]);
				Assert.False(Field<bool>(form, "gameOver"));
				Assert.Equal(0, Field<int>(form, "player1Total"));
			}
		}

		[Fact]
		public void ClosingABoxKeepsTheTurnAndADrawnLineChangesNothing()
		{
			using (MainForm main = new MainForm())
			using (BoxesForm form = new BoxesForm(main))
			{
				ArrayList lines = Field<ArrayList>(form, "lineList");
				Box box = Field<Box[,]>(form, "boxList")[2, 2];

				// A tap by the top right corner, nearer the top line than the right one, draws the top line.
				Line top = (Line) lines[box.topLine];
				Call(form, "BoxesForm_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, top.endPt.X - 5, top.endPt.Y + 1, 0));		// player 1
				Assert.True(top.visible);
				Assert.False(((Line) lines[box.rightLine]).visible);
				Assert.Equal("Player 2", Field<Label>(form, "turnLabel").Text);

				// A tap on the line already drawn is no move: still player 2's turn.
				TapLine(form, (Line) lines[box.topLine]);
				Assert.Equal("Player 2", Field<Label>(form, "turnLabel").Text);
				Assert.Equal(Line.Owner.PLAYER_1, ((Line) lines[box.topLine]).lineOwner);

				TapLine(form, (Line) lines[box.leftLine]);		// player 2
				TapLine(form, (Line) lines[box.rightLine]);		// player 1
				TapLine(form, (Line) lines[box.bottomLine]);	// player 2 closes the box

				Assert.Equal(1, box.winnerID);
				Assert.Equal(1, Field<int>(form, "player2Total"));
				Assert.Equal("Player 2", Field<Label>(form, "turnLabel").Text);
			}
		}
	}
}
