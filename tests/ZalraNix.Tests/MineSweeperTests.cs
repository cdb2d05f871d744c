using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZalraNix.MineSweeper;

namespace ZalraNix.Tests
{
	public class MineSweeperTests : TestBase
	{
		/// <summary>
		/// A new game with its mines moved to the given squares.
		/// </summary>
		private MineSweeperForm NewGame(MainForm main, params Point[] mines)
		{
			MineSweeperForm form = new MineSweeperForm(main);
			bool[,] mineList = Field<bool[,]>(form, "mineList");
			Array.Clear(mineList, 0, mineList.Length);
			foreach (Point mine in mines)
			{
				mineList[mine.X, mine.Y] = true;
			}
			return form;
		}

		/// <summary>
		/// The whole first row and two squares of the second.
		/// </summary>
		private static readonly Point[] TenMines =
		{
			new Point(0, 0), new Point(1, 0), new Point(2, 0), new Point(3, 0), new Point(4, 0),
			new Point(5, 0), new Point(6, 0), new Point(7, 0), new Point(0, 1), new Point(1, 1)
		};

		private void Tap(MineSweeperForm form, int col, int row, MouseButtons button)
		{
			int size = Field<int>(form, "squareSize");
			Point start = Field<Point>(form, "startPt");
			Call(form, "MineSweeperForm_MouseUp", form, new MouseEventArgs(button, 1, start.X + col * size + size / 2, start.Y + row * size + size / 2, 0));
		}

		private string Result(MineSweeperForm form)
		{
			return Field<Label>(form, "resultLabel").Text;
		}

		[Fact]
		public void AGameIsPlayedToAWin()
		{
			using (MainForm main = new MainForm())
			using (MineSweeperForm form = NewGame(main, TenMines))
			{
				// The bottom corner has no mine about it: it uncovers every square but the mines.
				Tap(form, 7, 7, MouseButtons.Left);
				Assert.Equal("You win!", Result(form));
				Assert.True(Field<bool>(form, "gameOver"));

				// The next tap starts a new game with ten mines placed anew.
				Tap(form, 0, 0, MouseButtons.Left);
				Assert.False(Field<bool>(form, "gameOver"));
				int mines = 0;
				foreach (bool mine in Field<bool[,]>(form, "mineList"))
				{
					mines += mine ? 1 : 0;
				}
				Assert.Equal(10, mines);
			}
		}

		[Fact]
		public void AGameIsPlayedToALossThatUncoversTheMines()
		{
			using (MainForm main = new MainForm())
			using (MineSweeperForm form = NewGame(main, TenMines))
			{
				Tap(form, 2, 1, MouseButtons.Left);
				Assert.Equal("", Result(form));
				Tap(form, 5, 0, MouseButtons.Left);
				Assert.Equal("You lose!", Result(form));
				bool[,] uncovered = Field<bool[,]>(form, "uncoveredList");
				foreach (Point mine in TenMines)
				{
					Assert.True(uncovered[mine.X, mine.Y]);
				}
			}
		}

		[Fact]
		public void NeighbourCountsAndTheSpreadOfEmptySquares()
		{
			using (MainForm main = new MainForm())
			using (MineSweeperForm form = NewGame(main, new Point(0, 0), new Point(2, 0), new Point(1, 2), new Point(7, 7)))
			{
				Assert.Equal(3, (int) Call(form, "GetNeighbourMineCount", 1, 1));
				Assert.Equal(1, (int) Call(form, "GetNeighbourMineCount", 6, 6));
				Assert.Equal(0, (int) Call(form, "GetNeighbourMineCount", 5, 5));

				// A square with a neighbouring mine uncovers only itself.
				Tap(form, 1, 1, MouseButtons.Left);
				Assert.Equal(1, Field<int>(form, "numUncovered"));

				// One with none uncovers its neighbours in turn, up to the numbered squares.
				Tap(form, 5, 3, MouseButtons.Left);
				bool[,] uncovered = Field<bool[,]>(form, "uncoveredList");
				Assert.True(uncovered[7, 0]);
				Assert.True(uncovered[6, 6]);
				Assert.False(uncovered[7, 7]);
				Assert.True(uncovered[0, 7]);
				// No empty square touches this one.
				Assert.False(uncovered[0, 1]);
			}
		}

		[Fact]
		public void AFlagStopsATapAndCountsAgainstTheMines()
		{
			using (MainForm main = new MainForm())
			using (MineSweeperForm form = NewGame(main, TenMines))
			{
				Label minesLeft = Field<Label>(form, "minesLeftLabel");
				Assert.Equal("10", minesLeft.Text);

				Tap(form, 3, 0, MouseButtons.Right);
				Assert.Equal("9", minesLeft.Text);
				Tap(form, 3, 0, MouseButtons.Left);
				Assert.False(Field<bool>(form, "gameOver"));

				Tap(form, 3, 0, MouseButtons.Right);
				Assert.Equal("10", minesLeft.Text);

				// An uncovered square takes no flag, and a second tap on it does nothing.
				Tap(form, 2, 1, MouseButtons.Left);
				Tap(form, 2, 1, MouseButtons.Right);
				Tap(form, 2, 1, MouseButtons.Left);
				Assert.Equal("10", minesLeft.Text);
				Assert.Equal(1, Field<int>(form, "numUncovered"));
			}
		}
	}
}
