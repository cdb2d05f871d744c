/*
 * Plays the word game on a fixed board. NewGame overwrites each tile's letter from Rows, At builds
 * a mouse event at a tile's centre, and Word drags across tiles with mouse-down, mouse-moves and
 * mouse-up, reads the built word, then submits it. The tests check adjacency, duplicates, points
 * by length and the high score saved when time runs out.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Xunit;
using ZalraNix.Boggle;

namespace ZalraNix.Tests
{
	public class WordHuntTests : TestBase
	{
		/// <summary>
		/// Rows[row][col] fills tiles[col, row], so column 0 reads C R D P.
		/// </summary>
		private static readonly string[] Rows = { "CATS", "RENO", "DAME", "PILK" };

		private BoggleForm NewGame(MainForm main)
		{
			BoggleForm form = new BoggleForm(main);
			Tile[,] tiles = Field<Tile[,]>(form, "tileList");
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 4; col++)
				{
					// Overwrites the letters the form dealt, so the tests know every word on the
					// board.
					tiles[col, row].Letter = Rows[row][col].ToString();
				}
			}
			return form;
		}

		private MouseEventArgs At(BoggleForm form, int col, int row)
		{
			System.Drawing.Point pt = Field<Tile[,]>(form, "tileList")[col, row].GetCenterPoint();
			return new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
		}

		/// <summary>
		/// Drags across the tiles given as column, row pairs, then submits the word.
		/// </summary>
		private string Word(BoggleForm form, params int[] tiles)
		{
			Call(form, "BoggleForm_MouseDown", form, At(form, tiles[0], tiles[1]));
			for (int i = 2; i < tiles.Length; i += 2)
			{
				Call(form, "BoggleForm_MouseMove", form, At(form, tiles[i], tiles[i + 1]));
			}
			Call(form, "BoggleForm_MouseUp", form, At(form, tiles[tiles.Length - 2], tiles[tiles.Length - 1]));
			string word = Field<TextBox>(form, "currentWordTextBox").Text;
			Call(form, "submitButton_Click", form, EventArgs.Empty);
			return word;
		}

		[Fact]
		public void WordsAreScoredWhenTimeRunsOutAndTheTotalGoesIntoTheHighScores()
		{
			using (MainForm main = new MainForm())
			using (BoggleForm form = NewGame(main))
			using (ModalAnswerer answerer = new ModalAnswerer(DialogResult.OK))
			{
				Assert.Equal("CATS", Word(form, 0, 0, 1, 0, 2, 0, 3, 0));
				Assert.Equal("DAME", Word(form, 0, 2, 1, 2, 2, 2, 3, 2));
				// T (2,0), E (1,1), A (1,2), R (0,1): each step goes to a straight or diagonal
				// neighbour.
				Assert.Equal("TEAR", Word(form, 2, 0, 1, 1, 1, 2, 0, 1));

				SetField(form, "timeRemaining", 0);
				// With no time left, one tick ends the game.
				Call(form, "gameTimer_Tick", form, EventArgs.Empty);

				// Time is up, the word list, and the name for the high score.
				Assert.Equal(3, answerer.Seen.Count);
				// Three four-letter words at 1 point each give 3.
				Assert.Equal("3 pts", Field<Label>(form, "numPointsLabel").Text);
				Assert.Equal(3, Utility.ReadIntFromRegistry("Word Hunt", "Score0", 0));
			}
		}

		[Fact]
		public void OnlyNeighbouringTilesJoinAndAWordCountsOnce()
		{
			using (MainForm main = new MainForm())
			using (BoggleForm form = NewGame(main))
			{
				// C to T skips a tile: T isn't taken. Dragging back onto A cuts the path to it.
				Call(form, "BoggleForm_MouseDown", form, At(form, 0, 0));
				// (2, 0) is two columns from C, so it is not joined. A (1, 0) then joins, and so
				// does E (1, 1).
				Call(form, "BoggleForm_MouseMove", form, At(form, 2, 0));
				Call(form, "BoggleForm_MouseMove", form, At(form, 1, 0));
				Call(form, "BoggleForm_MouseMove", form, At(form, 1, 1));
				// Moving back onto A cuts the path to C A.
				Call(form, "BoggleForm_MouseMove", form, At(form, 1, 0));
				Assert.Equal("CA", Field<TextBox>(form, "currentWordTextBox").Text);
				// A two-letter path can't be submitted.
				Assert.False(Field<Button>(form, "submitButton").Enabled);

				// C, E, M along the diagonal.
				Word(form, 0, 0, 1, 1, 2, 2);
				Assert.False(Field<Timer>(form, "dupWordTimer").Enabled);
				Word(form, 0, 0, 1, 1, 2, 2);
				// "Duplicate word!" shows while its timer runs.
				Assert.True(Field<Timer>(form, "dupWordTimer").Enabled);
				Assert.Equal(1, Field<ArrayList>(form, "wordList").Count);
			}
		}

		[Fact]
		public void PointsGrowWithTheLengthOfTheWord()
		{
			using (MainForm main = new MainForm())
			using (BoggleForm form = NewGame(main))
			{
				ArrayList words = Field<ArrayList>(form, "wordList");
				// Lengths 3 to 9 score 1, 1, 2, 3, 5, 11 and 11. CalculatePointTotal reads
				// wordList directly, so the words need not be on the board.
				int[] expected = { 1, 1, 2, 3, 5, 11, 11 };
				for (int length = 3; length <= 9; length++)
				{
					words.Clear();
					words.Add(new string('A', length));
					Assert.Equal(expected[length - 3], (int) Call(form, "CalculatePointTotal"));
				}
			}
		}
	}
}
