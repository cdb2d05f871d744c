/*
 * Runs a two-player Reversi game on an 8x8 grid of Square objects inside a form. Mouse-down and
 * left-button drags show a tentative token on the square under the pointer, but only when that
 * empty square would flip at least one opponent token. Releasing the mouse on that same square
 * commits the move: trapped tokens are flipped along each of eight direction vectors, both totals
 * are updated and the turn passes. A player who cannot move is skipped, and when neither player
 * can move the game ends and the next mouse-up starts a new one. On resize the board bitmap, token
 * images and label positions switch between a portrait set and a landscape set.
 */
namespace ZalraNix.Othello
{	
	using System;
	using System.Collections;
	using System.Drawing;
    using System.Drawing.Imaging;
	using System.Windows.Forms;
    using System.Reflection;
    using System.IO;

	/// <summary>
	/// Holds both game state (board, turn, totals, tentative square) and drawing state. Mouse
	/// handlers change the board directly and repaint single squares through DrawSquare, while
	/// Paint redraws the whole board.
	/// </summary>
	public class OthelloForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem aboutItem;
		private System.Windows.Forms.MenuItem startItem;
		private System.Windows.Forms.MenuItem separatorItem;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.MenuItem helpItem;

		private System.Windows.Forms.ImageList portraitImageList;
		private System.Windows.Forms.ImageList landscapeImageList;

		private System.Windows.Forms.Label currentPlayerText;
		private System.Windows.Forms.PictureBox blackCheckerIcon;
		private System.Windows.Forms.PictureBox whiteCheckerIcon;

		private System.Windows.Forms.Label player1Title;
		private System.Windows.Forms.Label player2Title;
		private System.Windows.Forms.Label player1TotalLabel;
		private System.Windows.Forms.Label player2TotalLabel;

		/// <summary>
		/// Both bitmaps are loaded from manifest resources in LoadBoardImages, and
		/// SetupBoardForScreenLayout copies one of them into currentBoard.
		/// </summary>
		private Bitmap portraitBoard;
		private Bitmap landscapeBoard;

		// For drawing:
		private Bitmap currentBoard;
		/// <summary>
		/// This is the image list for the current layout. It is indexed by Square.ImageListIndex: 0
		/// for player 1, 1 for player 2 and 2 for an empty square.
		/// </summary>
		private ImageList currentList;
		private Form parentForm;
		/// <summary>
		/// SetupBoardForScreenLayout compares against this value, so the layout is rebuilt only
		/// when the orientation actually changes.
		/// </summary>
		private Utility.ScreenMode screenMode;
		// End of drawing stuff

		private bool gameOver;

		/// <summary>
		/// The board is indexed [column, row], and each Square also stores its own position for
		/// GetSquareRect.
		/// </summary>
		private Square[, ] board;

		// For drawing:
		private int squareSize;
		/// <summary>
		/// These give the pixel offset of the board bitmap within the form. Painting, DrawSquare
		/// and mouse hit-testing all measure from this point.
		/// </summary>
		private int boardX, boardY;
		// End of drawing stuff



		private Square curSquare;
		/// <summary>
		/// True while player 1, whose tokens are BLACK, is to move.
		/// </summary>
		private bool player1Turn;

		/// <summary>
		/// Holds eight one-step offsets, one for each compass direction, stored as boxed Points and
		/// cast back when read.
		/// </summary>
		private ArrayList vectorList;

		/// <summary>
		/// The totals are kept incrementally. Placing a token adds one for the mover, and each flip
		/// moves one point from the opponent to the mover.
		/// </summary>
		private int player1Total;
		private int player2Total;

		private const string GAME_NAME = "Reversi"; 
		private const string HELP_ANCHOR = "reversi";

		/// <summary>
		/// Sets the array size, every loop bound, the edge checks and the hit-test rectangle width
		/// of BOARD_DIMENSION * squareSize.
		/// </summary>
		private const int BOARD_DIMENSION = 8;


		#region Constructor, Destructor
		
