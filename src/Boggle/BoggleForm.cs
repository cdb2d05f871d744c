/*
 * Runs a timed word game on a Windows Forms form. A 4x4 grid of Tile objects gets random letters,
 * and the player drags across neighbouring tiles to spell a word and submits it to a list. When
 * the countdown runs out, the player confirms the list, it is scored, and the score is reported to
 * the high-score manager. The mouse handlers keep clickList (the traced tiles, in order) and
 * currentWord (their letters) in step, and each change invalidates only the affected tile
 * rectangles so Paint redraws the tiles and the lines joining them. gameTimer ticks once a second,
 * BeginGame resets all per-game state, and Activated/Deactivate pause and resume the clock while
 * the form is in the background.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ZalraNix.Boggle
{
	public class BoggleForm : System.Windows.Forms.Form
	{
		private const string GAME_NAME = "Word Hunt";
		private const string HELP_ANCHOR = "wordhunt";
		/// <summary>
		/// The board is square. RandomizeLetters and GetRandomPointList are written for exactly 16
		/// cells with coordinates 0 to 3, so they assume this value is 4.
		/// </summary>
		private const int BOARD_DIMENSION = 4;
		private const int BOARD_STARTX = 2;
		private const int BOARD_STARTY = 2;
		/// <summary>
		/// Compared with the character length of currentWord, not with the number of tiles traced.
		/// Submit stays disabled until the word has at least this many characters.
		/// </summary>
		private const int MIN_WORD_LENGTH = 3;
		/// <summary>
		/// Counted in seconds because gameTimer fires every 1000 ms and each tick takes one off.
		/// The game ends on the first tick after the count reaches zero.
		/// </summary>
		private const int GAME_TIME_LENGTH = 180;
		/// <summary>
		/// Letters repeat so that picking a random index weights each letter by how often it
		/// appears. Every vowel here appears four times, so all vowels are equally likely.
		/// </summary>
		private const string VOWEL_LETTER_POOL = "AAAAEEEEIIIIOOOOUUUU";
		/// <summary>
		/// Most consonants appear four times and a few appear fewer times. A letter listed once is
		/// a quarter as likely to be picked as one listed four times.
		/// </summary>
		private const string CONSONANT_LETTER_POOL = "BBBBCCCCDDDDFFFFGGGGHHHHJJJKKLLLLMMMMNNNNPPPPQRRRRSSSSTTTTVVVVWWWWXYYYYZ";

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem aboutItem;
		private System.Windows.Forms.MenuItem startItem;
		private System.Windows.Forms.MenuItem separatorItem;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.MenuItem helpItem;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox currentWordTextBox;
		private System.Windows.Forms.Button submitButton;
		private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.Timer gameTimer;
        private System.Windows.Forms.MenuItem highScoresItem;
        private System.Windows.Forms.ListBox wordHistoryListBox;
        private System.Windows.Forms.Label totalPointsLabel;
        private System.Windows.Forms.Label numPointsLabel;
        private System.Windows.Forms.Label dupWordLabel;
        private System.Windows.Forms.Timer dupWordTimer;
        /// <summary>
        /// SetGameIsOver casts this to MainForm to read and store HighScoreName, so a confirmed
        /// game needs a MainForm parent or the cast throws.
        /// </summary>
        private Form parentForm = null;
        /// <summary>
        /// Holds the layout last applied. SetupBoardForScreenLayout only moves controls when the
        /// orientation differs from this, so repeated Resize events in one orientation do nothing.
        /// </summary>
        private Utility.ScreenMode screenMode;

		/// <summary>
		/// The letters of the tiles in clickList, uppercased and joined in drag order. Every change
		/// is copied into currentWordTextBox.
		/// </summary>
		private string currentWord;
		/// <summary>
		/// Indexed [col, row], which is [x, y], matching the Point each Tile is built with.
		/// </summary>
		private Tile[,] tileList;
		/// <summary>
		/// Tiles in the order they were dragged over. MouseMove cuts the path back when an earlier
		/// tile is revisited, so a tile never appears twice.
		/// </summary>
		private ArrayList clickList;
		/// <summary>
		/// Words submitted this game, as taken from the text box. At game end it is replaced by the
		/// list the player confirms.
		/// </summary>
		private ArrayList wordList;
		private HighScoreMgr highScoreMgr;
		/// <summary>
		/// While set, mouse handlers and timer ticks return at once, freezing the finished board.
		/// </summary>
		private bool gameOver;
		private System.Windows.Forms.Label label1;
		private int timeRemaining;
		/// <summary>
		/// Set by Deactivate only when it stopped a running clock, so Activated never restarts a
		/// clock that was already off.
		/// </summary>
		private bool timerRunningWhenDeactivated = false;
		/// <summary>
		/// tileSize and betweenTileSpace are set by the layout method just before PositionTiles
		/// reads them.
		/// </summary>
		private int tileSize;
		private int betweenTileSpace;

		public BoggleForm(Form parent)
		{
			InitializeComponent();

            parentForm = parent;
			highScoreMgr = new HighScoreMgr( true, GAME_NAME, "{0} pts", "Word Hunt High Scores" );

			clickList = new ArrayList();
			wordList = new ArrayList();
		    // InitTiles must run first, because PositionTiles (via the layout call) and
		    // RandomizeLetters (via BeginGame) both index into tileList.
		    InitTiles();
			SetupBoardForScreenLayout();

			BeginGame();
		}

		private void InitTiles()
		{
			tileList = new Tile[BOARD_DIMENSION, BOARD_DIMENSION];

            for (int row = 0; row < BOARD_DIMENSION; row++)
			{
                for (int col = 0; col < BOARD_DIMENSION; col++)
				{
                    // The grid coordinate given here becomes the tile's tileListPos, which
                    // MouseMove uses for its neighbour test.
                    tileList[col, row] = new Tile(new Point(col, row));
				}
			}
		}

		private void PositionTiles()
		{
			// Example: tile 30 plus gap 12 gives 42, so the tile at col 2, row 1 is placed at (2 +
			// 84, 2 + 42) = (86, 44).
			int squareSize = tileSize + betweenTileSpace;

            for (int row = 0; row < BOARD_DIMENSION; row++)
			{
                for (int col = 0; col < BOARD_DIMENSION; col++)
				{
					Point pt = new Point( BOARD_STARTX + (col * squareSize),
                                          BOARD_STARTY + (row * squareSize) );
					tileList[col, row].SetTileLocation( pt, tileSize );
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the controls in the portrait arrangement and starts gameTimer ticking. The
		/// initial texts of timeLabel, currentWordTextBox and numPointsLabel are replaced or hidden
		/// by BeginGame before the form is first shown.
		/// </summary>
		private void InitializeComponent()
		{
            mainMenu = new MainMenu();
            menuItem1 = new MenuItem();
            startItem = new MenuItem();
            highScoresItem = new MenuItem();
            exitItem = new MenuItem();
            separatorItem = new MenuItem();
            helpItem = new MenuItem();
            aboutItem = new MenuItem();
            timeLabel = new Label();
            label19 = new Label();
            currentWordTextBox = new TextBox();
            submitButton = new Button();
            gameTimer = new Timer();
            label1 = new Label();
            wordHistoryListBox = new ListBox();
            totalPointsLabel = new Label();
            numPointsLabel = new Label();
            dupWordLabel = new Label();
            dupWordTimer = new Timer();
            mainMenu.MenuItems.Add(menuItem1);
            menuItem1.MenuItems.Add(startItem);
            menuItem1.MenuItems.Add(highScoresItem);
            menuItem1.MenuItems.Add(exitItem);
            menuItem1.MenuItems.Add(separatorItem);
            menuItem1.MenuItems.Add(helpItem);
            menuItem1.MenuItems.Add(aboutItem);
            menuItem1.Text = "Game";
            startItem.Text = "Start New Game";
            startItem.Click += startItem_Click;
            highScoresItem.Text = "View High Scores...";
            highScoresItem.Click += highScoresItem_Click;
            exitItem.Text = "Close Game";
            exitItem.Click += exitItem_Click;
            separatorItem.Text = "-";
            helpItem.Text = "Help";
            helpItem.Click += helpItem_Click;
            aboutItem.Text = "About";
            aboutItem.Click += aboutItem_Click;
            timeLabel.Font = new Font("Comic Sans MS", 15.75F, FontStyle.Bold);
            timeLabel.Location = new Point(180, 35);
            timeLabel.Size = new Size(40, 24);
            timeLabel.Text = "90";
            timeLabel.TextAlign = ContentAlignment.TopCenter;
            label19.Font = new Font("Comic Sans MS", 9F, FontStyle.Bold);
            label19.Location = new Point(180, 3);
            label19.Size = new Size(40, 32);
            label19.Text = "Time Left:";
            label19.TextAlign = ContentAlignment.TopCenter;
            currentWordTextBox.Enabled = false;
            currentWordTextBox.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
            currentWordTextBox.Location = new Point(4, 177);
            currentWordTextBox.Size = new Size(136, 26);
            currentWordTextBox.Text = "1234567890123456";
            submitButton.Location = new Point(8, 210);
            submitButton.Size = new Size(128, 24);
            submitButton.Text = "Submit Word";
            submitButton.Click += submitButton_Click;
            gameTimer.Enabled = true;
            gameTimer.Interval = 1000;
            gameTimer.Tick += gameTimer_Tick;
            label1.Font = new Font("Comic Sans MS", 9F, FontStyle.Bold);
            label1.Location = new Point(166, 74);
            label1.Size = new Size(72, 16);
            label1.Text = "Word List";
            wordHistoryListBox.Location = new Point(165, 96);
            wordHistoryListBox.Size = new Size(72, 170);
            totalPointsLabel.Font = new Font("Comic Sans MS", 11.25F, FontStyle.Bold);
            totalPointsLabel.Location = new Point(3, 242);
            totalPointsLabel.Size = new Size(52, 20);
            totalPointsLabel.Text = "Total:";
            numPointsLabel.Font = new Font("Comic Sans MS", 11.25F, FontStyle.Bold);
            numPointsLabel.Location = new Point(63, 242);
            numPointsLabel.Size = new Size(97, 20);
            numPointsLabel.Text = "99 Points";
            dupWordLabel.Font = new Font("Comic Sans MS", 9F, FontStyle.Bold);
            dupWordLabel.Location = new Point(24, 240);
            dupWordLabel.Size = new Size(122, 20);
            dupWordLabel.Text = "Duplicate word!";
            dupWordLabel.TextAlign = ContentAlignment.TopCenter;
            dupWordTimer.Tick += dupWordTimer_Tick;
            Controls.Add(dupWordLabel);
            Controls.Add(numPointsLabel);
            Controls.Add(totalPointsLabel);
            Controls.Add(wordHistoryListBox);
            Controls.Add(label1);
            Controls.Add(submitButton);
            Controls.Add(currentWordTextBox);
            Controls.Add(label19);
            Controls.Add(timeLabel);
            this.Menu = mainMenu;
            this.Text = GAME_NAME;
            this.Resize += BoggleForm_Resize;
            this.MouseDown += BoggleForm_MouseDown;
            this.Closing += BoggleForm_Closing;
            this.MouseUp += BoggleForm_MouseUp;
            this.Activated += BoggleForm_Activated;
            this.Paint += BoggleForm_Paint;
            this.MouseMove += BoggleForm_MouseMove;
            this.Deactivate += BoggleForm_Deactivate;
		}

		/// <summary>
		/// Resets everything for a fresh round and can run mid-game from the menu. Stopping
		/// dupWordTimer keeps a pending duplicate message from later clearing the new board's path.
		/// </summary>
		private void BeginGame()
		{
			gameOver = false;
			gameTimer.Enabled = true;
			timeRemaining = GAME_TIME_LENGTH;
			timeLabel.Text = timeRemaining.ToString();
			totalPointsLabel.Visible = false;
			numPointsLabel.Visible = false;
			dupWordTimer.Enabled = false;
			dupWordLabel.Visible = false;
			
			ResetClickList( true );

			wordList.Clear();
			wordHistoryListBox.Items.Clear();

			RandomizeLetters();
		}

		/// <summary>
		/// Both orientations use the same 30 px tiles and 12 px gaps and differ only in where the
		/// other controls go. Landscape moves the word list to the right edge and places the submit
		/// button beside the text box.
		/// </summary>
		private void SetupBoardForScreenLayout()
		{
			if( Utility.GetIsPortraitMode() && screenMode != Utility.ScreenMode.PORTRAIT )
			{
				tileSize = 30;
				betweenTileSpace = 12;
				PositionTiles();

				timeLabel.Font = new Font("Comic Sans MS", 15.75F, FontStyle.Bold);
				timeLabel.Location = new Point(180, 35);
				timeLabel.Size = new Size(40, 24);
				timeLabel.TextAlign = ContentAlignment.TopCenter;
				label19.Font = new Font("Comic Sans MS", 9F, FontStyle.Bold);
				label19.Location = new Point(180, 3);
				label19.Size = new Size(40, 32);
				label19.TextAlign = ContentAlignment.TopCenter;
				currentWordTextBox.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
				currentWordTextBox.Location = new Point(4, 177);
				currentWordTextBox.Size = new Size(136, 26);
				submitButton.Location = new Point(8, 210);
				submitButton.Size = new Size(128, 24);
				label1.Font = new Font("Comic Sans MS", 9F, FontStyle.Bold);
				label1.Location = new Point(166, 74);
				label1.Size = new Size(72, 16);
				wordHistoryListBox.Location = new Point(165, 96);
				wordHistoryListBox.Size = new Size(72, 170);
				dupWordLabel.Location = new Point(8, 240);
				dupWordLabel.Size = new Size(122, 20);
				dupWordLabel.TextAlign = ContentAlignment.TopCenter;
				totalPointsLabel.Font = new Font("Comic Sans MS", 11.25F, FontStyle.Bold);
				totalPointsLabel.Location = new Point(3, 242);
				totalPointsLabel.Size = new Size(52, 20);
				numPointsLabel.Font = new Font("Comic Sans MS", 11.25F, FontStyle.Bold);
				numPointsLabel.Location = new Point(63, 242);
				numPointsLabel.Size = new Size(97, 20);

				screenMode = Utility.ScreenMode.PORTRAIT;
			}
			else if( !Utility.GetIsPortraitMode() && screenMode != Utility.ScreenMode.LANDSCAPE )
			{
				tileSize = 30;
				betweenTileSpace = 12;
				PositionTiles();

				timeLabel.Font = new Font("Comic Sans MS", 15.75F, FontStyle.Bold);
				timeLabel.Location = new Point(176, 35);
				timeLabel.Size = new Size(40, 24);
				timeLabel.TextAlign = ContentAlignment.TopCenter;
				label19.Font = new Font("Comic Sans MS", 9F, FontStyle.Bold);
				label19.Location = new Point(176, 3);
				label19.Size = new Size(40, 32);
				label19.TextAlign = ContentAlignment.TopCenter;
				currentWordTextBox.Font = new Font("Comic Sans MS", 9.75F, FontStyle.Bold);
				currentWordTextBox.Location = new Point(2, 162);
				currentWordTextBox.Size = new Size(158, 26);
				submitButton.Location = new Point(192, 160);
				submitButton.Size = new Size(120, 24);
				label1.Font = new Font("Comic Sans MS", 9F, FontStyle.Bold);
				label1.Location = new Point(226, 3);
				label1.Size = new Size(72, 16);
				wordHistoryListBox.Location = new Point(226, 25);
				wordHistoryListBox.Size = new Size(86, 114);
				dupWordLabel.Location = new Point(192, 140);
				dupWordLabel.Size = new Size(122, 20);
				dupWordLabel.TextAlign = ContentAlignment.TopRight;
				totalPointsLabel.Font = new Font("Comic Sans MS", 11.25F, FontStyle.Bold);
				totalPointsLabel.Location = new Point(169, 72);
				totalPointsLabel.Size = new Size(56, 20);
				numPointsLabel.Font = new Font("Comic Sans MS", 9F, FontStyle.Bold);
				numPointsLabel.Location = new Point(165, 104);
				numPointsLabel.Size = new Size(56, 20);
				numPointsLabel.TextAlign = ContentAlignment.TopCenter;

				screenMode = Utility.ScreenMode.LANDSCAPE;
			}
		}

		/// <summary>
		/// Searches all 16 tile rectangles one by one. It returns null when the point falls in a
		/// gap between tiles or outside the board, and MouseMove treats that as no change.
		/// </summary>
		private Tile GetTileFromMousePt( Point mousePt )
		{
            for (int row = 0; row < BOARD_DIMENSION; row++)
			{
                for (int col = 0; col < BOARD_DIMENSION; col++)
				{
					Tile curTile = tileList[col, row];
					if( curTile.GetRect().Contains( mousePt.X, mousePt.Y ) )
					{
						return curTile;
					}
				}
			}
			return null;
		}

		private void BoggleForm_Resize(object sender, EventArgs e)
		{
			SetupBoardForScreenLayout();
		}

		/// <summary>
		/// Asks for confirmation only while a game is running. After time is up, a new game starts
		/// at once.
		/// </summary>
		private void startItem_Click(object sender, EventArgs e)
		{
			// start a new game
			if( !gameOver && MessageBox.Show( "Are you sure you want to start a new game?", GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 ) == DialogResult.No )
				return;

			BeginGame();
		}

		/// <summary>
		/// Returns true when the player confirms closing and false when they choose No.
		/// </summary>
		private bool ExitGame()
		{
			if( MessageBox.Show( "Are you sure you want to close this game?", GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 ) == DialogResult.No )
				return false;

			return true;
		}

		private void exitItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void helpItem_Click(object sender, EventArgs e)
		{
            Utility.ShowHelp(HELP_ANCHOR);
		}

		private void aboutItem_Click(object sender, EventArgs e)
		{
			AboutForm about = new AboutForm();
			Dialogs.ShowDialog( about, this );
		}

		/// <summary>
		/// Pens, brushes and fonts are made and disposed on every paint. The path lines are drawn
		/// after the tiles so they lie on top.
		/// </summary>
		private void BoggleForm_Paint(object sender, PaintEventArgs e)
		{
			Pen pen = new Pen( Color.Black );
			SolidBrush redBrush = new SolidBrush(Color.Red);
			Font bigFont = new Font("Comic Sans MS", 18f, FontStyle.Bold);
			Font smallFont = new Font("Comic Sans MS", 13f, FontStyle.Bold);

            for (int row = 0; row < BOARD_DIMENSION; row++)
			{
                for (int col = 0; col < BOARD_DIMENSION; col++)
				{
					Tile curTile = tileList[col, row];
					curTile.Draw( e.Graphics, bigFont, smallFont, pen, redBrush );
				}
			}

			Pen blue = new Pen(Color.Blue);
			DrawClickList(e.Graphics, blue);
			blue.Dispose();
			bigFont.Dispose();
			smallFont.Dispose();
			pen.Dispose();
			redBrush.Dispose();
		}

		/// <summary>
		/// Draws one segment between the centres of each pair of consecutive tiles. A path of 0 or
		/// 1 tile draws nothing.
		/// </summary>
		private void DrawClickList( Graphics graphics, Pen pen )
		{
			if( clickList.Count < 2 )
				return;

			for( int i = 1; i < clickList.Count; i++ )
			{
				Tile tile1 = (Tile)clickList[i-1];
				Tile tile2 = (Tile)clickList[i];

				Point centerPt1 = tile1.GetCenterPoint();
				Point centerPt2 = tile2.GetCenterPoint();

				graphics.DrawLine( pen, centerPt1.X, centerPt1.Y, centerPt2.X, centerPt2.Y );
			}
		}

		/// <summary>
		/// Pressing on a tile starts a new path and throws away any unsubmitted one. Pressing
		/// outside the tiles leaves the current path as it is.
		/// </summary>
		private void BoggleForm_MouseDown(object sender, MouseEventArgs e)
		{
			if( gameOver )
				return;

			Tile tile = GetTileFromMousePt( new Point( e.X, e.Y ) );
			if( tile != null )
			{
				ResetClickList( true );
				AddTileToClickList( tile );

				submitButton.Enabled = currentWord.Length >= MIN_WORD_LENGTH;
			}
		}

		/// <summary>
		/// Extends or cuts back the path while the left button is held, and only once a path has
		/// been started by MouseDown.
		/// </summary>
		private void BoggleForm_MouseMove(object sender, MouseEventArgs e)
		{
			if( gameOver || e.Button != MouseButtons.Left )
				return;

			if( clickList.Count > 0 )
			{
				Tile lastTile = (Tile) clickList[clickList.Count-1];

				Tile tile = GetTileFromMousePt( new Point( e.X, e.Y ) );
				if( tile == null || tile == lastTile )
					// no tile, or same tile, no need to do anything
					return;	

				// Moving back onto a tile already in the path cuts the path so it ends at that
				// tile. Example: with path A,B,C,D, returning to B removes D and then C, and their
				// letters come off the end of currentWord.
				int index = GetTileIndexInClickList( tile );
				if( index != -1 )
				{
					// remove all tiles indexed higher, in reverse order to make removing more efficient
					Rectangle invalidateRect = tile.GetRect();
					// The count is taken once because RemoveAt shrinks the list during the loop.
					int clickCount = clickList.Count;
					for( int i = clickCount - 1; i > index; i-- )
					{
						Tile curTile = (Tile)clickList[i];
						invalidateRect = Rectangle.Union( invalidateRect, curTile.GetRect() );

						clickList.RemoveAt( i );

						// strip letters off the end of the current word text
						currentWord = currentWord.Remove( currentWord.Length - curTile.NumLetters, curTile.NumLetters );
					}

					currentWordTextBox.Text = currentWord;
					Invalidate( invalidateRect );

					submitButton.Enabled = currentWord.Length >= MIN_WORD_LENGTH;
				}	
				else
				{
					// see how far away this tile is from the last tile in the list
					int xDiff = Math.Abs(lastTile.tileListPos.X - tile.tileListPos.X);
					int yDiff = Math.Abs(lastTile.tileListPos.Y - tile.tileListPos.Y);
					// Diagonal neighbours count. Moving from (1,1) to (2,2) is allowed, while
					// moving from (1,1) to (3,1) is ignored and leaves the path unchanged.
					if( xDiff < 2 && yDiff < 2 )
					{
						// tile is neighbor, add it to the list
						AddTileToClickList( tile );

						submitButton.Enabled = currentWord.Length >= MIN_WORD_LENGTH;
					}
				}
			}
		}

		/// <summary>
		/// Matches tiles by reference and returns -1 when the tile is not in the path.
		/// </summary>
		private int GetTileIndexInClickList( Tile tile )
		{
			for( int i = 0; i < clickList.Count; i++ )
			{
				Tile curTile = (Tile)clickList[i];
				if( curTile == tile )
					// found it
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Only refreshes the submit button. The path stays on screen until it is submitted or a
		/// new press starts another.
		/// </summary>
		private void BoggleForm_MouseUp(object sender, MouseEventArgs e)
		{
			if( gameOver )
				return;

			submitButton.Enabled = currentWord.Length >= MIN_WORD_LENGTH;
		}

		/// <summary>
		/// Invalidates the new tile together with the previous tile, because their union contains
		/// the line drawn between the two centres.
		/// </summary>
		private void AddTileToClickList( Tile tile )
		{
			Tile lastTile = null;
			if( clickList.Count > 0 )
				lastTile = (Tile)clickList[clickList.Count-1];

			clickList.Add( tile );
			currentWord += tile.Letter.ToUpper();
            
			currentWordTextBox.Text = currentWord;

			Rectangle invalidateRect = tile.GetRect();
			if( lastTile != null )
			{
				// draw the line from the previous letter, too
				invalidateRect = Rectangle.Union( invalidateRect, lastTile.GetRect() );
			}

			Invalidate( invalidateRect );
		}

		/// <summary>
		/// With invalidateAllTiles true, the union of all 16 tiles covers the whole board, so every
		/// path line is erased on the next paint.
		/// </summary>
		private void ResetClickList( bool invalidateAllTiles )
		{
			clickList.Clear();
			currentWord = string.Empty;
         
			currentWordTextBox.Text = currentWord;
			submitButton.Enabled = false;

			Rectangle invalidateRect = Rectangle.Empty;
			if( invalidateAllTiles )
			{
                for (int row = 0; row < BOARD_DIMENSION; row++)
				{
                    for (int col = 0; col < BOARD_DIMENSION; col++)
					{
						Tile curTile = tileList[col, row];
						// Seeds the union with the first tile rather than joining it to the empty
						// rectangle at the origin.
						if( invalidateRect != Rectangle.Empty )
						{
							invalidateRect = Rectangle.Union( invalidateRect, curTile.GetRect() );
						}
						else
						{
							invalidateRect = curTile.GetRect();
						}
					}
				}
			}

			Invalidate( invalidateRect );
		}

		/// <summary>
		/// The text box always mirrors currentWord, so this submits the traced word. No dictionary
		/// check happens here; the player prunes the list at game end.
		/// </summary>
		private void submitButton_Click(object sender, EventArgs e)
		{
			if( currentWordTextBox.Text.Length > 0 )
			{
				if( !GetWordIsInWordList( currentWordTextBox.Text ) )
				{
					wordList.Add( currentWordTextBox.Text );
					// Inserting at index 0 keeps the newest word at the top of the history list.
					wordHistoryListBox.Items.Insert(0, currentWordTextBox.Text );

					ResetClickList( true );
				}
				else
				{
					// Display "Duplicate word!" and reset
					dupWordTimer.Interval = 850;
					dupWordTimer.Enabled = true;
					dupWordLabel.Visible = true;
					submitButton.Enabled = false;
        		}
			}
		}

		/// <summary>
		/// Uses exact, case-sensitive string comparison. Submitted words are all built from
		/// uppercased letters, so their case always matches.
		/// </summary>
		private bool GetWordIsInWordList( string word )
		{
			for( int i = 0; i < wordList.Count; i++ )
			{
				string curWord = (string) wordList[i];
				if( word == curWord )
					return true;
			}

			return false;
		}

		private void gameTimer_Tick(object sender, EventArgs e)
		{
 			if( gameOver )
				return;

			// The label counts down from 180 to 0. The next tick after 0 ends the game.
			if( timeRemaining > 0 )
			{
				timeRemaining--;
				timeLabel.Text = timeRemaining.ToString();
			}
			else
				SetGameIsOver();
		}

		/// <summary>
		/// Stops play before showing the "Time is up" box, so no tick or mouse input slips in while
		/// it is open.
		/// </summary>
		private void SetGameIsOver()
		{
			int totalPoints = 0;

			submitButton.Enabled = false;

			gameTimer.Enabled = false;
			gameOver = true;

			MessageBox.Show( "Time is up!", GAME_NAME );

			if( wordList.Count > 0 )
			{
				// Display word list so the player can remove words
				WordListConfirmForm confirmForm = new WordListConfirmForm(wordList);
				// Points are scored and reported only when the confirm dialog returns OK.
				// Cancelling, or ending with no words, shows 0 pts and reports no score.
				if( Dialogs.ShowDialog( confirmForm, this ) == DialogResult.OK )
				{
					wordList.Clear();
					wordList = confirmForm.GetValidWordsList();
					// Scored after wordList is replaced, so only the words the player kept count.
					totalPoints = CalculatePointTotal();
					
					((MainForm)parentForm).HighScoreName = highScoreMgr.ReportScoreTotal( totalPoints, "You got a high score!", ((MainForm)parentForm).HighScoreName, this );
				}
			}

			numPointsLabel.Text = string.Format( "{0} pts", totalPoints );
			totalPointsLabel.Visible = true;
			numPointsLabel.Visible = true;
		}

		/// <summary>
		/// Scores each word by its character length: 3–4 gives 1, 5 gives 2, 6 gives 3, 7 gives 5,
		/// and 8 or more gives 11. Example: CAT, STONE and DRAGONFLY give 1 + 2 + 11 = 14.
		/// </summary>
		private int CalculatePointTotal()
		{
			int total = 0;

			for( int i = 0; i < wordList.Count; i++ )
			{
				int wordPoints = 0;	
				string word = (string)wordList[i];

				switch( word.Length )
				{
					case 3:
					case 4:
						wordPoints = 1;
						break;
					case 5:
						wordPoints = 2;
						break;
					case 6:
						wordPoints = 3;
						break;
					case 7:
						wordPoints = 5;
						break;
					default:
						wordPoints = 11;
						break;
				}

				total += wordPoints;
			}

			return total;
		}

		private void highScoresItem_Click(object sender, EventArgs e)
		{
			highScoreMgr.ViewHighScoreList( this );
		}

		/// <summary>
		/// Random.Next() is never negative, so num is 0, 1 or 2. That makes 6, 5 or 4 vowels
		/// equally likely.
		/// </summary>
		private int GenerateVowelCount( Random randVal )
		{
			int num = randVal.Next() % 3;

			int vowelCount = 0;
			switch( num )
			{
				default:
				case 0:
					vowelCount = 6;
					break;
				case 1:
					vowelCount = 5;
					break;
				case 2:
					vowelCount = 4;
					break;
			}

			return vowelCount;
		}

		/// <summary>
		/// Picks one of three fixed orders, and each visits every cell of the 4x4 grid exactly
		/// once. RandomizeLetters fills tiles in this order, and once either vowels or consonants
		/// run out the remaining tiles are forced, so the order decides where forced letters land.
		/// </summary>
		private void GetRandomPointList( Random randVal,
			                             ref ArrayList list )
		{
			list.Clear();

			int num = randVal.Next() % 3;
			switch( num )
			{
				default:
				case 0:
					list.Add( new Point(3,2) );
					list.Add( new Point(3,0) );
					list.Add( new Point(2,2) );
					list.Add( new Point(0,0) );
					list.Add( new Point(1,1) );
					list.Add( new Point(3,1) );
					list.Add( new Point(0,1) );
					list.Add( new Point(1,0) );
					list.Add( new Point(0,2) );
					list.Add( new Point(2,1) );
					list.Add( new Point(0,3) );
					list.Add( new Point(1,3) );
					list.Add( new Point(2,3) );
					list.Add( new Point(3,3) );
					list.Add( new Point(2,0) );
					list.Add( new Point(1,2) );
					break;
				case 1:
					list.Add( new Point(3,0) );
					list.Add( new Point(1,1) );
					list.Add( new Point(2,0) );
					list.Add( new Point(3,2) );
					list.Add( new Point(0,0) );
					list.Add( new Point(2,3) );
					list.Add( new Point(3,1) );
					list.Add( new Point(2,1) );
					list.Add( new Point(0,3) );
					list.Add( new Point(1,3) );
					list.Add( new Point(3,3) );
					list.Add( new Point(1,2) );
					list.Add( new Point(0,2) );
					list.Add( new Point(1,0) );
					list.Add( new Point(2,2) );
					list.Add( new Point(0,1) );
					break;
				case 2:
					list.Add( new Point(1,3) );
					list.Add( new Point(3,3) );
					list.Add( new Point(2,2) );
					list.Add( new Point(1,1) );
					list.Add( new Point(2,0) );
					list.Add( new Point(0,2) );
					list.Add( new Point(3,0) );
					list.Add( new Point(2,1) );
					list.Add( new Point(0,3) );
					list.Add( new Point(1,2) );
					list.Add( new Point(1,0) );
					list.Add( new Point(3,1) );
					list.Add( new Point(0,1) );
					list.Add( new Point(0,0) );
					list.Add( new Point(3,2) );
					list.Add( new Point(2,3) );
					break;
			}
		}

		/// <summary>
		/// Fills all 16 tiles. The loop gives exactly vowelCount vowels: while both counts remain
		/// it picks 50/50, and after one runs out every remaining tile takes the other kind.
		/// </summary>
		private void RandomizeLetters()
		{
			Random randVal = new Random();
			ArrayList posList = new ArrayList(16);
			GetRandomPointList( randVal, ref posList );

			// figure out how many vowels we'll use
			int vowelCount = GenerateVowelCount( randVal );
			int consonantCount = 16 - vowelCount;

			// When adding random numbers, use previous random number as a start point
			// so we don't get back-to-back letters.
			int lastVowelIndex = 0;
			int lastConsonantIndex = 0;

			for( int i = 0; i < 16; i++ )
			{
				Point pos = (Point)posList[i];
				Tile tile = tileList[pos.X, pos.Y];

				bool useVowel = true;
				if( vowelCount > 0 && consonantCount > 0 )
				{
					// 50% chance we'll setup a vowel or consonant
					useVowel = randVal.Next() % 2 == 0;
				}
				else
				{
					useVowel = (vowelCount > 0);
				}

				if( useVowel )
				{
					int index = randVal.Next() % VOWEL_LETTER_POOL.Length;
					// The new index is a random offset from the previous pick of the same kind.
					// Both parts are below the pool length, so one subtraction is enough to wrap.
					// Example with the 20-letter vowel pool: previous 15 plus random 8 gives 23,
					// which wraps to 3.
					index += lastVowelIndex;
					if( index >= VOWEL_LETTER_POOL.Length )
						index -= VOWEL_LETTER_POOL.Length;				

					tile.Letter = VOWEL_LETTER_POOL.Substring( index, 1 );
					lastVowelIndex = index;

					vowelCount--;
				}
				else
				{
					int index = randVal.Next() % CONSONANT_LETTER_POOL.Length;
					index += lastConsonantIndex;
					if( index >= CONSONANT_LETTER_POOL.Length )
						index -= CONSONANT_LETTER_POOL.Length;

					tile.Letter = CONSONANT_LETTER_POOL.Substring( index, 1 );
					lastConsonantIndex = index;

					consonantCount--;
				}
			}
		}

		/// <summary>
		/// Restarts the clock only if Deactivate stopped a running one. A finished game stays
		/// stopped when the form comes back.
		/// </summary>
		private void BoggleForm_Activated(object sender, EventArgs e)
		{
			// restart the game clock
			if( timerRunningWhenDeactivated )
			{
				gameTimer.Enabled = true;
				timerRunningWhenDeactivated = false;
			}
		}

		/// <summary>
		/// Records whether the clock was running so that Activated can tell a pause apart from a
		/// game that had already ended.
		/// </summary>
		private void BoggleForm_Deactivate(object sender, EventArgs e)
		{
			// stop the game clock
			timerRunningWhenDeactivated = false;
			if( gameTimer.Enabled )
			{
				timerRunningWhenDeactivated = true;
				gameTimer.Enabled = false;
			}
		}

		/// <summary>
		/// Setting Cancel keeps the form open, and the game carries on as it was.
		/// </summary>
		private void BoggleForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Every close path goes through this confirmation, including the Close Game menu item.
			if( !ExitGame() )
				e.Cancel = true;
		}

		/// <summary>
		/// Fires only once because it disables itself. It hides the message and clears the
		/// duplicate path so the player starts a new trace.
		/// </summary>
		private void dupWordTimer_Tick(object sender, EventArgs e)
		{
			dupWordTimer.Enabled = false;
			dupWordLabel.Visible = false;
			ResetClickList( true );
		}
	}
}
