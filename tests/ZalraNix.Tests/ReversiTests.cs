/*
 * Makes Reversi moves through OthelloForm's mouse handlers at square centres and checks the board,
 * the disc totals and the status label. SetBoard builds small positions. Because the form keeps
 * its own disc totals, SetBoard also sets them to the number of discs placed.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZalraNix.Othello;

namespace ZalraNix.Tests
{
	public class ReversiTests : TestBase
	{
		private void Tap(OthelloForm form, int x, int y)
		{
			int size = Field<int>(form, "squareSize");
			// Square (x, y) is found from boardX and boardY in steps of squareSize, and size / 2
			// aims the tap at the square's centre.
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, Field<int>(form, "boardX") + x * size + size / 2, Field<int>(form, "boardY") + y * size + size / 2, 0);
			Call(form, "OthelloForm_MouseDown", form, e);
			Call(form, "OthelloForm_MouseUp", form, e);
		}

		/// <summary>
		/// Empties the board and puts player 1's discs, then player 2's, on it.
		/// </summary>
		private void SetBoard(OthelloForm form, Point[] player1, Point[] player2)
		{
			Square[,] board = Field<Square[,]>(form, "board");
			foreach (Square square in board)
			{
				square.MakeEmpty();
			}
			foreach (Point pt in player1)
			{
				board[pt.X, pt.Y].MakePlayer1Token();
			}
			foreach (Point pt in player2)
			{
				board[pt.X, pt.Y].MakePlayer2Token();
			}
			SetField(form, "player1Total", player1.Length);
			SetField(form, "player2Total", player2.Length);
		}

		private string Status(OthelloForm form)
		{
			return Field<Label>(form, "currentPlayerText").Text;
		}

		[Fact]
		public void ADiscFlipsALineAndASquareThatFlipsNothingIsRefused()
		{
			using (MainForm main = new MainForm())
			using (OthelloForm form = new OthelloForm(main))
			{
				Square[,] board = Field<Square[,]>(form, "board");

				Tap(form, 0, 0);
				Assert.True(board[0, 0].IsEmpty);
				Assert.Equal("Player 1", Status(form));

				// The totals 4 and 1 follow from two discs each at the start: player 1 gets 2 + 1
				// placed + 1 flipped = 4, and player 2 has 2 − 1 = 1.
				Tap(form, 5, 3);
				Assert.True(board[5, 3].IsPlayer1Token);
				Assert.True(board[4, 3].IsPlayer1Token);
				Assert.Equal(4, Field<int>(form, "player1Total"));
				Assert.Equal(1, Field<int>(form, "player2Total"));
				Assert.Equal("Player 2", Status(form));
			}
		}

		[Fact]
		public void APlayerWithNoMovePassesAndTheGameEndsWithTheWinner()
		{
			using (MainForm main = new MainForm())
			using (OthelloForm form = new OthelloForm(main))
			using (ModalAnswerer answerer = new ModalAnswerer(DialogResult.OK))
			{
				SetBoard(form, new Point[] { new Point(0, 0) }, new Point[] { new Point(1, 0), new Point(0, 1) });

				// (2, 0) flanks (1, 0), leaving player 2 only (0, 1), which has no line to flank.
				// One dialog reports the pass, and the turn stays with player 1.
				Tap(form, 2, 0);
				Assert.Equal(1, answerer.Seen.Count);
				Assert.Equal("Player 1", Status(form));

				// (0, 2) flanks (0, 1), which leaves only player 1's discs on the board.
				Tap(form, 0, 2);
				Assert.Equal("Player 1 wins!", Status(form));
				Assert.True(Field<bool>(form, "gameOver"));
			}
		}

		[Fact]
		public void AGameWhereNeitherCanMoveWithEqualDiscsIsATie()
		{
			using (MainForm main = new MainForm())
			using (OthelloForm form = new OthelloForm(main))
			{
				SetBoard(form, new Point[] { new Point(0, 0) },
					new Point[] { new Point(1, 0), new Point(7, 5), new Point(7, 6), new Point(7, 7) });

				// After (1, 0) flips, each side has three discs and neither can move, since player
				// 2's discs in column 7 touch none of player 1's.
				Tap(form, 2, 0);
				Assert.Equal("Tied game!", Status(form));
			}
		}
	}
}
