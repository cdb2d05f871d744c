using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZalraNix.Checkers;

namespace ZalraNix.Tests
{
	public class CheckersTests : TestBase
	{
		private Square At(CheckersForm form, int x, int y)
		{
			return (Square) Call(form, "GetSquareFromXYValue", x, y);
		}

		/// <summary>
		/// Empties the board, then puts the given pieces on it: x, y, colour (0 black, 1 red) and
		/// king flag a piece.
		/// </summary>
		private void SetBoard(CheckersForm form, params int[][] pieces)
		{
			foreach (Square square in Field<Square[,]>(form, "checkerBoard"))
			{
				square.IsEmpty = true;
			}
			ArrayList checkerList = Field<ArrayList>(form, "checkerList");
			foreach (int[] piece in pieces)
			{
				Checker checker = new Checker(piece[2] == 0 ? Checker.CheckerColor.BLACK : Checker.CheckerColor.RED);
				checker.IsKing = piece[3] == 1;
				At(form, piece[0], piece[1]).CheckerIndex = checkerList.Add(checker);
			}
		}

		private MouseEventArgs Mouse(CheckersForm form, int x, int y)
		{
			int size = Field<int>(form, "squareSize");
			Point pt = At(form, x, y).PixelPt;
			return new MouseEventArgs(MouseButtons.Left, 1, pt.X + size / 2, pt.Y + size / 2, 0);
		}

		/// <summary>
		/// Drags the piece at the first square over the others in turn, and lets go on the last.
		/// </summary>
		private void Drag(CheckersForm form, params int[] squares)
		{
			Call(form, "CheckersForm_MouseDown", form, Mouse(form, squares[0], squares[1]));
			for (int i = 2; i < squares.Length; i += 2)
			{
				Call(form, "CheckersForm_MouseMove", form, Mouse(form, squares[i], squares[i + 1]));
			}
			Call(form, "CheckersForm_MouseUp", form, Mouse(form, squares[squares.Length - 2], squares[squares.Length - 1]));
		}

		private string Status(CheckersForm form)
		{
			return Field<Label>(form, "currentPlayerText").Text;
		}

		[Fact]
		public void ADoubleJumpTakesTheLastPiecesAndWins()
		{
			using (MainForm main = new MainForm())
			using (CheckersForm form = new CheckersForm(main))
			{
				SetBoard(form, new int[] { 0, 0, 0, 0 }, new int[] { 1, 1, 1, 0 }, new int[] { 3, 3, 1, 0 });
				Drag(form, 0, 0, 2, 2, 4, 4);

				Assert.True(At(form, 1, 1).IsEmpty);
				Assert.True(At(form, 3, 3).IsEmpty);
				Assert.False(At(form, 4, 4).IsEmpty);
				Assert.Equal("Player 1 wins!", Status(form));
				Assert.True(Field<bool>(form, "gameOver"));
			}
		}

		[Fact]
		public void StepsGoForwardOnlyUntilAPieceIsCrowned()
		{
			using (MainForm main = new MainForm())
			using (CheckersForm form = new CheckersForm(main))
			{
				// The first game: black steps forward and red answers.
				Drag(form, 2, 2, 3, 3);
				Assert.True(At(form, 2, 2).IsEmpty);
				Assert.False(At(form, 3, 3).IsEmpty);
				Assert.Equal("Player 2", Status(form));

				SetBoard(form, new int[] { 1, 5, 0, 0 }, new int[] { 6, 6, 1, 0 }, new int[] { 7, 1, 1, 0 });
				SetField(form, "player1Turn", true);
				Call(form, "UpdateCurrentPlayerInfo");

				// Backwards, sideways or two squares without a jump: refused.
				Drag(form, 1, 5, 0, 4);
				Drag(form, 1, 5, 3, 5);
				Drag(form, 1, 5, 3, 7);
				Assert.False(At(form, 1, 5).IsEmpty);
				Assert.Equal("Player 1", Status(form));

				Drag(form, 1, 5, 2, 6);
				Drag(form, 7, 1, 6, 0);		// red
				Drag(form, 2, 6, 1, 7);		// black reaches the last row
				Checker king = (Checker) Field<ArrayList>(form, "checkerList")[At(form, 1, 7).CheckerIndex];
				Assert.True(king.IsKing);

				Drag(form, 6, 0, 5, 1);		// red
				Drag(form, 1, 7, 2, 6);		// the king moves backwards
				Assert.False(At(form, 2, 6).IsEmpty);
				Assert.True(At(form, 1, 7).IsEmpty);
			}
		}
	}
}
