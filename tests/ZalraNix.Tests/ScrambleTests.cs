/*
 * Drives the sliding-tile puzzle form through its private handlers by reflection. NewGame picks a
 * board size through the size menu handler. SetTiles writes a known layout straight into the tile
 * grid and the free-space field, and Tap sends a mouse-up at a tile's centre. The tests then read
 * the grid back and check moves, wins, the per-size high score and the size remembered in the
 * registry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZalraNix.Scramble;

namespace ZalraNix.Tests
{
	public class ScrambleTests : TestBase
	{
		private ScrambleForm NewGame(MainForm main, int size)
		{
			ScrambleForm form = new ScrambleForm(main);
			// The size picks its menu item by index size - 3, so 3, 4 and 5 map to the three items
			// in order.
			MenuItem[] items = { Field<MenuItem>(form, "threeSizeItem"), Field<MenuItem>(form, "fourSizeItem"), Field<MenuItem>(form, "fiveSizeItem") };
			Call(form, "sizeChangeClick", items[size - 3], EventArgs.Empty);
			return form;
		}

		/// <summary>
		/// Lays the tiles out in order, row by row, with the free space at the given cell and the
		/// tiles after it moved back one place.
		/// </summary>
		private void SetTiles(ScrambleForm form, int freeCol, int freeRow)
		{
			Tile[,] tiles = Field<Tile[,]>(form, "tileList");
			int dim = tiles.GetLength(0);
			int value = 0;
			for (int row = 0; row < dim; row++)
			{
				for (int col = 0; col < dim; col++)
				{
					// The grid is indexed [col, row]. On a 3x3 board with the free space at (0, 2)
					// the rows read 0 1 2 / 3 4 5 / free 6 7.
					tiles[col, row].TileValue = (col == freeCol && row == freeRow) ? Tile.FREESPACE_VALUE : value++;
				}
			}
			// Sets the form's free-space position to the same cell as the grid just written.
			SetField(form, "freeSpacePos", new Point(freeCol, freeRow));
		}

		private void Tap(ScrambleForm form, int col, int row)
		{
			Tile tile = Field<Tile[,]>(form, "tileList")[col, row];
			// Aims at the tile's centre, TilePos plus half of TileSize, so the tap lands inside
			// the tile at any board size.
			Call(form, "ScrambleForm_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, tile.TilePos.X + tile.TileSize / 2, tile.TilePos.Y + tile.TileSize / 2, 0));
		}

		private int ValueAt(ScrambleForm form, int col, int row)
		{
			return Field<Tile[,]>(form, "tileList")[col, row].TileValue;
		}

		[Fact]
		public void ASolvedPuzzleWinsAndRecordsItsTimeForItsSize()
		{
			using (MainForm main = new MainForm())
			using (ScrambleForm form = NewGame(main, 3))
			using (ModalAnswerer answerer = new ModalAnswerer(DialogResult.OK))
			{
				SetTiles(form, 0, 2);
				// Sets a known elapsed time so the recorded score can be checked.
				SetField(form, "numSeconds", 42);

				// The tap is in the free space's row, so 6 and 7 slide left and the free space
				// ends in the last cell, which solves the board.
				Tap(form, 2, 2);
				Assert.True(Field<bool>(form, "gameOver"));
				Assert.Equal(42, Utility.ReadIntFromRegistry("Scramble\\HighScore3x3", "Score0", 0));
				Assert.Equal(0, Utility.ReadIntFromRegistry("Scramble\\HighScore4x4", "NumScores", 0));
			}

			// The size chosen is there again at the next start.
			using (MainForm main = new MainForm())
			using (ScrambleForm form = new ScrambleForm(main))
			{
				// A new form built without choosing a size comes up with a 3x3 grid.
				Assert.Equal(3, Field<Tile[,]>(form, "tileList").GetLength(0));
			}
		}

		[Fact]
		public void ATapInTheFreeSpacesRowOrColumnSlidesTheTilesAndAnyOtherDoesNothing()
		{
			using (MainForm main = new MainForm())
			using (ScrambleForm form = NewGame(main, 4))
			{
				// Gives 0 1 2 3 / 4 free 5 6 / 7 8 9 10 / 11 12 13 14.
				SetTiles(form, 1, 1);

				// (3, 2) shares neither the row nor the column of the free space at (1, 1).
				Tap(form, 3, 2);
				Assert.Equal(Tile.FREESPACE_VALUE, ValueAt(form, 1, 1));

				// Tiles 5 and 6 slide left, and the free space moves to (3, 1).
				Tap(form, 3, 1);
				Assert.Equal(5, ValueAt(form, 1, 1));
				Assert.Equal(6, ValueAt(form, 2, 1));
				Assert.Equal(Tile.FREESPACE_VALUE, ValueAt(form, 3, 1));

				// Column 3 now reads 3, free, 10, 14, so 10 and 14 move up one cell each.
				Tap(form, 3, 3);
				Assert.Equal(10, ValueAt(form, 3, 1));
				Assert.Equal(14, ValueAt(form, 3, 2));
				Assert.Equal(Tile.FREESPACE_VALUE, ValueAt(form, 3, 3));
				Assert.False(Field<bool>(form, "gameOver"));
			}
		}

		[Fact]
		public void EveryShuffleCanBeSolved()
		{
			using (MainForm main = new MainForm())
			using (ScrambleForm form = NewGame(main, 4))
			{
				for (int game = 0; game < 50; game++)
				{
					Call(form, "RandomizeTileValues");
					Tile[,] tiles = Field<Tile[,]>(form, "tileList");
					Assert.Equal(Tile.FREESPACE_VALUE, tiles[3, 3].TileValue);

					// With the free space in the last corner, an even count of pairs out of order
					// can be put in order.
					int inversions = 0;
					// Walks the 15 tile cells in reading order, column a % 4 and row a / 4,
					// leaving out the free cell (3, 3).
					for (int a = 0; a < 15; a++)
					{
						for (int b = a + 1; b < 15; b++)
						{
							inversions += tiles[a % 4, a / 4].TileValue > tiles[b % 4, b / 4].TileValue ? 1 : 0;
						}
					}
					Assert.Equal(0, inversions % 2);
				}
			}
		}
	}
}
