/*
 * Plays an 8 by 8 board with 10 mines, held in three bool grids indexed [col, row]. BeginGame
 * resets the grids and counters and places the mines. A mouse-up turns a pixel into a square and
 * then flags or uncovers it, and Paint redraws every square from the grids.
 * SetupBoardForScreenLayout sets squareSize and startPt from the screen orientation, and all
 * mapping between pixels and squares uses those two fields. Once gameOver is set, the next
 * mouse-up starts a new game. Every close asks the player to confirm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalraNix.MineSweeper
{
	/// <summary>
	/// One player uncovers every square without a mine. The left button uncovers a square, the
	/// right button sets or clears a flag.
	/// </summary>
	public class MineSweeperForm : System.Windows.Forms.Form
	{
		private const string GAME_NAME = "Mine Sweeper";
		private const string HELP_ANCHOR = "minesweeper";
		private const int DIMENSIONS = 8;
		private const int NUM_MINES = 10;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem startItem;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.MenuItem separatorItem;
		private System.Windows.Forms.MenuItem helpItem;
		private System.Windows.Forms.MenuItem aboutItem;
		private System.Windows.Forms.Label minesTitleLabel;
		private System.Windows.Forms.Label minesLeftLabel;
		private System.Windows.Forms.Label resultLabel;

		private Form parentForm;
		private Utility.ScreenMode screenMode;

		/// <summary>
		/// Each grid is DIMENSIONS by DIMENSIONS and indexed [col, row], the same order used by
		/// every method here.
		/// </summary>
		private bool[,] mineList;
		private bool[,] flagList;
		private bool[,] uncoveredList;

		/// <summary>
		/// These are set by SetupBoardForScreenLayout and read by GetRectFromSquare and the mouse
		/// hit test.
		/// </summary>
		private int squareSize;
		private Point startPt;

		/// <summary>
		/// Each flag set adds one and each flag cleared takes one away, so flagging more than 10
		/// squares makes the mines-left label negative.
		/// </summary>
		private int numFlags;
		/// <summary>
		/// Counts only safe squares that have been uncovered. The win test compares it with 64 - 10
		/// = 54.
		/// </summary>
		private int numUncovered;
		/// <summary>
		/// Set by the first square uncovered. startItem_Click only asks for confirmation while this
		/// is true and the game is not over.
		/// </summary>
		private bool gameStarted;
		private bool gameOver;

		public MineSweeperForm(Form parent)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			parentForm = parent;
			// NOT_SET matches neither layout, so the first call below always lays out the board.
			screenMode = Utility.ScreenMode.NOT_SET;

			mineList = new bool[DIMENSIONS, DIMENSIONS];
			flagList = new bool[DIMENSIONS, DIMENSIONS];
			uncoveredList = new bool[DIMENSIONS, DIMENSIONS];

			SetupBoardForScreenLayout();

			// The form is not shown yet, so true skips the Invalidate.
			BeginGame(true);
		}

		/// <summary>
		/// Covers every square and places NUM_MINES mines at random.
		/// </summary>
		private void BeginGame(bool firstGame)
		{
			gameOver = false;
			gameStarted = false;
			numFlags = 0;
			numUncovered = 0;

			// Array.Clear walks a 2D array as one run of Length cells, 64 here.
			Array.Clear(mineList, 0, mineList.Length);
			Array.Clear(flagList, 0, flagList.Length);
			Array.Clear(uncoveredList, 0, uncoveredList.Length);

			RandomValueGenerator random = new RandomValueGenerator();
			int numPlaced = 0;
			// A position drawn twice is skipped without counting, so the loop ends with exactly 10
			// distinct mines.
			while (numPlaced < NUM_MINES)
			{
				int col = random.Next(DIMENSIONS);
				int row = random.Next(DIMENSIONS);
				if (!mineList[col, row])
				{
					mineList[col, row] = true;
					++numPlaced;
				}
			}

			resultLabel.Text = String.Empty;
			UpdateMinesLeft();

			if (!firstGame)
			{
				Invalidate();
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.startItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.separatorItem = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.minesTitleLabel = new System.Windows.Forms.Label();
			this.minesLeftLabel = new System.Windows.Forms.Label();
			this.resultLabel = new System.Windows.Forms.Label();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.startItem);
			this.menuItem1.MenuItems.Add(this.exitItem);
			this.menuItem1.MenuItems.Add(this.separatorItem);
			this.menuItem1.MenuItems.Add(this.helpItem);
			this.menuItem1.MenuItems.Add(this.aboutItem);
			this.menuItem1.Text = "Game";
			// 
			// startItem
			// 
			this.startItem.Text = "Start New Game";
			this.startItem.Click += new System.EventHandler(this.startItem_Click);
			// 
			// exitItem
			// 
			this.exitItem.Text = "Close Game";
			this.exitItem.Click += new System.EventHandler(this.exitItem_Click);
			// 
			// separatorItem
			// 
			this.separatorItem.Text = "-";
			// 
			// helpItem
			// 
			this.helpItem.Text = "Help";
			this.helpItem.Click += new System.EventHandler(this.helpItem_Click);
			// 
			// aboutItem
			// 
			this.aboutItem.Text = "About ZalraNix...";
			this.aboutItem.Click += new System.EventHandler(this.aboutItem_Click);
			// 
			// minesTitleLabel
			// 
			this.minesTitleLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Regular);
			this.minesTitleLabel.Size = new System.Drawing.Size(48, 20);
			this.minesTitleLabel.Text = "Mines";
			// 
			// minesLeftLabel
			// 
			this.minesLeftLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.minesLeftLabel.Size = new System.Drawing.Size(32, 20);
			// 
			// resultLabel
			// 
			this.resultLabel.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.resultLabel.Size = new System.Drawing.Size(120, 24);
			// 
			// MineSweeperForm
			// 
			this.Controls.Add(this.minesTitleLabel);
			this.Controls.Add(this.minesLeftLabel);
			this.Controls.Add(this.resultLabel);
			this.Menu = this.mainMenu1;
			this.Text = GAME_NAME;
			this.Resize += new System.EventHandler(this.MineSweeperForm_Resize);
			this.Closing += new CancelEventHandler(this.MineSweeperForm_Closing);
			this.MouseUp += new MouseEventHandler(this.MineSweeperForm_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MineSweeperForm_Paint);
		}

		/// <summary>
		/// Lays out again only when the orientation differs from screenMode, so a resize that keeps
		/// the orientation costs nothing.
		/// </summary>
		private void SetupBoardForScreenLayout()
		{
			if (Utility.GetIsPortraitMode())
			{
				if (screenMode != Utility.ScreenMode.PORTRAIT)
				{
					// 8 squares of 28 pixels span 224 pixels from x 8, and the labels sit below at
					// y 234.
					squareSize = 28;
					startPt = new Point(8, 5);

					minesTitleLabel.Location = new Point(8, 234);
					minesLeftLabel.Location = new Point(56, 234);
					resultLabel.Location = new Point(112, 232);

					screenMode = Utility.ScreenMode.PORTRAIT;
					Invalidate();
				}
			}
			else
			{
				if (screenMode != Utility.ScreenMode.LANDSCAPE)
				{
					// 8 squares of 23 pixels span 184 pixels from x 1, and the labels sit to the
					// right from x 195.
					squareSize = 23;
					startPt = new Point(1, 1);

					minesTitleLabel.Location = new Point(195, 15);
					minesLeftLabel.Location = new Point(243, 15);
					resultLabel.Location = new Point(195, 50);

					screenMode = Utility.ScreenMode.LANDSCAPE;
					Invalidate();
				}
			}
		}

		private void MineSweeperForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// These drawing objects are made for each paint and disposed at its end.
			Pen pen_black = new Pen(Color.Black);
			Brush coveredBrush = new SolidBrush(Color.Gray);
			Brush uncoveredBrush = new SolidBrush(Color.White);
			Brush mineBrush = new SolidBrush(Color.Black);
			Brush flagBrush = new SolidBrush(Color.Red);
			Brush textBrush = new SolidBrush(Color.Blue);
			Font font = new Font("Comic Sans MS", 9.75f, FontStyle.Bold);

			for (int row = 0; row < DIMENSIONS; ++row)
			{
				for (int col = 0; col < DIMENSIONS; ++col)
				{
					Rectangle r = GetRectFromSquare(col, row);

					if (!uncoveredList[col, row])
					{
						e.Graphics.FillRectangle(coveredBrush, r);
						if (flagList[col, row])
						{
							// This is a triangle pointing right. In portrait, square (0, 0) is r =
							// (8, 5, 28, 28), which gives the points (14, 9), (30, 19) and (14,
							// 29).
							Point[] flag = { new Point(r.X + 6, r.Y + 4), new Point(r.Right - 6, r.Y + r.Height / 2), new Point(r.X + 6, r.Bottom - 4) };
							e.Graphics.FillPolygon(flagBrush, flag);
						}
					}
					else
					{
						e.Graphics.FillRectangle(uncoveredBrush, r);
						if (mineList[col, row])
						{
							// The mine is inset 5 pixels on each side, so it is 18 pixels across
							// in portrait.
							e.Graphics.FillEllipse(mineBrush, r.X + 5, r.Y + 5, r.Width - 10, r.Height - 10);
						}
						else
						{
							int count = GetNeighbourMineCount(col, row);
							// A count of zero leaves the square blank.
							if (count > 0)
							{
								string s = count.ToString();
								SizeF strSize = e.Graphics.MeasureString(s, font);
								e.Graphics.DrawString(s, font, textBrush, r.X + (r.Width - strSize.Width) / 2, r.Y + (r.Height - strSize.Height) / 2);
							}
						}
					}
					// The border is drawn after the fill so the fill does not cover it.
					e.Graphics.DrawRectangle(pen_black, r);
				}
			}

			font.Dispose();
			pen_black.Dispose();
			coveredBrush.Dispose();
			uncoveredBrush.Dispose();
			mineBrush.Dispose();
			flagBrush.Dispose();
			textBrush.Dispose();
		}

		private void MineSweeperForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// After a win or a loss, any button anywhere on the form starts a new game.
			if (gameOver)
			{
				BeginGame(false);
				return;
			}

			// Integer division truncates toward zero. A tap at x 3 in portrait gives (3 - 8) / 28
			// = 0, so the e.X < startPt.X test below is what rejects it.
			int col = (e.X - startPt.X) / squareSize;
			int row = (e.Y - startPt.Y) / squareSize;
			if (e.X < startPt.X || e.Y < startPt.Y || col >= DIMENSIONS || row >= DIMENSIONS)
			{
				return;
			}

			// The left button, and any button other than the right one, uncovers the square.
			if (e.Button == MouseButtons.Right)
			{
				ToggleFlag(col, row);
			}
			else
			{
				UncoverSquare(col, row);
			}
		}

		private void ToggleFlag(int col, int row)
		{
			if (uncoveredList[col, row])
			{
				return;
			}

			flagList[col, row] = !flagList[col, row];
			// Keeps numFlags in step with the flag just toggled.
			numFlags += flagList[col, row] ? 1 : -1;
			UpdateMinesLeft();
			Invalidate(GetRectFromSquare(col, row));
		}

		/// <summary>
		/// A mine loses the game; a square with no neighbouring mines uncovers its neighbours in
		/// turn. Flagged and uncovered squares are left alone.
		/// </summary>
		private void UncoverSquare(int col, int row)
		{
			// This check also ends the flood fill below, because every square it reaches is
			// already uncovered.
			if (uncoveredList[col, row] || flagList[col, row])
			{
				return;
			}

			// This is set even when the square holds a mine.
			gameStarted = true;

			if (mineList[col, row])
			{
				// Every mine is revealed. Flags on squares without mines stay as they are.
				for (int i = 0; i < DIMENSIONS; ++i)
				{
					for (int j = 0; j < DIMENSIONS; ++j)
					{
						if (mineList[i, j])
						{
							uncoveredList[i, j] = true;
						}
					}
				}
				gameOver = true;
				resultLabel.Text = "You lose!";
				Invalidate();
				return;
			}

			// The square is marked before the recursion, so the neighbours' calls back into it
			// return at once.
			uncoveredList[col, row] = true;
			++numUncovered;
			Invalidate(GetRectFromSquare(col, row));

			// A count of zero means no neighbour holds a mine, so the recursion never uncovers a
			// mine.
			if (GetNeighbourMineCount(col, row) == 0)
			{
				for (int i = col - 1; i <= col + 1; ++i)
				{
					for (int j = row - 1; j <= row + 1; ++j)
					{
						if (i >= 0 && i < DIMENSIONS && j >= 0 && j < DIMENSIONS)
						{
							UncoverSquare(i, j);
						}
					}
				}
			}

			// Nested calls may already have reached 54 and set the result, and !gameOver keeps the
			// outer calls from repeating it.
			if (!gameOver && numUncovered == DIMENSIONS * DIMENSIONS - NUM_MINES)
			{
				gameOver = true;
				resultLabel.Text = "You win!";
			}
		}

		private int GetNeighbourMineCount(int col, int row)
		{
			int count = 0;
			for (int i = col - 1; i <= col + 1; ++i)
			{
				for (int j = row - 1; j <= row + 1; ++j)
				{
					// The bounds check comes before the index, so a corner square counts 3
					// neighbours and an edge square counts 5.
					if (i >= 0 && i < DIMENSIONS && j >= 0 && j < DIMENSIONS && mineList[i, j])
					{
						++count;
					}
				}
			}
			// The square itself holds no mine when this is asked for.
			return count;
		}

		private Rectangle GetRectFromSquare(int col, int row)
		{
			// In landscape, square (2, 3) gives (1 + 46, 1 + 69, 23, 23).
			return new Rectangle(startPt.X + col * squareSize, startPt.Y + row * squareSize, squareSize, squareSize);
		}

		private void UpdateMinesLeft()
		{
			minesLeftLabel.Text = (NUM_MINES - numFlags).ToString();
		}

		private void startItem_Click(object sender, System.EventArgs e)
		{
			if (gameStarted && !gameOver)
			{
				DialogResult result = MessageBox.Show(GameStrings.ASK_START_NEWGAME, GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.No)
				{
					return;
				}
			}
			BeginGame(false);
		}

		private void exitItem_Click(object sender, System.EventArgs e)
		{
			// Close raises Closing, so the player is asked to confirm there as well.
			Close();
		}

		private void helpItem_Click(object sender, System.EventArgs e)
		{
			Utility.ShowHelp(HELP_ANCHOR);
		}

		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			Dialogs.ShowDialog(new AboutForm(), this);
		}

		private void MineSweeperForm_Resize(object sender, System.EventArgs e)
		{
			SetupBoardForScreenLayout();
		}

		private void MineSweeperForm_Closing(object sender, CancelEventArgs e)
		{
			// Every close asks, including one started from the menu. Answering No cancels it.
			DialogResult result = MessageBox.Show(GameStrings.ASK_CLOSE_GAME, GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (result == DialogResult.No)
			{
				e.Cancel = true;
			}
		}
	}
}