		/// <summary>
		/// The order of calls matters here. InitializeComponent creates the labels and image lists
		/// that SetupBoardForScreenLayout repositions, and the bitmaps must be loaded before layout
		/// selects one. BeginGame then places the four starting tokens.
		/// </summary>
		public OthelloForm(System.Windows.Forms.Form parent)
		{
			InitializeComponent();
			
			this.parentForm = parent;
			
			// Initialize board array.
			this.board = new Square[BOARD_DIMENSION, BOARD_DIMENSION];
			// Each Square is created only once, here. New games reuse these objects and only reset
			// their tokens.
			for(int x = 0; x < BOARD_DIMENSION; x++)
				for(int y = 0; y < BOARD_DIMENSION; y++)
					this.board[x, y] = new Square(x, y);
				



			// Initialize vector array
			this.vectorList = new ArrayList(8);

			// A negative y steps up the screen, because row y is drawn at y * squareSize below
			// boardY.
			this.vectorList.Add(new Point(0, -1)); //N
			this.vectorList.Add(new Point(1, -1)); //NE
			this.vectorList.Add(new Point(1, 0));  //E
			this.vectorList.Add(new Point(1, 1));  //SE
			this.vectorList.Add(new Point(0, 1));  //S
			this.vectorList.Add(new Point(-1, 1)); //SW
			this.vectorList.Add(new Point(-1, 0)); //W
			this.vectorList.Add(new Point(-1, -1)); //NW

			// Load images
			this.LoadBoardImages();

			// Player 1 moves first in the first game.
			this.player1Turn = true;

			
			// Layout is set up before BeginGame so that currentBoard, currentList and squareSize
			// exist when the Invalidate in BeginGame triggers Paint.
			this.SetupBoardForScreenLayout();
			this.BeginGame(true);
		}

