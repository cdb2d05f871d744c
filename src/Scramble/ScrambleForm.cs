/*
 * Runs a sliding-tile puzzle on a 3x3, 4x4 or 5x5 board, with a seconds timer and a best-time list
 * per size. The constructor builds six layouts, picks one from the saved size index and the
 * current orientation, and starts a game. BeginGame shuffles values into a fixed grid of Tile
 * objects, and the Paint handler draws the grid. Each click slides tiles toward the single free
 * space, redraws only the touched tiles and checks for the solved order. curLayoutIndex is shared
 * state: it selects the layout in both orientation lists and also the best-time list, so those
 * lists must stay in the same order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace ZalraNix.Scramble
{
	public class ScrambleForm : System.Windows.Forms.Form
	{
		private const string GAME_NAME = "Scramble";
		private const string HELP_ANCHOR = "scramble";
		private const string KEYNAME = "Scramble";
		private const string VALUE_NAME = "TileDimension";
		private const string HIGHSCORE_3x3 = "Scramble\\HighScore3x3";
		private const string HIGHSCORE_4x4 = "Scramble\\HighScore4x4";
		private const string HIGHSCORE_5x5 = "Scramble\\HighScore5x5";

		/// <summary>
		/// Orientation that the layout and labels were last arranged for; NOT_SET makes the first
		/// resize arrange them for whichever orientation is current.
		/// </summary>
		private Utility.ScreenMode screenMode;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem startGameItem;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.MenuItem aboutItem;
		private InputPanel inputPanel;
		private System.Windows.Forms.MenuItem sizeItem;
		private System.Windows.Forms.MenuItem threeSizeItem;
		private System.Windows.Forms.MenuItem fourSizeItem;
		private System.Windows.Forms.MenuItem fiveSizeItem;
		private System.Windows.Forms.MenuItem gameItem;
		private System.Windows.Forms.MenuItem helpItem;
		private System.Windows.Forms.Timer gameTimer;
		private System.Windows.Forms.Label timerLabel;
		private System.Windows.Forms.Label timeTitleLabel;
		/// <summary>
		/// Grid column (X) and row (Y) of the free space, not pixels; RandomizeTileValues and the
		/// MouseUp slide keep it in step with the tile values.
		/// </summary>
		private Point freeSpacePos;
		private Form parentForm;
		private ArrayList portraitBoardLayouts;
		private ArrayList landscapeBoardLayouts;
		private int numSeconds;
		private System.Windows.Forms.Label winText;
		private bool gameOver;
		/// <summary>
		/// Set by Deactivate so that Activated restarts only a timer that was running.
		/// </summary>
		private bool timerRunningWhenDeactivated;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem highScoreThreeByThreeItem;
		private System.Windows.Forms.MenuItem highScoreFourByFourItem;
		private System.Windows.Forms.MenuItem highScoreFiveByFiveItem;
		private HighScoreMgr threeByThreeHighScoreMgr;
		private HighScoreMgr fourByFourHighScoreMgr;
		private HighScoreMgr fiveByFiveHighScoreMgr;

		/// <summary>
		/// Indexed [column, row]; after SetupForCurrentLayout its size matches curLayout.Dimension.
		/// </summary>
		private Tile[,] tileList = null;
		private BoardLayout curLayout = null;
		/// <summary>
		/// 0, 1 or 2 for the 3x3, 4x4 and 5x5 boards, in both layout lists and in the best-time
		/// selection.
		/// </summary>
		private int curLayoutIndex = 0;

		public ScrambleForm(Form parent)
		{
			InitializeComponent();

			parentForm = parent;
			screenMode = Utility.ScreenMode.NOT_SET;
			inputPanel = new InputPanel();
			inputPanel.Enabled = false;
			threeByThreeHighScoreMgr = new HighScoreMgr(false, HIGHSCORE_3x3, "{0} secs", "Scramble 3x3 Best Times");
			fourByFourHighScoreMgr = new HighScoreMgr(false, HIGHSCORE_4x4, "{0} secs", "Scramble 4x4 Best Times");
			fiveByFiveHighScoreMgr = new HighScoreMgr(false, HIGHSCORE_5x5, "{0} secs", "Scramble 5x5 Best Times");
			timerRunningWhenDeactivated = false;
			
			// Layouts must exist before SetupForCurrentLayout indexes them; the saved index
			// defaults to 1, the 4x4 board.
			InitAllLayouts();

			SetupForCurrentLayout(Utility.ReadIntFromRegistry(KEYNAME, VALUE_NAME, 1));
			PositionTiles();
			// Places the labels for the screen's orientation before the game first shows.
			ScrambleForm_Resize(this, EventArgs.Empty);
			BeginGame();
		}

		/// <summary>
		/// Replaces the tile grid with a new one sized for layout newIndex in the current
		/// orientation and positions it. newIndex must be 0 to 2, because each list holds three
		/// layouts. The new tiles have no shuffled values, so callers follow with BeginGame.
		/// </summary>
		private void SetupForCurrentLayout(int newIndex)
		{
			if (tileList != null)
			{
				for (int i=0; i<=tileList.GetUpperBound(0); i++)
				{
					for (int j=0; j<=tileList.GetUpperBound(1); j++)
						tileList[i,j] = null;
				}

				tileList = null;
			}
			
			if (Utility.GetIsPortraitMode())
				curLayout = (BoardLayout) portraitBoardLayouts[newIndex];
			else
				curLayout = (BoardLayout) landscapeBoardLayouts[newIndex];

			tileList = new Tile[curLayout.Dimension, curLayout.Dimension];
			for (int i=0; i<curLayout.Dimension; i++)
			{
				for (int j=0; j<curLayout.Dimension; j++)
					tileList[i,j] = new Tile(i, j);
			}

			PositionTiles();
			// Resize later uses this index to switch to the other orientation's layout of the same
			// size.
			curLayoutIndex = newIndex;
		}

		/// <summary>
		/// Index 0, 1 and 2 in each list are the 3x3, 4x4 and 5x5 boards, sharing one menu item per
		/// size. Tile sizes keep portrait boards about 230 pixels wide (3*78 = 234, 5*46 = 230) and
		/// landscape boards at most 180 (4*45 = 5*36 = 180), leaving room for the labels below or
		/// beside the board.
		/// </summary>
		private void InitAllLayouts()
		{
			float fontSize;

			// Portraits
			portraitBoardLayouts = new ArrayList(3);
			fontSize = 24F;
			portraitBoardLayouts.Add(new BoardLayout(3, 4, 4, 78, fontSize, threeSizeItem));
			fontSize = 21.75F;
			portraitBoardLayouts.Add(new BoardLayout(4, 4, 4, 58, fontSize, fourSizeItem));
			fontSize = 17.75F;
			portraitBoardLayouts.Add(new BoardLayout(5, 4, 4, 46, fontSize, fiveSizeItem));

			// Landscapes
			landscapeBoardLayouts = new ArrayList(3);
			fontSize = 22.75F;
			landscapeBoardLayouts.Add(new BoardLayout(3, 5, 4, 58, fontSize, threeSizeItem));
			fontSize = 17.75F;
			landscapeBoardLayouts.Add(new BoardLayout(4, 5, 2, 45, fontSize, fourSizeItem));
			fontSize = 13.75F;
			landscapeBoardLayouts.Add(new BoardLayout(5, 5, 2, 36, fontSize, fiveSizeItem));
		}

		/// <summary>
		/// Sets each tile's pixel square from its column i and row j; e.g. in the portrait 4x4
		/// layout, tile [2,1] lands at (4+2*58, 4+1*58) = (120, 62). It must rerun whenever
		/// curLayout changes, or tiles keep their old pixel positions.
		/// </summary>
		private void PositionTiles()
		{
			for (int i=0; i<curLayout.Dimension; i++)
			{
				for (int j=0; j<curLayout.Dimension; j++)
				{
					Tile t = tileList[i,j];
					int x = (curLayout.StartPt.X) + (i * curLayout.TileSize);
					int y = (curLayout.StartPt.Y) + (j * curLayout.TileSize);
					
					t.TilePos = new Point(x, y);
					t.TileSize = curLayout.TileSize;
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.gameItem = new System.Windows.Forms.MenuItem();
			this.startGameItem = new System.Windows.Forms.MenuItem();
			this.sizeItem = new System.Windows.Forms.MenuItem();
			this.threeSizeItem = new System.Windows.Forms.MenuItem();
			this.fourSizeItem = new System.Windows.Forms.MenuItem();
			this.fiveSizeItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.highScoreThreeByThreeItem = new System.Windows.Forms.MenuItem();
			this.highScoreFourByFourItem = new System.Windows.Forms.MenuItem();
			this.highScoreFiveByFiveItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.gameTimer = new System.Windows.Forms.Timer();
			this.timerLabel = new System.Windows.Forms.Label();
			this.timeTitleLabel = new System.Windows.Forms.Label();
			this.winText = new System.Windows.Forms.Label();
			
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.gameItem);
			// 
			// gameItem
			// 
			this.gameItem.MenuItems.Add(this.startGameItem);
			this.gameItem.MenuItems.Add(this.sizeItem);
			this.gameItem.MenuItems.Add(this.menuItem1);
			this.gameItem.MenuItems.Add(this.exitItem);
			this.gameItem.MenuItems.Add(this.menuItem4);
			this.gameItem.MenuItems.Add(this.helpItem);
			this.gameItem.MenuItems.Add(this.aboutItem);
			this.gameItem.Text = "Game";
			this.gameItem.Popup += new System.EventHandler(this.gameItem_Popup);
			// 
			// startGameItem
			// 
			this.startGameItem.Text = "Start New Game";
			this.startGameItem.Click += new System.EventHandler(this.startGameItem_Click);

			// sizeItem
			// 
			this.sizeItem.MenuItems.Add(this.threeSizeItem);
			this.sizeItem.MenuItems.Add(this.fourSizeItem);
			this.sizeItem.MenuItems.Add(this.fiveSizeItem);
			this.sizeItem.Text = "Puzzle Size";

			// threeSizeItem
			// 
			this.threeSizeItem.Text = "3 x 3";
			this.threeSizeItem.Click += new System.EventHandler(this.sizeChangeClick);

			// fourSizeItem
			// 
			this.fourSizeItem.Text = "4 x 4";
			this.fourSizeItem.Click += new System.EventHandler(this.sizeChangeClick);

			// fiveSizeItem
			// 
			this.fiveSizeItem.Text = "5 x 5";
			this.fiveSizeItem.Click += new System.EventHandler(this.sizeChangeClick);

			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.highScoreThreeByThreeItem);
			this.menuItem1.MenuItems.Add(this.highScoreFourByFourItem);
			this.menuItem1.MenuItems.Add(this.highScoreFiveByFiveItem);
			this.menuItem1.Text = "View Best Times...";

			// highScoreThreeByThreeItem
			// 
			this.highScoreThreeByThreeItem.Text = "3 x 3";
			this.highScoreThreeByThreeItem.Click += new System.EventHandler(this.highScoreItem_Click);

			// highScoreFourByFourItem
			// 
			this.highScoreFourByFourItem.Text = "4 x 4";
			this.highScoreFourByFourItem.Click += new System.EventHandler(this.highScoreItem_Click);

			// highScoreFiveByFiveItem
			// 
			this.highScoreFiveByFiveItem.Text = "5 x 5";
			this.highScoreFiveByFiveItem.Click += new System.EventHandler(this.highScoreItem_Click);

			// exitItem
			// 
			this.exitItem.Text = "Close Game";
			this.exitItem.Click += new System.EventHandler(this.exitItem_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// helpItem
			// 
			this.helpItem.Text = "Help";
			this.helpItem.Click += new System.EventHandler(this.helpItem_Click);
			// 
			// aboutItem
			// 
			this.aboutItem.Text = "About";
			this.aboutItem.Click += new System.EventHandler(this.aboutItem_Click);
			// 
			// gameTimer
			// 
			this.gameTimer.Interval = 1000;
			this.gameTimer.Tick += new System.EventHandler(this.gameTimer_Tick);
			// 
			// timerLabel
			// 
			this.timerLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.timerLabel.Location = new System.Drawing.Point(56, 248);
			this.timerLabel.Size = new System.Drawing.Size(36, 20);
			this.timerLabel.Text = "999";
			// 
			// timeTitleLabel
			// 
			this.timeTitleLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.timeTitleLabel.Location = new System.Drawing.Point(8, 248);
			this.timeTitleLabel.Size = new System.Drawing.Size(48, 20);
			this.timeTitleLabel.Text = "Time:";
			// 
			// winText
			// 
			this.winText.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.winText.Location = new System.Drawing.Point(129, 248);
			this.winText.Size = new System.Drawing.Size(80, 20);
			this.winText.Text = "YOU WIN!!";
			// 
			// ScrambleForm
			// 
			this.Controls.Add(winText);
			this.Controls.Add(timerLabel);
			this.Controls.Add(timeTitleLabel);
			this.Menu = this.mainMenu1;
			this.Text = GAME_NAME;
			this.Resize += new System.EventHandler(ScrambleForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(ScrambleForm_Closing);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(ScrambleForm_MouseUp);
			this.Activated += new System.EventHandler(ScrambleForm_Activated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScrambleForm_Paint);
			this.Deactivate += new System.EventHandler(ScrambleForm_Deactivate);
		}

		#region Event Handlers

		/// <summary>
		/// Asks for confirmation only while a game is unfinished; after a win, a new game starts at
		/// once.
		/// </summary>
		private void startGameItem_Click(object sender, System.EventArgs e)
		{
			if (!gameOver)
			{
				DialogResult result;
				result = MessageBox.Show("Are you sure you want to start a new game?",
					GAME_NAME,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);

				if (result == DialogResult.No)
					return;
			}
			BeginGame();
		}

		/// <summary>
		/// Returns true when the player confirms closing; the Closing handler cancels the close
		/// otherwise.
		/// </summary>
		private bool ExitGame()
		{
			DialogResult result;
			result = MessageBox.Show("Are you sure you want to close this game?",
				GAME_NAME,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1);

			if (result == DialogResult.No)
				return false;

			return true;
		}

		/// <summary>
		/// Close raises Closing, so this menu path also passes through the confirmation in
		/// ExitGame.
		/// </summary>
		private void exitItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutForm = new AboutForm();
			Dialogs.ShowDialog(aboutForm, this);
		}

		/// <summary>
		/// Resets the timer and hides the win label, reshuffles values in the existing grid and
		/// repaints the whole form; the grid must already match curLayout.
		/// </summary>
		private void BeginGame()
		{
			gameOver = false;
			numSeconds = 0;
			timerLabel.Text = numSeconds.ToString();
			gameTimer.Enabled = true;

			winText.Visible = false;
			RandomizeTileValues();
			this.Invalidate();
		}

		/// <summary>
		/// Deals values 0 to n-2 in random order into the tiles column by column. The last tile
		/// dealt, the bottom-right corner, becomes the free space.
		/// </summary>
		private void RandomizeTileValues()
		{
			// Setup randomizer
			int numTiles = curLayout.Dimension * curLayout.Dimension;
			// One entry per numbered tile; e.g. a 4x4 board draws from 0 to 14.
			ArrayList randomizeList = new ArrayList(numTiles - 1);
			for (int i=0; i<(numTiles-1); i++)
				randomizeList.Add(i);

			Random r = new Random();

			for (int i=0; i<curLayout.Dimension; i++)
			{
				for (int j=0; j<curLayout.Dimension; j++)
				{
					Tile t = tileList[i,j];

					if (randomizeList.Count > 0)
					{
						// Initialize tile value to a random value.
						int index = r.Next(randomizeList.Count);
						t.TileValue = (int) randomizeList[index];
						randomizeList.RemoveAt(index);
					}
					else
					{
						// Initialize last value to free space.
						t.TileValue = Tile.FREESPACE_VALUE;

						// Keep track of tile position
						freeSpacePos.X = i;
						freeSpacePos.Y = j;
					}
				}
			}

			// With the free space in the last corner, only an even number of inversions is solvable.
			int dim = curLayout.Dimension;
			int inversions = 0;
			// Counts inversions in row-major reading order (a%dim is the column, a/dim the row),
			// skipping the last cell, which holds the free space. E.g. on 3x3, the values 1 0 2 3
			// 4 5 6 7 give one inversion.
			for (int a=0; a<(numTiles-1); a++)
			{
				for (int b=a+1; b<(numTiles-1); b++)
				{
					if (tileList[a % dim, a / dim].TileValue > tileList[b % dim, b / dim].TileValue)
						inversions++;
				}
			}

			// Cells [0,0] and [1,0] are adjacent in reading order, so swapping their values
			// changes the count by exactly one, making it even; the free space does not move.
			if ((inversions % 2) == 1)
			{
				int temp = tileList[0,0].TileValue;
				tileList[0,0].TileValue = tileList[1,0].TileValue;
				tileList[1,0].TileValue = temp;
			}
		}

		/// <summary>
		/// Maps a form pixel to the tile under it, or returns null outside the board.
		/// Rectangle.Contains excludes the right and bottom edges, so indices stay within 0 to
		/// Dimension-1. E.g. on portrait 4x4, point (120, 70) gives offsets (116, 66) and tile [2,
		/// 1].
		/// </summary>
		private Tile GetTileFromPt(Point point)
		{
			Rectangle ourRect = new Rectangle(curLayout.StartPt.X, curLayout.StartPt.Y, curLayout.BoardWidth, curLayout.BoardWidth);
			if (ourRect.Contains(point.X, point.Y))
			{
				Point tileInTileLocation = new Point(point.X - curLayout.StartPt.X, point.Y - curLayout.StartPt.Y);
				int xIndex = tileInTileLocation.X / curLayout.TileSize;
				int yIndex = tileInTileLocation.Y / curLayout.TileSize;

				return tileList[xIndex, yIndex];
			}

			return null;
		}

		/// <summary>
		/// Choosing a new size saves its index for the next launch, rebuilds the grid and starts a
		/// new game without confirmation, discarding the current one.
		/// </summary>
		private void sizeChangeClick(object sender, System.EventArgs e)
		{
			MenuItem menu = (MenuItem) sender;

			// Dont do anything if they didnt change anything
			if (menu == curLayout.LayoutMenuItem)
				return;

			int newLayoutIndex = GetLayoutFromMenuItem(menu);
			Utility.WriteIntToRegistry(KEYNAME, VALUE_NAME, newLayoutIndex);
			
			SetupForCurrentLayout(newLayoutIndex);
			BeginGame();
		}

		/// <summary>
		/// Searches only the portrait list; the landscape list holds the same menu items at the
		/// same indices, so the result serves both. An unknown item gives 0.
		/// </summary>
		private int GetLayoutFromMenuItem(MenuItem item)
		{
			for (int i=0; i<portraitBoardLayouts.Count; i++)
				if (item == ((BoardLayout) portraitBoardLayouts[i]).LayoutMenuItem)
					return i;
			
			return 0;
		}
		/// <summary>
		/// Check marks are refreshed each time the menu opens, not when the size changes.
		/// </summary>
		private void gameItem_Popup(object sender, System.EventArgs e)
		{
			this.threeSizeItem.Checked = (curLayout.LayoutMenuItem == threeSizeItem);
			this.fourSizeItem.Checked = (curLayout.LayoutMenuItem == fourSizeItem);
			this.fiveSizeItem.Checked = (curLayout.LayoutMenuItem == fiveSizeItem);
		}

		private void helpItem_Click(object sender, System.EventArgs e)
		{
			Utility.ShowHelp(HELP_ANCHOR);
		}
		
		/// <summary>
		/// A click after a win starts a new game. Otherwise, a click on a numbered tile in the free
		/// space's column or row slides every tile between them one step toward the free space.
		/// </summary>
		private void ScrambleForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (gameOver)
			{
				BeginGame();
				return;
			}

			Tile tempTile = null;
			tempTile = GetTileFromPt(new Point(e.X, e.Y));

			if (tempTile != null)
			{
				if (tempTile.IsFreeSpace())
					return;
					
				// Only the changed tiles are drawn here, directly, rather than by invalidating the
				// form.
				Graphics g = this.CreateGraphics();
				Font font = new Font("Comic Sans MS", curLayout.FontSize, FontStyle.Bold);
				SolidBrush brush = new SolidBrush(Color.Black);

				Point coordinate = tempTile.GetTileCoordinate();
				int colOffset = Math.Abs(coordinate.X - freeSpacePos.X);
				int rowOffset = Math.Abs(coordinate.Y - freeSpacePos.Y);

				// If neither offset is zero, the tile is off the free space's lines: nothing
				// moves, though the win check below still runs.
				if (colOffset == 0)
				{
					// Same column moving

					int direction = 1;
					if (coordinate.Y < freeSpacePos.Y)
						direction *= -1;

					// Walks from the free space toward the clicked tile, pulling each neighbour's
					// value in. E.g. with the free space at row 3 and a click on row 0 of the same
					// column, direction is -1 and rows 2, 1 and 0 each shift down one, leaving the
					// free space at row 0.
					int startIndex = freeSpacePos.Y;
					while (startIndex != coordinate.Y)
					{
						int nextIndex = startIndex + direction;
						Tile curTile = tileList[coordinate.X, startIndex];
						Tile nextTile = tileList[coordinate.X, nextIndex];
						curTile.TileValue = nextTile.TileValue;
						nextTile.TileValue = Tile.FREESPACE_VALUE;
						curTile.Draw(g, font, brush);
						startIndex += direction;
					}
						
					// The clicked cell now holds the free space, and drawing it blanks that cell.
					freeSpacePos = coordinate;
					tileList[freeSpacePos.X, freeSpacePos.Y].Draw(g, font, brush);
				}
				else if (rowOffset == 0)
				{
					// Same row moving

					int direction = 1;
					if (coordinate.X < freeSpacePos.X)
						direction *= -1;

					// Same walk as the column case, but along the row, stepping through column
					// indices.
					int startIndex = freeSpacePos.X;
					while (startIndex != coordinate.X)
					{
						int nextIndex = startIndex + direction;
						Tile curTile = tileList[startIndex, coordinate.Y];
						Tile nextTile = tileList[nextIndex, coordinate.Y];
						curTile.TileValue = nextTile.TileValue;
						nextTile.TileValue = Tile.FREESPACE_VALUE;
						curTile.Draw(g, font, brush);
						startIndex += direction;
					}
						
					freeSpacePos = coordinate;					
					tileList[freeSpacePos.X, freeSpacePos.Y].Draw(g, font, brush);
				}

				brush.Dispose();
				font.Dispose();
				g.Dispose();

				if (GetPlayerWon())
				{
					gameOver = true;
					gameTimer.Enabled = false;
					winText.Visible = true;
	
					// curLayoutIndex picks the best-time list for the solved size; the value
					// returned replaces the parent MainForm's HighScoreName, which is also passed
					// in.
					if (curLayoutIndex == 0)
						((MainForm) parentForm).HighScoreName = threeByThreeHighScoreMgr.ReportScoreTotal(numSeconds, "You got a best time!", ((MainForm) parentForm).HighScoreName, this);
					else if (curLayoutIndex == 1)
						((MainForm) parentForm).HighScoreName = fourByFourHighScoreMgr.ReportScoreTotal(numSeconds, "You got a best time!", ((MainForm) parentForm).HighScoreName, this);
					else // curLayoutIndex == 2
						((MainForm) parentForm).HighScoreName = fiveByFiveHighScoreMgr.ReportScoreTotal(numSeconds, "You got a best time!", ((MainForm) parentForm).HighScoreName, this);
				}
			}
		}

		/// <summary>
		/// Redraws every tile in the current layout's font size; one font and one brush serve all
		/// tiles and are disposed afterwards.
		/// </summary>
		private void ScrambleForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Font font = new Font("Comic Sans MS", curLayout.FontSize, FontStyle.Bold);
			SolidBrush brush = new SolidBrush(Color.Black);
			for (int i=0; i<curLayout.Dimension; i++)
			{
				for (int j=0; j<curLayout.Dimension; j++)	
				{
					Tile curTile = tileList[i,j];
					curTile.Draw(e.Graphics, font, brush);
				}
			}
			
			font.Dispose();
			brush.Dispose();
		}

		/// <summary>
		/// Acts only when the orientation differs from screenMode, switching to the same-size
		/// layout for the new orientation and moving the labels. The grid is kept, because both
		/// layouts at an index have the same dimension. Portrait labels sit below the board (y 248;
		/// the 3x3 board ends at 4+234 = 238), and landscape labels sit to its right (x 195; boards
		/// end by 5+180 = 185).
		/// </summary>
		private void ScrambleForm_Resize(object sender, System.EventArgs e)
		{
			if (Utility.GetIsPortraitMode() && screenMode != Utility.ScreenMode.PORTRAIT)
			{
				curLayout = (BoardLayout) portraitBoardLayouts[curLayoutIndex];

				timerLabel.Location = new Point(56, 248);
				timerLabel.Size = new Size(36, 20);
				timeTitleLabel.Location = new Point(8, 248);
				timeTitleLabel.Size = new Size(48, 20);
				winText.Location = new Point(129, 248);
				winText.Size = new Size(80, 20);
				PositionTiles();

				screenMode = Utility.ScreenMode.PORTRAIT;
			}
			else if (!Utility.GetIsPortraitMode() && screenMode != Utility.ScreenMode.LANDSCAPE)
			{
				curLayout = (BoardLayout) landscapeBoardLayouts[curLayoutIndex];
				PositionTiles();

				timeTitleLabel.Location = new Point(195, 10);
				timeTitleLabel.Size = new Size(50, 18);
				timerLabel.Location = new Point(245, 10);
				timerLabel.Size = new Size(36, 20);
				winText.Location = new Point(195, 80);
				winText.Size = new Size(80, 20);


				screenMode = Utility.ScreenMode.LANDSCAPE;
			}					
		}

		/// <summary>
		/// Reads cells in row order and requires the values 0, 1, 2 and so on in turn, with the
		/// free space only in the last cell; e.g. 3x3 is won when the rows read 0 1 2 / 3 4 5 / 6 7
		/// free. It returns at the first mismatch.
		/// </summary>
		private bool GetPlayerWon()
		{
			int index = 0;
			for (int j=0; j<curLayout.Dimension; j++)
			{
				for (int i=0; i<curLayout.Dimension; i++)
				{
					Tile curTile = tileList[i,j];
					if ((j == (curLayout.Dimension-1)) && (i == (curLayout.Dimension-1)))
					{
						// must be free space for winner
						if (!curTile.IsFreeSpace())
							return false;
						else
							return true;
					}

					if ((curTile.IsFreeSpace()) || (curTile.TileValue != index))
						return false;
					
					index++;
				}
			}

			return false;
		}

		private void ScrambleForm_Activated(object sender, System.EventArgs e)
		{
			if (timerRunningWhenDeactivated)
			{
				gameTimer.Enabled = true;
				timerRunningWhenDeactivated = false;
			}
		}

		/// <summary>
		/// Pauses the timer while the form is inactive and records whether it was running. A
		/// finished game, whose timer is already off, therefore stays stopped on reactivation.
		/// </summary>
		private void ScrambleForm_Deactivate(object sender, System.EventArgs e)
		{
			timerRunningWhenDeactivated = false;
			if (gameTimer.Enabled)
			{
				timerRunningWhenDeactivated = true;
				gameTimer.Enabled = false;
			}
		}

		/// <summary>
		/// Counts whole seconds at the 1000 ms interval and stops counting at 999.
		/// </summary>
		private void gameTimer_Tick(object sender, System.EventArgs e)
		{
			if (numSeconds < 999)
			{
				numSeconds++;
				timerLabel.Text = numSeconds.ToString();
			}
		}

		/// <summary>
		/// Any item other than the 3x3 and 4x4 ones shows the 5x5 list.
		/// </summary>
		private void highScoreItem_Click(object sender, System.EventArgs e)
		{
			MenuItem item = (MenuItem) sender;

			if (item == this.highScoreThreeByThreeItem)
				threeByThreeHighScoreMgr.ViewHighScoreList(this);
			else if (item == this.highScoreFourByFourItem)
				fourByFourHighScoreMgr.ViewHighScoreList(this);
			else
				fiveByFiveHighScoreMgr.ViewHighScoreList(this);
		}

		#endregion
 
		private void ScrambleForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (! ExitGame())
				e.Cancel = true;
		}
	}
}
