/*
 * Runs a two-player tic-tac-toe round on a form whose nine PictureBox cells are wrapped in Square
 * objects held in a 3x3 grid. A click on a cell goes through Image_Click, which marks the cell for
 * whoever gameState says is up and flips the turn. It then calls CheckForGameWin and
 * UpdateStatusInfo, which swaps the turn label for the result label when the round ends. gameState
 * and playerToStartNextGame are shared by these methods and BeginGame; they decide whose move a
 * click places and who opens the next round. Resize events re-run the portrait or landscape
 * layout.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
namespace ZalraNix.TicTacToe
{
	public class TicTacToeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label msgText;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox4;

		private System.Drawing.Bitmap image_X;
		private System.Drawing.Bitmap image_O;
		private System.Drawing.Bitmap image_Empty;
		
		/// <summary>
		/// While a round is running this holds whose move comes next; after the deciding move it
		/// holds a GAMEOVER value, and any later cell click starts a new round.
		/// </summary>
		private TicTacToeForm.GameState gameState;

		private System.Windows.Forms.PictureBox Image23;
		private System.Windows.Forms.PictureBox Image13;
		private System.Windows.Forms.PictureBox Image33;
		private System.Windows.Forms.PictureBox Image22;
		private System.Windows.Forms.PictureBox Image32;
		private System.Windows.Forms.PictureBox Image12;
		private System.Windows.Forms.PictureBox Image11;
		private System.Windows.Forms.PictureBox Image31;
		private System.Windows.Forms.PictureBox Image21;
		/// <summary>
		/// Read only by BeginGame(false): 0 makes player 1 (X) start and 1 makes player 2 (O)
		/// start, and each read flips it. CheckForGameWin overwrites it when a round ends.
		/// </summary>
		private int playerToStartNextGame;
		private System.Windows.Forms.PictureBox playerInfoBox;
		private System.Windows.Forms.Label winText;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem gameMenu;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.MenuItem startGameItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem aboutItem;
		private System.Windows.Forms.MenuItem helpItem;

		private System.Windows.Forms.Form parentForm;
		/// <summary>
		/// Last layout applied; NOT_SET ensures the first SetupBoardForScreenLayout call always
		/// lays the board out.
		/// </summary>
		private Utility.ScreenMode screenMode;

		private const String GAME_NAME = "Tic Tac Toe";
        private const String HELP_ANCHOR = "tictactoe";
        /// <summary>
        /// Indexed [row, column]; e.g. [1,0] is Image21, drawn at (33,73) in portrait, the left
        /// cell of the middle row.
        /// </summary>
        private Square[,] squareList = null;


		public TicTacToeForm(System.Windows.Forms.Form parent)
		{
			InitializeComponent();

			parentForm = parent;
			screenMode = Utility.ScreenMode.NOT_SET;
			// Set here because BeginGame(true) does not assign gameState, so the first round
			// relies on this value.
			gameState = TicTacToeForm.GameState.INGAME_PLAYER1TURN;
			playerToStartNextGame = 0;
			// Must run before BeginGame, which indexes squareList and assigns image_Empty.
			InitSquares();
			
			SetupBoardForScreenLayout();
			BeginGame( true );
		}


		private void InitSquares()
		{
			// Bitmaps come from embedded resources looked up by full manifest name, so each name
			// must match the namespace plus the file name.
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.Stream imageStream = assembly.GetManifestResourceStream("ZalraNix.TicTacToe.XImage.bmp");
			image_X = new System.Drawing.Bitmap( imageStream );

			imageStream = assembly.GetManifestResourceStream("ZalraNix.TicTacToe.OImage.bmp");
			image_O = new System.Drawing.Bitmap( imageStream );

			imageStream = assembly.GetManifestResourceStream("ZalraNix.TicTacToe.EmptyBox.bmp");
			image_Empty = new System.Drawing.Bitmap( imageStream );
			
			squareList = new Square[3,3];
			squareList[0,0] = new Square( Image11 );
			squareList[1,0] = new Square( Image21 );
			squareList[2,0] = new Square( Image31 );
			squareList[0,1] = new Square( Image12 );
			squareList[1,1] = new Square( Image22 );
			squareList[2,1] = new Square( Image32 );
			squareList[0,2] = new Square( Image13 );
			squareList[1,2] = new Square( Image23 );
			squareList[2,2] = new Square( Image33 );
		}


		private void BeginGame(bool firstGame)
		{
			// The first round keeps the constructor's PLAYER1TURN and resets the counter to 0, so
			// the next BeginGame(false) with that value also has player 1 start.
			if ( firstGame==true )
				playerToStartNextGame = 0;
			else if (playerToStartNextGame==0)
			{
				gameState = TicTacToeForm.GameState.INGAME_PLAYER1TURN;
				playerToStartNextGame = 1;
			}
			else
			{
				gameState = TicTacToeForm.GameState.INGAME_PLAYER2TURN;
				playerToStartNextGame = 0;
			}

			// Labels are switched back before the board is cleared; UpdateStatusInfo then fills in
			// the text and icon for the starting player.
			ShowCurrentPlayersTurn();

			for ( int i=0; i<3; i++ )
			{
				for ( int j=0; j<3; j++ )
				{
					squareList[i,j].PictBox.Image = image_Empty;
					squareList[i,j].State = Square.SquareState.Empty;
				}
			}

			UpdateStatusInfo();
		}

		private void UpdateStatusInfo()
		{
			// The game-over cases hide the turn label and icon through ShowEndOfGameResult, so the
			// tie case leaves playerInfoBox's image unchanged.
			switch (gameState)
			{
				case TicTacToeForm.GameState.INGAME_PLAYER1TURN:
					msgText.Text = "Player 1 is up";
					playerInfoBox.Image = image_X;
					break;

				case TicTacToeForm.GameState.INGAME_PLAYER2TURN:
					msgText.Text = "Player 2 is up";
					playerInfoBox.Image = image_O;
					break;

				case TicTacToeForm.GameState.GAMEOVER_PLAYER1WON:
					ShowEndOfGameResult();
					winText.Text = "Player 1 wins!";
					playerInfoBox.Image = image_X;
					break;

				case TicTacToeForm.GameState.GAMEOVER_PLAYER2WON:
					ShowEndOfGameResult();
					winText.Text = "Player 2 wins!";
					playerInfoBox.Image = image_O;
					break;				
				
				case TicTacToeForm.GameState.GAMEOVER_TIE:
					ShowEndOfGameResult();
					winText.Text = "Game is a tie";
					break;
				
			}
		}

		protected override void Dispose( bool disposing )
		{
			// The base call disposes the child controls first; the three shared bitmaps are
			// disposed only on an explicit dispose.
			base.Dispose( disposing );
			if( disposing )
			{
				image_X.Dispose();
				image_O.Dispose();
				image_Empty.Dispose();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TicTacToeForm));
			this.msgText = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.Image23 = new System.Windows.Forms.PictureBox();
			this.Image13 = new System.Windows.Forms.PictureBox();
			this.Image33 = new System.Windows.Forms.PictureBox();
			this.Image22 = new System.Windows.Forms.PictureBox();
			this.Image32 = new System.Windows.Forms.PictureBox();
			this.Image12 = new System.Windows.Forms.PictureBox();
			this.Image11 = new System.Windows.Forms.PictureBox();
			this.Image31 = new System.Windows.Forms.PictureBox();
			this.Image21 = new System.Windows.Forms.PictureBox();
			this.playerInfoBox = new System.Windows.Forms.PictureBox();
			this.winText = new System.Windows.Forms.Label();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.gameMenu = new System.Windows.Forms.MenuItem();
			this.startGameItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			// 
			// msgText
			// 
			this.msgText.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.msgText.Location = new System.Drawing.Point(72, 216);
			this.msgText.Size = new System.Drawing.Size(144, 32);
			this.msgText.Text = "Player Num";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(88, 16);
			this.pictureBox1.Size = new System.Drawing.Size(3, 166);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(144, 16);
			this.pictureBox2.Size = new System.Drawing.Size(3, 166);
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(32, 64);
			this.pictureBox3.Size = new System.Drawing.Size(166, 4);
			// 
			// pictureBox4
			// 
			this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
			this.pictureBox4.Location = new System.Drawing.Point(32, 124);
			this.pictureBox4.Size = new System.Drawing.Size(166, 4);
			// 
			// Image23
			// 
			this.Image23.Image = ((System.Drawing.Image)(resources.GetObject("Image23.Image")));
			this.Image23.Location = new System.Drawing.Point(149, 73);
			this.Image23.Size = new System.Drawing.Size(48, 48);
			this.Image23.Click += new System.EventHandler(this.Image_Click);
			// 
			// Image13
			// 
			this.Image13.Image = ((System.Drawing.Image)(resources.GetObject("Image13.Image")));
			this.Image13.Location = new System.Drawing.Point(149, 13);
			this.Image13.Size = new System.Drawing.Size(48, 48);
			this.Image13.Click += new System.EventHandler(this.Image_Click);
			// 
			// Image33
			// 
			this.Image33.Image = ((System.Drawing.Image)(resources.GetObject("Image33.Image")));
			this.Image33.Location = new System.Drawing.Point(149, 132);
			this.Image33.Size = new System.Drawing.Size(48, 48);
			this.Image33.Click += new System.EventHandler(this.Image_Click);
			// 
			// Image22
			// 
			this.Image22.Image = ((System.Drawing.Image)(resources.GetObject("Image22.Image")));
			this.Image22.Location = new System.Drawing.Point(93, 73);
			this.Image22.Size = new System.Drawing.Size(48, 48);
			this.Image22.Click += new System.EventHandler(this.Image_Click);
			// 
			// Image32
			// 
			this.Image32.Image = ((System.Drawing.Image)(resources.GetObject("Image32.Image")));
			this.Image32.Location = new System.Drawing.Point(93, 132);
			this.Image32.Size = new System.Drawing.Size(48, 48);
			this.Image32.Click += new System.EventHandler(this.Image_Click);
			// 
			// Image12
			// 
			this.Image12.Image = ((System.Drawing.Image)(resources.GetObject("Image12.Image")));
			this.Image12.Location = new System.Drawing.Point(93, 13);
			this.Image12.Size = new System.Drawing.Size(48, 48);
			this.Image12.Click += new System.EventHandler(this.Image_Click);
			// 
			// Image11
			// 
			this.Image11.Image = ((System.Drawing.Image)(resources.GetObject("Image11.Image")));
			this.Image11.Location = new System.Drawing.Point(33, 13);
			this.Image11.Size = new System.Drawing.Size(48, 48);
			this.Image11.Click += new System.EventHandler(this.Image_Click);
			// 
			// Image31
			// 
			this.Image31.Image = ((System.Drawing.Image)(resources.GetObject("Image31.Image")));
			this.Image31.Location = new System.Drawing.Point(33, 132);
			this.Image31.Size = new System.Drawing.Size(48, 48);
			this.Image31.Click += new System.EventHandler(this.Image_Click);
			// 
			// Image21
			// 
			this.Image21.Image = ((System.Drawing.Image)(resources.GetObject("Image21.Image")));
			this.Image21.Location = new System.Drawing.Point(33, 73);
			this.Image21.Size = new System.Drawing.Size(48, 48);
			this.Image21.Click += new System.EventHandler(this.Image_Click);
			// 
			// playerInfoBox
			// 
			this.playerInfoBox.Image = ((System.Drawing.Image)(resources.GetObject("playerInfoBox.Image")));
			this.playerInfoBox.Location = new System.Drawing.Point(32, 216);
			this.playerInfoBox.Size = new System.Drawing.Size(24, 24);
			this.playerInfoBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// winText
			// 
			this.winText.Font = new System.Drawing.Font("Comic Sans MS", 18F, System.Drawing.FontStyle.Bold);
			this.winText.Location = new System.Drawing.Point(24, 208);
			this.winText.Size = new System.Drawing.Size(176, 64);
			this.winText.Text = "A Player Wins!";
			this.winText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.gameMenu);
			// 
			// gameMenu
			// 
			this.gameMenu.MenuItems.Add(this.startGameItem);
			this.gameMenu.MenuItems.Add(this.exitItem);
			this.gameMenu.MenuItems.Add(this.menuItem1);
			this.gameMenu.MenuItems.Add(this.helpItem);
			this.gameMenu.MenuItems.Add(this.aboutItem);
			this.gameMenu.Text = "Game";
			// 
			// startGameItem
			// 
			this.startGameItem.Text = "Start New Game";
			this.startGameItem.Click += new System.EventHandler(this.startGameItem_Click);
			// 
			// exitItem
			// 
			this.exitItem.Text = "Close Game";
			this.exitItem.Click += new System.EventHandler(this.exitItem_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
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
			// TicTacToeForm
			// 
			this.Controls.Add(this.playerInfoBox);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.msgText);
			this.Controls.Add(this.Image23);
			this.Controls.Add(this.Image13);
			this.Controls.Add(this.Image33);
			this.Controls.Add(this.Image22);
			this.Controls.Add(this.Image32);
			this.Controls.Add(this.Image12);
			this.Controls.Add(this.Image11);
			this.Controls.Add(this.Image31);
			this.Controls.Add(this.Image21);
			this.Controls.Add(this.winText);
			this.Menu = this.mainMenu;
			this.Text = "Tic-Tac-Toe";
			this.Resize += new System.EventHandler(this.TicTacToeForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TicTacToeForm_Closing);

		}
		#endregion

		


		private void SetupBoardForScreenLayout()
		{
			// The screenMode check turns repeated Resize events with unchanged orientation into
			// no-ops, so fonts and positions are rebuilt only when the orientation flips.
			if ( Utility.GetIsPortraitMode()==true && screenMode!=Utility.ScreenMode.PORTRAIT )
			{
				msgText.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold );
				msgText.Location = new System.Drawing.Point(72, 216);
				msgText.Size = new System.Drawing.Size(144, 32);

				playerInfoBox.Location = new System.Drawing.Point(32, 216);

				winText.Font = new System.Drawing.Font("Comic Sans MS", 18F, System.Drawing.FontStyle.Bold );
				winText.Location = new System.Drawing.Point(24, 208);
				winText.Size = new System.Drawing.Size(176, 64);
				winText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
				
				pictureBox1.Location = new System.Drawing.Point(88, 16);
				pictureBox2.Location = new System.Drawing.Point(144, 16);
				pictureBox3.Location = new System.Drawing.Point(32, 64);
				pictureBox4.Location = new System.Drawing.Point(32, 124);

				Image23.Location = new System.Drawing.Point(150, 73);
				Image13.Location = new System.Drawing.Point(150, 13);
				Image33.Location = new System.Drawing.Point(150, 132);

				Image22.Location = new System.Drawing.Point(94, 73);
				Image32.Location = new System.Drawing.Point(94, 132);
				Image12.Location = new System.Drawing.Point(94, 13);
				
				Image11.Location = new System.Drawing.Point(33, 13);
				Image31.Location = new System.Drawing.Point(33, 132);
				Image21.Location = new System.Drawing.Point(33, 73);

				// remember this so we don't resize the form unless this is actually a change
				// resizes can be expensive.
				screenMode = Utility.ScreenMode.PORTRAIT;
			}
			else if ( Utility.GetIsPortraitMode()!=true && screenMode!=Utility.ScreenMode.LANDSCAPE)
			{
				msgText.Font = new System.Drawing.Font("Comic Sans MS", 11.25F, System.Drawing.FontStyle.Bold );
				msgText.Location = new System.Drawing.Point(192, 38);
				msgText.Size = new System.Drawing.Size(110, 32);

				playerInfoBox.Location = new System.Drawing.Point(230, 14);

				winText.Font = new System.Drawing.Font("Comic Sans MS", 11.25F, System.Drawing.FontStyle.Bold );
				winText.Location = new System.Drawing.Point(190, 80);
				winText.Size = new System.Drawing.Size(120, 64);
				winText.TextAlign = System.Drawing.ContentAlignment.TopLeft;

				// Landscape shifts the whole grid up and to the left, e.g. Image11 moves from
				// (33,13) to (15,1), leaving the right side for the status labels at x 190 and
				// beyond.
				int XOffset = 18;
				int YOffset = 12;

				this.pictureBox1.Location = new System.Drawing.Point(88-XOffset, 16-YOffset);
				this.pictureBox2.Location = new System.Drawing.Point(144-XOffset, 16-YOffset);
				this.pictureBox3.Location = new System.Drawing.Point(32-XOffset, 64-YOffset);
				this.pictureBox4.Location = new System.Drawing.Point(32-XOffset, 124-YOffset);

				this.Image23.Location = new System.Drawing.Point(150-XOffset, 73-YOffset);
				this.Image13.Location = new System.Drawing.Point(150-XOffset, 13-YOffset);
				this.Image33.Location = new System.Drawing.Point(150-XOffset, 132-YOffset);

				this.Image22.Location = new System.Drawing.Point(94-XOffset, 73-YOffset);
				this.Image32.Location = new System.Drawing.Point(94-XOffset, 132-YOffset);
				this.Image12.Location = new System.Drawing.Point(94-XOffset, 13-YOffset);
				this.Image11.Location = new System.Drawing.Point(33-XOffset, 13-YOffset);
				this.Image31.Location = new System.Drawing.Point(33-XOffset, 132-YOffset);
				this.Image21.Location = new System.Drawing.Point(33-XOffset, 73-YOffset);

				// remember this so we don't resize the form unless this is actually a change
				// resizes can be expensive.
				screenMode = Utility.ScreenMode.LANDSCAPE;
			}
		}


		/// <summary>
		/// Linear search comparing PictureBox references; it returns null for a box outside the
		/// grid. Every box wired to Image_Click is in squareList, so a cell click always finds its
		/// Square.
		/// </summary>
		private Square GetSquareFromImageClick( ref PictureBox box )
		{
			for (int i=0; i<3; i++)
			{
				for ( int j=0; j<3; j++ )
				{
					if ( squareList[i,j].PictBox == box )
					{
						return squareList[i,j];
					}
				}	
			}
			return null;
		}



		private void Image_Click(object sender, System.EventArgs e)
		{
			// only process click if we're waiting for player input or if
			// game is over, treat a click as req to start a new game
			if ( gameState==TicTacToeForm.GameState.INGAME_PLAYER1TURN ||
				 gameState==TicTacToeForm.GameState.INGAME_PLAYER2TURN )
			{
				PictureBox box = (PictureBox)sender;
				
				Square square = GetSquareFromImageClick( ref box );
				// A click on an occupied cell is ignored and the turn does not change.
				if( square.State == Square.SquareState.Empty )
				{
					if ( gameState == TicTacToeForm.GameState.INGAME_PLAYER1TURN )
					{
						square.State = Square.SquareState.SetX;
						square.PictBox.Image = image_X;
						gameState = GameState.INGAME_PLAYER2TURN;
					}
					else
					{
						square.State = Square.SquareState.SetO;
						square.PictBox.Image = image_O;
						gameState = GameState.INGAME_PLAYER1TURN;
					}

					// gameState is already flipped to the next player here, which CheckForGameWin
					// relies on to find who moved. UpdateStatusInfo runs afterwards so it sees any
					// GAMEOVER state.
					CheckForGameWin();
				
					UpdateStatusInfo();
				}
	
			}
			else 
			{
				// game is over, clicking starts game
				BeginGame( false );
			}
		}


		private void CheckForGameWin()
		{
			// first reality check, must be in-game
			if ( gameState!=TicTacToeForm.GameState.INGAME_PLAYER1TURN &&
				gameState!=TicTacToeForm.GameState.INGAME_PLAYER2TURN )
				return;
			
			// also remember that the state of gameState is set to who's NEXT, so the last
			// player is opposite.
			Square.SquareState currentPlayer;
			// Example: X moves during PLAYER1TURN, gameState becomes PLAYER2TURN, so this branch
			// is skipped and currentPlayer is SetX.
			if ( gameState==TicTacToeForm.GameState.INGAME_PLAYER1TURN )
			{
				currentPlayer = Square.SquareState.SetO;
			}
			else
			{
				currentPlayer = Square.SquareState.SetX;
			}


			bool bWin = false;
			
			// Only the mover's marks are tested, since only the last move can have completed a
			// line.
			for ( int i=0; i<3; i++ )
			{
				if ( EvaluateAcross( i, currentPlayer ) == true )
				{
					bWin = true;
					break;
				}
			}
			
			for ( int i=0; i<3; i++ )
			{
				if ( EvaluateDown( i, currentPlayer ) == true )
				{
					bWin = true;
					break;
				}
			}

			if ( EvaluateLeftRightDiagonal( currentPlayer ) == true )
			{
				bWin = true;
			}
			if ( EvaluateRightLeftDiagonal( currentPlayer ) == true )
			{
				bWin = true;
			}

			// The other side opens the next round: an X win stores 1, so player 2 starts; an O win
			// stores 0, so player 1 starts.
			if ( bWin==true )
			{
				if ( currentPlayer == Square.SquareState.SetX )
				{
					gameState = TicTacToeForm.GameState.GAMEOVER_PLAYER1WON;
					playerToStartNextGame = 1;
				}
				else
				{
					gameState = TicTacToeForm.GameState.GAMEOVER_PLAYER2WON;
					playerToStartNextGame = 0;
				}
			}
			else if ( EvaluateTie() == true )
			{
				// maintain the correct playerToStartNextGame, flip it so
				// players rotate starting
				if ( gameState==TicTacToeForm.GameState.INGAME_PLAYER1TURN )
					playerToStartNextGame = 0;
				else
					playerToStartNextGame = 1;
				// Reached only when there is no win, so a ninth move that completes a line counts
				// as a win, not a tie. If neither applies, gameState stays on the next player's
				// turn.
				gameState = TicTacToeForm.GameState.GAMEOVER_TIE;

			}

		}

		/// <summary>
		/// All three cells of the row must equal player. Empty never matches, because player is
		/// always SetX or SetO here.
		/// </summary>
		private bool EvaluateAcross( int row, Square.SquareState player )
		{
			ArrayList list = new ArrayList(3);
			list.Add(squareList[row,0]);
			list.Add(squareList[row,1]);
			list.Add(squareList[row,2]);

			bool bWin = true;
			for ( int i=0; i<3; i++ )
			{
				Square s = (Square)list[i];
				if ( s.State != player )
				{
					bWin = false;
					break;
				}
			}

			return bWin;
		}

		/// <summary>
		/// Same test as EvaluateAcross, with the column fixed and the row varying.
		/// </summary>
		private bool EvaluateDown( int column, Square.SquareState player )
		{
			ArrayList list = new ArrayList(3);
			list.Add(squareList[0,column]);
			list.Add(squareList[1,column]);
			list.Add(squareList[2,column]);

			bool bWin = true;
			for ( int i=0; i<3; i++ )
			{
				Square s = (Square)list[i];
				if ( s.State != player )
				{
					bWin = false;
					break;
				}
			}

			return bWin;
		}

		/// <summary>
		/// Cells [0,0], [1,1] and [2,2] are Image11, Image22 and Image33, running from top-left to
		/// bottom-right.
		/// </summary>
		private bool EvaluateLeftRightDiagonal( Square.SquareState player )
		{
			if ( squareList[0,0].State == player &&
				squareList[1,1].State == player &&
				squareList[2,2].State == player )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Cells [0,2], [1,1] and [2,0] are Image13, Image22 and Image31, running from top-right to
		/// bottom-left.
		/// </summary>
		private bool EvaluateRightLeftDiagonal( Square.SquareState player )
		{
			if ( squareList[0,2].State == player &&
				squareList[1,1].State == player &&
				squareList[2,0].State == player )
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// A tie here only means no empty cell is left; the break leaves just the inner loop, but
		/// bTie stays false once any empty cell is found.
		/// </summary>
		private bool EvaluateTie()
		{
			bool bTie = true;

			for ( int i=0; i<3; i++ )
			{
				for ( int j=0; j<3; j++ )
				{
					if ( squareList[i,j].State == Square.SquareState.Empty )
					{
						bTie = false;
						break;
					}
				}
			}

			return bTie;
		}

		private void ShowEndOfGameResult()
		{
			// replace the message text with the win text label
			this.playerInfoBox.Hide();
			this.msgText.Hide();
			this.winText.Show();
		}

		private void ShowCurrentPlayersTurn()
		{
			this.playerInfoBox.Show();
			this.msgText.Show();
			this.winText.Hide();
		}
		
		/// <summary>
		/// Close raises the Closing event, so the confirmation in TicTacToeForm_Closing still
		/// appears.
		/// </summary>
		private void exitItem_Click(object sender, System.EventArgs e)
		{
			// terminate level
			this.Close();
		}

		private void startGameItem_Click(object sender, System.EventArgs e)
		{
			// ask if user really wants to start a new game
			DialogResult result = MessageBox.Show("Are you sure you want to start a new game?", GAME_NAME,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			// Any answer but No discards the current board, even in the middle of a round.
			if (result == DialogResult.No)
				return;

			// begin new game
			BeginGame( false ); 
		}

		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			// display about dialog
			AboutForm dialog = new AboutForm();
			Dialogs.ShowDialog(dialog, this);
		}

		private void helpItem_Click(object sender, System.EventArgs e)
		{
            Utility.ShowHelp(HELP_ANCHOR);
		}

		private void TicTacToeForm_Resize(object sender, System.EventArgs e)
		{
			// Called on every resize; SetupBoardForScreenLayout itself skips the work when the
			// orientation has not changed.
			SetupBoardForScreenLayout();
		}
		
		/// <summary>
		/// Returns false when the user declines.
		/// </summary>
		private bool ExitGame()
		{
			// ask if user really wants to exit game
			DialogResult result = MessageBox.Show("Are you sure you want to close this game?", GAME_NAME,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			// Only an explicit No blocks closing.
			if (result == DialogResult.No)
				return false;
			return true;
		}

		private void TicTacToeForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps the form open; the board and gameState are untouched.
			if (ExitGame() == false)
				// no close allowed
				e.Cancel = true;
		}




		/// <summary>
		/// Only the two INGAME values accept moves; in the three GAMEOVER values a cell click
		/// starts a new round instead.
		/// </summary>
		public enum GameState
		{
			INGAME_PLAYER1TURN=0,
			INGAME_PLAYER2TURN,
			GAMEOVER_PLAYER1WON,
			GAMEOVER_PLAYER2WON,
			GAMEOVER_TIE
		}
		

	}
}