		/// Load the board images.
		private void LoadBoardImages()
		{
			// Resource names combine the default namespace with the file name.
			// GetManifestResourceStream returns null for a name that isn't embedded, and the
			// Bitmap constructor then throws.
			Assembly thisExe = Assembly.GetExecutingAssembly();

			Stream file = thisExe.GetManifestResourceStream("ZalraNix.Othello.OthelloBoardP.GIF");
			this.portraitBoard = new Bitmap(file);

			file = thisExe.GetManifestResourceStream("ZalraNix.Othello.OthelloBoardL.GIF");
			this.landscapeBoard = new Bitmap(file);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof( OthelloForm ));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.startItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.separatorItem = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.portraitImageList = new System.Windows.Forms.ImageList();
			this.landscapeImageList = new System.Windows.Forms.ImageList();
			this.currentPlayerText = new System.Windows.Forms.Label();
			this.blackCheckerIcon = new System.Windows.Forms.PictureBox();
			this.whiteCheckerIcon = new System.Windows.Forms.PictureBox();
			this.player1Title = new System.Windows.Forms.Label();
			this.player2Title = new System.Windows.Forms.Label();
			this.player1TotalLabel = new System.Windows.Forms.Label();
			this.player2TotalLabel = new System.Windows.Forms.Label();
			// 
			// mainMenu
			// 
            this.mainMenu.MenuItems.Add(this.menuItem1);
            this.menuItem1.MenuItems.Add(this.startItem);
            this.menuItem1.MenuItems.Add(this.exitItem);
            this.menuItem1.MenuItems.Add(this.separatorItem);
            this.menuItem1.MenuItems.Add(this.helpItem);
            this.menuItem1.MenuItems.Add(this.aboutItem);
			// 
			// menuItem1
			// 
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
			this.helpItem.Click += new System.EventHandler(helpItem_Click);
			// 
			// aboutItem
			// 
			this.aboutItem.Text = "About";
            this.aboutItem.Click += new System.EventHandler(aboutItem_Click);
			// 
			// imageList's
			// 
            this.portraitImageList.Images.Add((System.Drawing.Image)resources.GetObject("resource") as System.Drawing.Image);
            this.portraitImageList.Images.Add((System.Drawing.Image)resources.GetObject("resource1") as System.Drawing.Image);
            this.portraitImageList.Images.Add((System.Drawing.Image)resources.GetObject("resource2") as System.Drawing.Image);
			this.portraitImageList.ImageSize = new System.Drawing.Size(27, 27);
            this.landscapeImageList.Images.Add((System.Drawing.Image)resources.GetObject("resource3") as System.Drawing.Image);
            this.landscapeImageList.Images.Add((System.Drawing.Image)resources.GetObject("resource4") as System.Drawing.Image);
            this.landscapeImageList.Images.Add((System.Drawing.Image)resources.GetObject("resource5") as System.Drawing.Image);
			this.landscapeImageList.ImageSize = new System.Drawing.Size(22, 22);
			// 
			// currentPlayerText
			// 
			this.currentPlayerText.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.currentPlayerText.Location = new System.Drawing.Point(40, 24);
			this.currentPlayerText.Size = new System.Drawing.Size(96, 24);
			this.currentPlayerText.Text = "Player 1 wins!";
			// 
			// blackCheckerIcon
			// 
            this.blackCheckerIcon.Image = (System.Drawing.Image)resources.GetObject("blackCheckerIcon.Image");
			this.blackCheckerIcon.Location = new System.Drawing.Point(8, 16);
			this.blackCheckerIcon.Size = new System.Drawing.Size(28, 28);
			// 
			// whiteCheckerIcon
			// 
            this.whiteCheckerIcon.Image = (System.Drawing.Image)resources.GetObject("whiteCheckerIcon.Image");
			this.whiteCheckerIcon.Location = new System.Drawing.Point(8, 16);
			this.whiteCheckerIcon.Size = new System.Drawing.Size(28, 28);			
			// 
			// player1Title
			// 
			this.player1Title.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.player1Title.Location = new System.Drawing.Point(144, 16);
			this.player1Title.Size = new System.Drawing.Size(56, 20);
			this.player1Title.Text = "Player 1";			
			// 
			// player2Title
			// 
			this.player2Title.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.player2Title.Location = new System.Drawing.Point(144, 32);
			this.player2Title.Size = new System.Drawing.Size(56, 20);
			this.player2Title.Text = "Player 2";			
			// 
			// player1TotalLabel
			// 
			this.player1TotalLabel.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.player1TotalLabel.Location = new System.Drawing.Point(208, 16);
			this.player1TotalLabel.Size = new System.Drawing.Size(24, 20);
			this.player1TotalLabel.Text = "99";			
			// 
			// player2TotalLabel
			// 
			this.player2TotalLabel.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.player2TotalLabel.Location = new System.Drawing.Point(208, 32);
			this.player2TotalLabel.Size = new System.Drawing.Size(24, 20);
			this.player2TotalLabel.Text = "99";			
			// 
			// OthelloForm
			// 
            this.Controls.Add(this.player1TotalLabel);
            this.Controls.Add(this.player1Title);
            this.Controls.Add(this.blackCheckerIcon);
            this.Controls.Add(this.whiteCheckerIcon);
            this.Controls.Add(this.currentPlayerText);
            this.Controls.Add(this.player2Title);
            this.Controls.Add(this.player2TotalLabel);
            this.Menu = this.mainMenu;
			this.Text = GAME_NAME;
            this.Resize += new System.EventHandler(this.OthelloForm_Resize);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OthelloForm_MouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OthelloForm_Closing);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OthelloForm_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OthelloForm_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OthelloForm_MouseMove);
        }

        #endregion

        #region Tasks start/exit

        /// <summary>
        /// gameOver must be cleared before UpdateCurrentPlayerInfo is called, otherwise that method
        /// returns early and the previous result text stays. Any tentative square is dropped, the
        /// starting position is placed, and Invalidate repaints the whole board.
        /// </summary>
        private void BeginGame(bool firstGame)
        {
            this.gameOver = false;
            this.curSquare = null;

            this.player1Total = 0;
            this.player2Total = 0;
            this.UpdateCurrentPlayerInfo();
            this.InitBoardForNewGame();
            this.Invalidate();
        }

        /// <summary>Loads the board with the starting arrangement of tokens</summary>
        private void InitBoardForNewGame()
        {
            // Every square is cleared because the Square objects survive from one game to the
            // next.
            for(int x = 0; x < BOARD_DIMENSION; x++)
                for(int y = 0; y < BOARD_DIMENSION; y++)
                {
                    Square square = this.board[x, y];
                    square.MakeEmpty();
                }

            // Each player starts with one diagonal of the centre 2x2 block: player 1 at (3,3) and
            // (4,4), player 2 at (4,3) and (3,4). That gives each player a total of 2.
            this.board[3, 3].MakePlayer1Token();
            this.board[4, 4].MakePlayer1Token();
            this.board[4, 3].MakePlayer2Token();
            this.board[3, 4].MakePlayer2Token();

            this.player1Total = 2;
            this.player2Total = 2;
            this.UpdatePlayerTotalLabels();
        }

        #endregion

        #region Drawing - painting

        // For drawing:
        private void SetupBoardForScreenLayout()
        {
            // A Resize within the same orientation leaves the layout untouched, because each
            // branch acts only when screenMode differs.
            if(Utility.GetIsPortraitMode())
            {
                if(this.screenMode != Utility.ScreenMode.PORTRAIT)
                {
                    this.currentBoard = this.portraitBoard;
                    this.currentList = this.portraitImageList;
                    // In portrait the 28-pixel squares start at (8,5), so the board covers x
                    // 8..231 and y 5..228. For example, a click at x = 100 maps to column (100 -
                    // 8) / 28 = 3.
                    this.squareSize = 28;

                    this.boardX = 8;
                    this.boardY = 5;

                    this.currentPlayerText.Location = new Point(35, 242);
                    this.currentPlayerText.Size = new Size(96, 24);

                    this.blackCheckerIcon.Location = new Point(3, 238);
                    this.blackCheckerIcon.Size = new Size(28, 28);

                    this.whiteCheckerIcon.Location = new Point(3, 238);
                    this.whiteCheckerIcon.Size = new Size(28, 28);

                    this.player1Title.Location = new Point(141, 233);
                    this.player1Title.Size = new Size(56, 20);

                    this.player2Title.Location = new Point(141, 251);
                    this.player2Title.Size = new Size(56, 20);

                    this.player1TotalLabel.Location = new Point(208, 233);
                    this.player1TotalLabel.Size = new Size(24, 20);

                    this.player2TotalLabel.Location = new Point(208, 251);
                    this.player2TotalLabel.Size = new Size(24, 20);

                    this.screenMode = Utility.ScreenMode.PORTRAIT;
                }
            }
            else
            {
                if(this.screenMode != Utility.ScreenMode.LANDSCAPE)
                {
                    this.currentBoard = this.landscapeBoard;
                    this.currentList = this.landscapeImageList;
                    // In landscape the 23-pixel squares start at (1,1), so the board covers 1..184
                    // on both axes.
                    this.squareSize = 23;
                    this.boardX = 1;
                    this.boardY = 1;

                    this.currentPlayerText.Location = new Point(195, 50);
                    this.currentPlayerText.Size = new Size(96, 24);

                    this.blackCheckerIcon.Location = new Point(200, 15);
                    this.blackCheckerIcon.Size = new Size(28, 28);

                    this.whiteCheckerIcon.Location = new Point(200, 15);
                    this.whiteCheckerIcon.Size = new Size(28, 28);

                    this.player1Title.Location = new Point(195, 140);
                    this.player1Title.Size = new Size(56, 20);

                    this.player2Title.Location = new Point(195, 160);
                    this.player2Title.Size = new Size(56, 20);

                    this.player1TotalLabel.Location = new Point(270, 140);
                    this.player1TotalLabel.Size = new Size(24, 20);

                    this.player2TotalLabel.Location = new Point(270, 160);
                    this.player2TotalLabel.Size = new Size(24, 20);

                    this.screenMode = Utility.ScreenMode.LANDSCAPE;
                }
            }
        }

        /// <summary>
        /// Paint draws the board bitmap first and then every occupied square. The color key makes
        /// magenta pixels in the token images transparent so that the board shows through. Empty
        /// squares are skipped, so the bitmap alone shows them.
        /// </summary>
        private void OthelloForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.DrawImage(this.currentBoard, this.boardX, this.boardY);

            ImageAttributes attrib = new ImageAttributes();
            Color color = Color.FromArgb(255, 0, 255);
            attrib.SetColorKey(color, color);
            for(int x = 0; x < BOARD_DIMENSION; x++)
            {
                for(int y = 0; y < BOARD_DIMENSION; y++)
                {
                    // You can only paint the squares place is occupied
                    if(!this.board[x, y].IsEmpty)
                    {
                        Square curSquare = this.board[x, y];
                        // Calculate the bounding rectangle to draw the token on
                        Rectangle rect = new Rectangle(
                            this.boardX + 1 + (x * this.squareSize),
                            this.boardY + 1 + (y * this.squareSize),
                            this.squareSize, this.squareSize);
                        // Draw the token
                        e.Graphics.DrawImage(
                            this.currentList.Images[curSquare.ImageListIndex], rect,
                            0, 0, this.squareSize, this.squareSize,
                            GraphicsUnit.Pixel,
                            attrib);
                    }
                }
            }
            attrib.Dispose();
        }

        #endregion

        #region Mouse Handling

        /// <summary>
        /// Any mouse button starts a tentative placement, whereas MouseMove reacts only to the left
        /// button.
        /// </summary>
        private void OthelloForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Start dragging a token
            this.HandleMouseDownAndMove(new Point(e.X, e.Y), e.Button);
        }

        private void OthelloForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only while the left button is held.
            if(e.Button == MouseButtons.Left)
                this.HandleMouseDownAndMove(new Point(e.X, e.Y), e.Button);
        }

        /// <summary>
        /// Integer division maps the pointer to a cell. Rectangle.Contains excludes the right and
        /// bottom edge, so both indices stay within 0..7. Any earlier tentative token is removed
        /// when the pointer leaves the board or reaches another square. A new one is shown only on
        /// an empty square that GetIsValidMove accepts. While the pointer stays on the current
        /// tentative square, nothing changes, because that square is no longer empty.
        /// </summary>
        private void HandleMouseDownAndMove(Point mousePt, MouseButtons mouseButton)
        {
            // Cannot move pieces if game is already over.
            if(this.gameOver)
                return;

            // Find the square that was clicked on
            Square clickedSquare = null;
            Rectangle boardRect = new Rectangle(this.boardX, this.boardY, 
                BOARD_DIMENSION * this.squareSize, BOARD_DIMENSION * this.squareSize);

            // Somewhere inside the board
            int arrayX = -1;
            int arrayY = -1;
            if(boardRect.Contains(mousePt.X, mousePt.Y))
            {
                arrayX = (mousePt.X - this.boardX) / squareSize;
                arrayY = (mousePt.Y - this.boardY) / squareSize;
                clickedSquare = this.board[arrayX, arrayY];
            }

            // If some square was clicked on, draw it, and its associated
            // token, otherwise, we've dragged off the board.
            if(clickedSquare == null && this.curSquare != null)
            {
                // Since mouse is being dragged off board, and therefore 
                // there is no current square, make curSquare empty;
                this.curSquare.MakeEmpty();
                // The tentative token is cleared before validity is checked, so a preview token is
                // never counted as an own token when trapping opponents.
                this.DrawSquare(curSquare);
                this.curSquare = null;
            }
            else if(this.curSquare != null && this.curSquare != clickedSquare)
            {
                // Make curSquare empty, remove it.
                this.curSquare.MakeEmpty();
                this.DrawSquare(curSquare);
                this.curSquare = null;
            }
            // Draw token iff this is a valid move
            if(clickedSquare != null &&
                clickedSquare.IsEmpty &&
                this.GetIsValidMove(this.player1Turn, new Point(arrayX, arrayY)))
            {
                // curSquare is set only here, and only for a valid empty square, which is what
                // MouseUp relies on.
                this.curSquare = clickedSquare;
                // Make the current square represent a token, and draw it
                if(this.player1Turn)
                    this.curSquare.MakePlayer1Token();
                else
                    this.curSquare.MakePlayer2Token();
                this.DrawSquare(this.curSquare);
            }
        }

        // End move by releasing mouse
        private void OthelloForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // If result of a game has been determined, reset game
            if(this.gameOver)
            {
                // Once a game is over, any mouse-up anywhere on the form starts a new game.
                this.BeginGame(false);
                return;
            }

            // Do nothing if mouse button is up outside the board. 
            Rectangle boardRect = new Rectangle(this.boardX, this.boardY, 
                BOARD_DIMENSION * this.squareSize, BOARD_DIMENSION * this.squareSize);
            if(!boardRect.Contains(e.X, e.Y))
                return;

            // Find the square that was clicked on
            Square clickedSquare = null;
            // Somewhere inside the board
            int arrayX = (e.X - this.boardX) / squareSize;
            int arrayY = (e.Y - this.boardY) / squareSize;
            // This lies inside the board rectangle, so clickedSquare is never null here and can
            // match curSquare only when a preview exists.
            clickedSquare = this.board[arrayX, arrayY];


            // Verify that it matches the positiion where the mouse went down
            if(clickedSquare == this.curSquare)
            {
                // Turn over any markers that are trapped in the string of possible
                // opponents and their possible response
                this.TurnOverTrappedOpponents(this.player1Turn, new Point(arrayX, arrayY));
                
                if(this.player1Turn)
                {
                    // The token is set again even though the preview already placed it. Only this
                    // step adds the placed token to the mover's total.
                    this.curSquare.MakePlayer1Token();
                    this.player1Total++;
                }
                else
                {
                    this.curSquare.MakePlayer2Token();
                    this.player2Total++;
                }
                this.UpdatePlayerTotalLabels();
                this.curSquare = null;

                // Pass turn to the other player, and update screen
                this.ChangePlayerTurn();
                // The turn is switched first so the label shows the next mover. If the game just
                // ended, this call returns early and the win text stays.
                this.UpdateCurrentPlayerInfo();
            }
        }
        #endregion

        #region Gameplay logic

        /// <summary>
        /// After the toggle, player1Turn names the player who must move next. If that player has no
        /// move and the other does, a message is shown and the toggle is undone. If neither can
        /// move, the totals decide the result; for example, 40 to 24 shows "Player 1 wins!" and
        /// equal totals show "Tied game!".
        /// </summary>
        private void ChangePlayerTurn()
        {
            // Switch Player turn
            this.player1Turn = !this.player1Turn;

            bool nextPlayerCanMove = this.GetPlayerHasPlaceToMove(this.player1Turn);
            if(!nextPlayerCanMove)
            {
                // Search again for a spot which the other opponent can move,
                // including our initial move
                bool otherPlayerCanMove = this.GetPlayerHasPlaceToMove(!this.player1Turn);
                if(otherPlayerCanMove)
                {
                    // Warn that a play has been skipped, and continue
                    string message = "";
                    if(this.player1Turn)
                        message = "Player 1 can't move.  Player 2 can move again.";
                    else
                        message = "Player 2 can't move.  Player 1 can move again.";

					MessageBox.Show(message, GAME_NAME);
                    this.player1Turn = !this.player1Turn;
                }
                else
                {
                    // Declare a winner and end the game
                    if(this.player1Total > this.player2Total)
                        this.currentPlayerText.Text = "Player 1 wins!";
                    else if(this.player2Total > this.player1Total)
                        this.currentPlayerText.Text = "Player 2 wins!";
                    else
                        this.currentPlayerText.Text = "Tied game!";
                    
                    this.gameOver = true;
                }
            }
        }
              
        /// <summary>
        /// Scans all 64 squares and returns at the first valid move, or false if there is none.
        /// </summary>
        private bool GetPlayerHasPlaceToMove(bool player1)
        {
            Point arrayPos = Point.Empty;
            for(int x = 0; x < BOARD_DIMENSION; x++)
                for(int y = 0; y < BOARD_DIMENSION; y++)
                {
                    arrayPos.X = x;
                    arrayPos.Y = y;
                    if(this.GetIsValidMove(player1, arrayPos))
                        return true;
                }
            return false;
        }
        
        // Calls GetNumTrappedTokens for every direction and
        // returns true for a valid move if any result is greater than zero.
        private bool GetIsValidMove(bool player1, Point startPt)
        {
            // Occupied squares are rejected before any direction is examined.
            Square square = this.board[startPt.X, startPt.Y];

            if (!square.IsEmpty) // If something is already there, this is not a valid playing move
                return false;

            for (int i = 0; i < this.vectorList.Count; i++)
            {
                if (this.GetNumTrappedTokens(player1, startPt, (Point)this.vectorList[i]) > 0)
                    return true;
            }
            return false; // By default, return an invalid move
        }
        
        
        /// <summary>
        /// Turns over trapped opponent markers that are directly bounded by
        /// this player marker in all possible directions  (1 to 8)
        /// using recursive helper methods.
        /// </summary>
        private void TurnOverTrappedOpponents(bool player1, Point startPt)
        {
            // A direction is flipped only after GetNumTrappedTokens confirms that an own token
            // closes the line, so the walk in TurnOverTrappedTokensForVector stops at that token.
            for(int i = 0; i < this.vectorList.Count; i++)
            {
                if(this.GetNumTrappedTokens(this.player1Turn, startPt, (Point) this.vectorList[i]) > 0)
                    this.TurnOverTrappedTokensForVector(this.player1Turn, startPt, (Point) this.vectorList[i]);
            }
        }

        /// Turn over contiguous trapped opponent tokens in one vector direction.
        private void TurnOverTrappedTokensForVector(bool player1, Point startPt, Point vector)
        {
            Point newPos = startPt;
            while(true)
            {
                newPos.X += vector.X;
                newPos.Y += vector.Y;

                // End condition.  Stop at edge of board.
                if(newPos.X < 0 ||
                    newPos.X >= BOARD_DIMENSION || 
                    newPos.Y < 0 ||
                    newPos.Y >= BOARD_DIMENSION)
                {
                    break;
                }
                
                // Each flip is redrawn at once and both labels are updated per token, without
                // waiting for a full repaint.
                Square nextSquare = this.board[newPos.X, newPos.Y];

                if(player1) // It's the player1 turn
                {
                    if (nextSquare.IsPlayer2Token)
                    {
                        // Make this next square the player1 token, and update everything
                        nextSquare.MakePlayer1Token();
                        this.DrawSquare(nextSquare);
                        this.player1Total += 1;
                        this.player2Total -= 1;
                        this.UpdatePlayerTotalLabels();
                    }
                    else
                        break; // while(true) loop
                }
                else // If it's player2's turn
                {
                    // Flip over token iff it is a player1 token
                    if(nextSquare.IsPlayer1Token)
                    {
                        // Make this next square the player2 token, and update everything
                        nextSquare.MakePlayer2Token();
                        this.DrawSquare(nextSquare);
                        this.player2Total += 1;
                        this.player1Total -= 1;
                        this.UpdatePlayerTotalLabels();
                    }
                    else
                        break; // while(true) loop
                }
            }
        }

        /// <summary>Returns the number of trapped tokens, or 0 if none</summary>
        /// <remarks>Must be an opponent token being adjacent, to return true.
        /// Also, there can be 0..n opponent tokens All opponent tokens must be in a
        /// sequence that is not interrupted.  At the other end of the line of
        /// opponent tokens must be a token of my own.</remarks>
        private int GetNumTrappedTokens(bool player1, Point pos, Point vector)
        {
            Point newPos = pos;
            int numTokens = 0;
            while(true)
            {
                newPos.X += vector.X;
                newPos.Y += vector.Y;

                // 1)Return 0 if the next vectored position is off the grid,
                // because nothing is trapped.
                if(newPos.X < 0 ||
                    newPos.X >= BOARD_DIMENSION || 
                    newPos.Y < 0 ||
                    newPos.Y >=BOARD_DIMENSION)
                {
                    numTokens = 0;
                    break;
                }

                Square nextSquare = this.board[newPos.X, newPos.Y];

                // 2)Return 0 if the next vectored position is on the grid,
                // but is empty.
                if(nextSquare.IsEmpty)
                {
                    numTokens = 0;
                    break; // while(true) loop
                }

                // 3)Return numTokens if there is another token of the same type in the path,
                // there may be others after it, but it doesn't matter.
                if(player1 && nextSquare.IsPlayer1Token
                    || !player1 && !nextSquare.IsPlayer1Token)
                {
                    // If the very first neighbour is already an own token, numTokens is still 0,
                    // so nothing is trapped in that direction.
                    break;
                }

                // If the next position has an opponent token, look further -- 
                // 4)Keep adding up tokens as long as we have a line of contiguous
                // opponent tokens without empty squares in between.
                numTokens++;
            }
            return numTokens;
        }
        #endregion

		#region Misc helpful functions

        private void UpdatePlayerTotalLabels()
        {
            this.player1TotalLabel.Text = this.player1Total.ToString();
            this.player2TotalLabel.Text = this.player2Total.ToString();
        }
        
        /// <summary>
        /// Adds a one-pixel offset inside each square's cell, matching the rectangle that Paint
        /// computes.
        /// </summary>
        private Rectangle GetSquareRect(Square square)
        {
            return new Rectangle(
                this.boardX + 1 + (square.ArrayPos.X * this.squareSize),
                this.boardY + 1 + (square.ArrayPos.Y * this.squareSize),
                this.squareSize, this.squareSize);
        }
 
        /// <summary>
        /// Draws one square immediately through CreateGraphics instead of invalidating the form.
        /// For an empty square it draws image index 2 over the cell, which covers a removed preview
        /// or token.
        /// </summary>
        private void DrawSquare(Square square)
        {
            Graphics graphics = this.CreateGraphics();
            Rectangle rect = this.GetSquareRect(square);
            ImageAttributes attrib = new ImageAttributes();
            Color color = Color.FromArgb(255, 0, 255);
            attrib.SetColorKey(color, color);

            graphics.DrawImage(
                this.currentList.Images[square.ImageListIndex], rect,
                0, 0, this.squareSize, this.squareSize,
                GraphicsUnit.Pixel, 
                attrib);

            graphics.Dispose();
        }

		/// <summary>
		/// Returning early when the game is over keeps the win or tie text that ChangePlayerTurn
		/// wrote. The two icons share a location, so only one of them is shown at a time.
		/// </summary>
		private void UpdateCurrentPlayerInfo()
		{
			if(this.gameOver)
				return;

			string playerName;
			if(this.player1Turn)
			{
				playerName = "Player 1";
				this.blackCheckerIcon.Visible = true;
				this.whiteCheckerIcon.Visible = false;
			}
			else // Player 2's turn
			{
				playerName = "Player 2";
				this.whiteCheckerIcon.Visible = true;
				this.blackCheckerIcon.Visible = false;
			}
			this.currentPlayerText.Text = playerName;
		}
		#endregion

		#region Menu item stuff
        /// <summary>
        /// Resize re-runs layout selection, which does work only when the orientation changed.
        /// </summary>
        private void OthelloForm_Resize(object sender, System.EventArgs e)
        {
            this.SetupBoardForScreenLayout();
        }

		/// <summary>
		/// Confirmation is asked for only while a game is still in progress. A finished game
		/// restarts without a prompt.
		/// </summary>
		private void startItem_Click(object sender, System.EventArgs e)
		{
			if(!this.gameOver)
			{
                DialogResult dr = MessageBox.Show(
                    "Are you sure you want to start a new game?",
                    GAME_NAME,
                    MessageBoxButtons .YesNo,
                    MessageBoxIcon .Question,
                    MessageBoxDefaultButton .Button1);

                if(dr == DialogResult .No)
                    return;
			}

			this.BeginGame(false);
		}

		/// <summary>
		/// Close raises Closing, so this path also goes through the ExitGame confirmation.
		/// </summary>
		private void exitItem_Click(object sender, System.EventArgs e)
		{
			// Closes the current form
			this.Close();
		}

        /// <summary>
        /// Returns false only when the user answers No.
        /// </summary>
        private bool ExitGame()
        {
            DialogResult result;
            result = MessageBox.Show("Are you sure you want to close this game?", GAME_NAME, MessageBoxButtons .YesNo, MessageBoxIcon .Question, MessageBoxDefaultButton .Button1);
            if(result == DialogResult .No)
                return false;

            return true;
        }	
 
		private void helpItem_Click(object sender, System.EventArgs e)
		{
			Utility.ShowHelp(HELP_ANCHOR);
		}

		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			AboutForm about = new AboutForm();
			Dialogs.ShowDialog(about, this);
		}
		#endregion

        /// <summary>
        /// Every attempt to close the form is confirmed, including the one from the Close Game
        /// item. Answering No cancels the close.
        /// </summary>
        private void OthelloForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel event so that we can ask permission to exit
            if(!this.ExitGame())
            {
                e.Cancel = true;
            }
        }
	}

	/// <summary>
	/// Stores one cell's token state and its fixed grid position. BLACK belongs to player 1, WHITE
	/// to player 2, and NONE means the cell is empty.
	/// </summary>
	public class Square
	{
        
        public enum TokenType
        {
            NONE, BLACK, WHITE
        };

        
        private TokenType token;
        private Point arrayPos;

        public Square(int x, int y)
        {
            this.arrayPos = new Point(x, y);
            this.token = TokenType.NONE;
        }

        public Square.TokenType Token
        {
            get { return this.token; }
        }

        public bool IsEmpty
        {
            get { return (this.token == TokenType.NONE); }
        }

        public void MakeEmpty()
        {
            this.token = TokenType.NONE;
        }

        public bool IsPlayer1Token
        {
            get { return (this.token == TokenType.BLACK); }
        }

        public bool IsPlayer2Token
        {
            get { return (this.token == TokenType.WHITE); }
        }

        public void MakePlayer1Token()
        {
            this.token = TokenType.BLACK;
        }

        public void MakePlayer2Token()
        {
            this.token = TokenType.WHITE;
        }
        
        /// <summary>
        /// The indexes follow the order in which the three images are added to each image list in
        /// InitializeComponent.
        /// </summary>
        public int ImageListIndex
        {
            get
            {
                if(this.token == TokenType.BLACK)
                    return 0;
                if(this.token == TokenType.WHITE)
                    return 1;
                // else return default empty token at index 2
                return 2;
            }
        }

        /// <summary>
        /// Point is a struct, so callers receive a copy and cannot move the square.
        /// </summary>
        public Point ArrayPos
        {
            get { return this.arrayPos; }
        }
    }
}
