/*
 * Plays tic-tac-toe by passing each square's picture box to the click handler. Play takes index
 * pairs, and turns alternate from Player 1, who is X. The tests check refusal of a taken square, a
 * three-in-a-row win and a tie.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZalraNix.TicTacToe;

namespace ZalraNix.Tests
{
	public class TicTacToeTests : TestBase
	{
		private void Play(TicTacToeForm form, params int[] squares)
		{
			Square[,] squareList = Field<Square[,]>(form, "squareList");
			for (int i = 0; i < squares.Length; i += 2)
			{
				// Each pair selects squareList[first, second], read as row then column in the tie
				// test's board.
				Call(form, "Image_Click", squareList[squares[i], squares[i + 1]].PictBox, EventArgs.Empty);
			}
		}

		private string Result(TicTacToeForm form)
		{
			return Field<Label>(form, "winText").Text;
		}

		[Fact]
		public void ThreeInARowWinsAndATakenSquareIsRefused()
		{
			using (MainForm main = new MainForm())
			using (TicTacToeForm form = new TicTacToeForm(main))
			{
				// X takes (0, 0) and O takes (1, 0).
				Play(form, 0, 0, 1, 0);
				// X on a taken square: refused, and still X's turn.
				Play(form, 0, 0);
				Assert.Equal(Square.SquareState.SetO, Field<Square[,]>(form, "squareList")[1, 0].State);
				Assert.Equal("Player 1 is up", Field<Label>(form, "msgText").Text);

				// X completes (0, 0), (0, 1) and (0, 2), with O's (1, 1) in between.
				Play(form, 0, 1, 1, 1, 0, 2);
				Assert.Equal("Player 1 wins!", Result(form));
			}
		}

		[Fact]
		public void AFullBoardWithoutALineIsATie()
		{
			using (MainForm main = new MainForm())
			using (TicTacToeForm form = new TicTacToeForm(main))
			{
				// X O X / X O O / O X X
				Play(form, 0, 0, 0, 1, 0, 2, 1, 1, 1, 0, 1, 2, 2, 1, 2, 0, 2, 2);
				Assert.Equal("Game is a tie", Result(form));
			}
		}
	}
}
