/*
 * Runs a two-player game of checkers in a Windows Forms window, where pieces are moved by dragging
 * them. The board is a grid of dark squares, and each square holds an index into a list of pieces;
 * painting, hit testing and the rule checks all read that grid. A press picks up one of the
 * current player's pieces. Each mouse move steps it live onto a square that a plain step or a
 * chain of jumps allows. The release commits the move, removes jumped pieces, crowns kings and
 * passes the turn. The layout is rebuilt for portrait or landscape whenever a resize changes the
 * orientation.
 */
namespace ZalraNix.Checkers
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.Collections;
	using System.ComponentModel;
	using System.Reflection;

	public class CheckersForm : System.Windows.Forms.Form
	{
		private const string GAME_NAME = "Checkers";
		private const string HELP_ANCHOR = "checkers";

		private const int NUM_ROWS = 8;
		/// <summary>
		/// Only the four dark squares of each row are stored, so a row has four entries, not eight.
		/// </summary>
		private const int NUM_COLUMNS = 4;
		/// <summary>
		/// Each side starts with three full rows, which is twelve pieces.
		/// </summary>
		private const int NUM_START_ROWS = 3;

		/// <summary>
		/// Tracks what the current drag has done, so that a plain step and a jump are never mixed
		/// in one turn; MouseMove uses it to decide which of the two it tries.
		/// </summary>
		private enum CheckerMoveMode
		{
			NOT_MOVED = 0,
			MOVED = 1,
			JUMPED = 2
		}

		private CheckerMoveMode moveMode = CheckerMoveMode.NOT_MOVED;
		private MainMenu mainMenu;
		private MenuItem menuItem1;
		private MenuItem aboutItem;
		private MenuItem startItem;
		private MenuItem separatorItem;
		private MenuItem exitItem;
		private MenuItem helpItem;
		private ImageList portraitImageList;
		private ImageList landscapeImageList;
		private Label currentPlayerText;
		private PictureBox blackCheckerIcon;
		private PictureBox redCheckerIcon;
		private Bitmap portraitBoard;
		private Bitmap landscapeBoard;
		/// <summary>
		/// These point at the portrait or landscape set chosen by SetupBoardForScreenLayout, and
		/// painting uses only these.
		/// </summary>
		private Bitmap currentBoard;
		private ImageList currentImageList;

		private Form parentForm;

		/// <summary>
		/// The orientation that was last laid out; it is compared with the device orientation so
		/// that a resize rebuilds the layout only when the orientation changes.
		/// </summary>
		private Utility.ScreenMode screenMode;

		/// <summary>
		/// Squares refer to pieces by their index in this list, so an index must stay valid for as
		/// long as a square holds it.
		/// </summary>
		ArrayList checkerList;
		/// <summary>
		/// Indexed as [column 0-3, row 0-7].
		/// </summary>
		Square[,] checkerBoard;

		/// <summary>
		/// Pixel size of one square and the top-left corner of the board, set for each orientation.
		/// </summary>
		private int squareSize;
		private int boardX;
		private int boardY;

		/// <summary>
		/// Player 1 plays black, starting on rows 0-2; player 2 plays red, starting on rows 5-7.
		/// </summary>
		private bool player1Turn;
		private bool gameOver;

		ImageAttributes imageAttr;

		/// <summary>
		/// Offsets in XValue/YValue board units; a jump spans two diagonal steps.
		/// </summary>
		private Point jumpNorthWest;
		private Point jumpNorthEast;
		private Point jumpSouthWest;
		private Point jumpSouthEast;

		private Point moveNorthWest;
		private Point moveNorthEast;
		private Point moveSouthWest;
		private Point moveSouthEast;

		/// <summary>
		/// Drag state: the piece that was picked up, the square it started on, the square it sits
		/// on now, and the landing square of each jump in order. All are null or empty when nothing
		/// is being dragged.
		/// </summary>
		private Checker activeChecker;
		private Square originalActiveSquare;
		private Square activeSquare;
		JumpStack activeJumpStack;

		public CheckersForm(Form parent)
		{
			// This must run first, because SetupBoardForScreenLayout moves the controls it
			// creates.
			InitializeComponent();

			this.parentForm = parent;

			this.checkerList = new ArrayList();

			// Each square keeps its full board column, so XValue is 0-7: even rows hold the even
			// columns and odd rows the odd ones.
			this.checkerBoard = new Square[NUM_COLUMNS, NUM_ROWS];
			for(int i = 0; i < NUM_ROWS; ++i)
			{
				for(int j = 0; j < NUM_COLUMNS; ++j)
				{
					this.checkerBoard[j, i] = new Square();
					// For example, row 3, column 2 gives XValue 2 * 2 + 1 = 5.
					this.checkerBoard[j, i].XValue = j * 2 + i % 2;
					this.checkerBoard[j, i].YValue = i;
				}
			}

			// North is toward row 0; black moves south, toward higher rows.
			this.moveNorthWest = new Point(-1, -1);
			this.moveNorthEast = new Point(1, -1);
			this.moveSouthWest = new Point(-1, 1);
			this.moveSouthEast = new Point(1, 1);

			this.jumpNorthWest = new Point(-2, -2);
			this.jumpNorthEast = new Point(2, -2);
			this.jumpSouthWest = new Point(-2, 2);
			this.jumpSouthEast = new Point(2, 2);

			this.activeJumpStack = new JumpStack();

			// Pieces are drawn on a magenta key, which stays transparent.
			this.imageAttr = new ImageAttributes();
			this.imageAttr.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));

			// The images load before the layout picks one of them, and the squares exist before
			// PositionSquares sets their pixel points.
			this.LoadBoardImages();
			this.SetupBoardForScreenLayout();
			this.BeginGame(true);
		}

		/// <summary>
		/// Reads the two board pictures from resources embedded in this assembly.
		/// </summary>
		private void LoadBoardImages()
		{
			Assembly a = Assembly.GetExecutingAssembly();
			Stream s;
			s = a.GetManifestResourceStream("ZalraNix.Checkers.CheckerboardP.GIF");
			this.portraitBoard = new Bitmap(s);

			s = a.GetManifestResourceStream("ZalraNix.Checkers.CheckerboardL.GIF");
			this.landscapeBoard = new Bitmap(s);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CheckersForm));
			this.mainMenu = new MainMenu();
			this.menuItem1 = new MenuItem();
			this.startItem = new MenuItem();
			this.exitItem = new MenuItem();
			this.separatorItem = new MenuItem();
			this.helpItem = new MenuItem();
			this.aboutItem = new MenuItem();
			this.portraitImageList = new ImageList();
			this.landscapeImageList = new ImageList();
			this.currentPlayerText = new Label();
			this.blackCheckerIcon = new PictureBox();
			this.redCheckerIcon = new PictureBox();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuItem1);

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
			this.startItem.Click += new EventHandler(this.startItem_Click);
			// 
			// exitItem
			// 
			this.exitItem.Text = "Close Game";
			this.exitItem.Click += new EventHandler(this.exitItem_Click);
			// 
			// separatorItem
			// 
			this.separatorItem.Text = "-";
			// 
			// helpItem
			// 
			this.helpItem.Text = "Help";
			this.helpItem.Click += new EventHandler(this.helpItem_Click);
			// 
			// aboutItem
			// 
			this.aboutItem.Text = "About";
			this.aboutItem.Click += new EventHandler(this.aboutItem_Click);
			// 
			// portraitImageList
			// 
			this.portraitImageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource")));
			this.portraitImageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource1")));
			this.portraitImageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource2")));
			this.portraitImageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource3")));
			this.portraitImageList.ImageSize = new System.Drawing.Size(27, 27);
			// 
			// landscapeImageList
			// 
			this.landscapeImageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource4")));
			this.landscapeImageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource5")));
			this.landscapeImageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource6")));
			this.landscapeImageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource7")));
			this.landscapeImageList.ImageSize = new System.Drawing.Size(22, 22);
			// 
			// currentPlayerText
			// 
			this.currentPlayerText.Font = new System.Drawing.Font("Comic Sans MS", 11.25F, System.Drawing.FontStyle.Bold);
			this.currentPlayerText.Location = new System.Drawing.Point(43, 242);
			this.currentPlayerText.Size = new System.Drawing.Size(108, 24);
			this.currentPlayerText.Text = "Player 1 wins!";
			// 
			// blackCheckerIcon
			// 
			this.blackCheckerIcon.Image = (System.Drawing.Image)(resources.GetObject("blackCheckerIcon.Image"));
			this.blackCheckerIcon.Location = new System.Drawing.Point(6, 238);
			this.blackCheckerIcon.Size = new System.Drawing.Size(28, 28);
			// 
			// redCheckerIcon
			// 
			this.redCheckerIcon.Image = (System.Drawing.Image)(resources.GetObject("redCheckerIcon.Image"));
			this.redCheckerIcon.Location = new System.Drawing.Point(6, 238);
			this.redCheckerIcon.Size = new System.Drawing.Size(28, 28);
			// 
			// CheckersForm
			// 
			this.ClientSize = new System.Drawing.Size(241, 270);
			this.Controls.Add(this.blackCheckerIcon);
			this.Controls.Add(this.currentPlayerText);
			this.Controls.Add(this.redCheckerIcon);
			
			this.Menu = mainMenu;
			this.Text = GAME_NAME;
			this.Resize += new System.EventHandler(this.CheckersForm_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CheckersForm_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CheckersForm_Closing);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CheckersForm_MouseUp);
			
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CheckersForm_Paint);
			this.MouseMove += new MouseEventHandler(CheckersForm_MouseMove);
		}

		/// <summary>
		/// Reconfigures only when the orientation differs from screenMode, so repeated resizes in
		/// one orientation keep the current layout. Each branch sets the square size, board origin,
		/// images and status controls, then recomputes the pixel position of every square.
		/// </summary>
		private void SetupBoardForScreenLayout()
		{
			if(Utility.GetIsPortraitMode() && screenMode != Utility.ScreenMode.PORTRAIT)
			{
				this.squareSize = 28;
				this.boardX = 8;
				this.boardY = 5;
				this.currentBoard = this.portraitBoard;
				this.currentImageList = this.portraitImageList;

				this.currentPlayerText.Location = new Point(43, 242);
				this.currentPlayerText.Size = new Size(115, 24);
				this.blackCheckerIcon.Location = new Point(6, 238);
				this.blackCheckerIcon.Size = new Size(28,28);
				this.redCheckerIcon.Location = new Point(6, 238);
				this.redCheckerIcon.Size = new Size(28, 28);

				PositionSquares();

				screenMode = Utility.ScreenMode.PORTRAIT;
				return;
			}
			if(!Utility.GetIsPortraitMode() && screenMode != Utility.ScreenMode.LANDSCAPE)
			{
				this.squareSize = 23;
				this.boardX = 1;
				this.boardY = 1;
				this.currentBoard = this.landscapeBoard;
				this.currentImageList = this.landscapeImageList;

				this.currentPlayerText.Location = new Point(195, 60);
				this.currentPlayerText.Size = new Size(120, 24);
				this.blackCheckerIcon.Location = new Point(210, 20);
				this.blackCheckerIcon.Size = new Size(28,28);
				this.redCheckerIcon.Location = new Point(210, 20);
				this.redCheckerIcon.Size = new Size(28, 28);

				PositionSquares();

				screenMode = Utility.ScreenMode.LANDSCAPE;
			}
		}

		/// <summary>
		/// Even rows start at the left edge of the board and odd rows start one square further
		/// right, with squares in a row two squares apart. In portrait (size 28, origin 8,5), row 1
		/// column 2 lands at x = 8 + 28 + 2*28*2 = 148 and y = 5 + 28 = 33.
		/// </summary>
		private void PositionSquares()
		{
			for(int i = 0; i < NUM_ROWS; ++i)
			{
				int startX;
				if(i % 2 == 0)
					startX = this.boardX;
				else
					startX = this.boardX + this.squareSize;

				for(int j = 0; j < NUM_COLUMNS; ++j)
				{
					int squareX = startX + j * this.squareSize * 2;
					int squareY = this.boardY + i * this.squareSize;
					this.checkerBoard[j, i].PixelPt = new Point(squareX, squareY);
				}
			}
		}

		/// <summary>
		/// Resets the turn and drag state and empties every square. It then fills rows 0-2 with
		/// black pieces and rows 7 down to 5 with red ones, storing each new list index in its
		/// square.
		/// </summary>
		private void BeginGame(bool firstGame)
		{
			this.gameOver = false;
			this.player1Turn = true;
			this.moveMode = CheckerMoveMode.NOT_MOVED;
			UpdateCurrentPlayerInfo();

			this.checkerList.Clear();
			for(int i = 0; i < NUM_ROWS; ++i)
			{
				for(int j = 0; j < NUM_COLUMNS; ++j)
				{
					// Squares must be emptied before placing, because rows 3 and 4 receive no
					// pieces and would otherwise keep indices from the last game.
					this.checkerBoard[j, i].IsEmpty = true;
				}
			}

			for(int i = 0; i < NUM_START_ROWS; ++i)
			{
				for(int j = 0; j < NUM_COLUMNS; ++j)
				{
					this.checkerBoard[j,i].CheckerIndex = this.checkerList.Add
						(new Checker(Checker.CheckerColor.BLACK));
				}
			}
			for(int i = NUM_ROWS - 1; i > NUM_ROWS - 1 - NUM_START_ROWS; --i)
			{
				for(int j = 0; j < NUM_COLUMNS; ++j)
				{
					this.checkerBoard[j, i].CheckerIndex = this.checkerList.Add
						(new Checker(Checker.CheckerColor.RED));
				}
			}
			ClearMoveCheckerVars();
			
			// On the first game the form has not been shown yet, so its first paint already draws
			// the new pieces.
			if(!firstGame)
				this.Invalidate();
		}

		/// <summary>
		/// Draws the board picture, then the piece on each occupied square one pixel inside the
		/// square, with the magenta key left transparent through imageAttr.
		/// </summary>
		private void CheckersForm_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawImage(this.currentBoard, this.boardX, this.boardY);

			for(int i = 0; i < NUM_ROWS; ++i)
			{
				for(int j = 0; j < NUM_COLUMNS; ++j)
				{
					if(!this.checkerBoard[j,i].IsEmpty)
					{
						Checker c = (Checker)this.checkerList[this.checkerBoard[j, i].CheckerIndex];
						int index = GetImageListIndexFromChecker(c);
						Rectangle dest = new Rectangle(checkerBoard[j,i].PixelPt.X + 1,
							checkerBoard[j,i].PixelPt.Y + 1, squareSize, squareSize);
	
						e.Graphics.DrawImage(this.currentImageList.Images[index],
							dest, 0, 0,
							squareSize, squareSize, GraphicsUnit.Pixel, imageAttr);
					}
				}
			}
		}

		/// <summary>
		/// Commits the drag. While the game is over, any release starts a new game instead.
		/// </summary>
		private void CheckersForm_MouseUp(object sender, MouseEventArgs e)
		{
			if(gameOver)
			{
				this.BeginGame(false);
				return;
			}

			// A release with nothing picked up does nothing.
			if(this.activeChecker != null)
			{
				GetSquareFromMousePos(e.X, e.Y);

				// Releasing on the start square cancels the drag and keeps the turn.
				if(this.activeSquare != this.originalActiveSquare)
				{
					// See if we should be a king!
					if(CheckIfCheckerShouldBeAKing(this.activeChecker, this.activeSquare))
					{
						// This crowns a piece that ended a plain step on the far row. A piece that
						// reached that row by jumping was already crowned during the drag, so the
						// check returns false for it.
						this.activeChecker.IsKing = true;
						this.Invalidate(GetRectFromSquare(this.activeSquare));
					}

					bool endTurn = false;
					// Only a jump leads to the win check; a plain step captures nothing, so the
					// turn simply passes.
					if(this.moveMode == CheckerMoveMode.JUMPED)
					{
						// Remove the jumped checker
						Square checkerSquare = GetSquareBetweenTwoSquares(this.originalActiveSquare,
							this.activeJumpStack.GetSquareAt(0));
						RemoveCheckerFromBoard(checkerSquare);

						// Each later captured piece sits between two consecutive landing squares.
						// For landings A, B and C, the pieces between the start and A, between A
						// and B, and between B and C are removed.
						if(this.activeJumpStack.Count > 1)
						{
							for(int i = 1; i < this.activeJumpStack.Count; ++i)
							{
								checkerSquare = GetSquareBetweenTwoSquares(
									this.activeJumpStack.GetSquareAt(i),
									this.activeJumpStack.GetSquareAt(i - 1));
								RemoveCheckerFromBoard(checkerSquare);
							}
						}
						
						endTurn = true;
					}

					// Drag state is cleared before the win check and the turn change, so the next
					// press starts fresh.
					this.ClearMoveCheckerVars();
					if(endTurn)
					{
						// Counts the opponent's pieces; zero means the mover wins, and the turn is
						// not passed.
						int numCheckersRemaining = this.GetNumCheckersRemaining(!this.player1Turn);
						if(numCheckersRemaining == 0)
						{
							if(this.player1Turn)
								this.currentPlayerText.Text = "Player 1 wins!";
							else
								this.currentPlayerText.Text = "Player 2 wins!";
							this.gameOver = true;
						}
					}

					if(!this.gameOver)
					{
						this.ChangePlayerTurn();
						this.UpdateCurrentPlayerInfo();
					}
				}
				else
					ClearMoveCheckerVars();
			}
		}

		/// <summary>
		/// Passes the turn. If the new player has no piece that can step or jump, a message says so
		/// and the turn goes back to the other player.
		/// </summary>
		private void ChangePlayerTurn()
		{
			this.player1Turn = ! this.player1Turn;

			int numMovableCheckers = GetNumMovableCheckersForCurrentPlayer();
			if(numMovableCheckers == 0)
			{
				string message;
				if(player1Turn)
					message = string.Format("Player 1 has no checkers to move.  " +
						"Player 2 can move again.");
				else
					message = string.Format("Player 2 has no checkers to move.  " +
						"Player 1 can move again.");
				MessageBox.Show(message, GAME_NAME);

				this.player1Turn = !this.player1Turn;
			}
		}

		/// <summary>
		/// Moves the dragged piece live when the pointer enters an empty square other than the one
		/// the piece sits on. Returning to the start square undoes the whole drag, and returning to
		/// the previous landing square undoes the last jump. Any other square is tried first as a
		/// jump from the last landing square (or the start square), then as a plain step from the
		/// start square.
		/// </summary>
		private void CheckersForm_MouseMove(object sender, MouseEventArgs e)
		{
			if(this.gameOver)
				return;

			if(this.activeChecker != null)
			{
				Square newSquare = GetSquareFromMousePos(e.X, e.Y);
				if(newSquare != null && newSquare.IsEmpty && newSquare != this.activeSquare)
				{
					if(newSquare == this.originalActiveSquare)
					{
						newSquare.CheckerIndex = this.activeSquare.CheckerIndex;
						this.activeSquare.IsEmpty = true;
						this.Invalidate(GetRectFromSquare(newSquare));
						this.Invalidate(GetRectFromSquare(this.activeSquare));
						this.activeSquare = newSquare;
						// With a single jump, popping it also undoes any crowning that jump made.
						if(this.moveMode == CheckerMoveMode.JUMPED &&
							this.activeJumpStack.Count == 1)
						{
							JumpStack.JumpData jumpData = this.activeJumpStack.Pop();
							if(jumpData.turnedKing)
							{
								Checker c = GetCheckerFromSquare(newSquare);
								c.IsKing = false;
							}
						}

						this.activeJumpStack.Clear();
						this.moveMode = CheckerMoveMode.NOT_MOVED;
						return;
					}
					else if(this.activeJumpStack.Count > 1 && newSquare==this.activeJumpStack.GetSquareAt(
						this.activeJumpStack.Count - 2))
					{
						// Stepping back to the square before the last landing pops that jump and
						// removes any crown it gave. The checks below then fail, because that
						// square is now occupied.
						newSquare.CheckerIndex = this.activeSquare.CheckerIndex;
						this.activeSquare.IsEmpty = true;
						this.Invalidate(GetRectFromSquare(newSquare));
						this.Invalidate(GetRectFromSquare(this.activeSquare));
						this.activeSquare = newSquare;
						JumpStack.JumpData jumpData = this.activeJumpStack.Pop();
						if(jumpData.turnedKing)
						{
							Checker c = GetCheckerFromSquare(newSquare);
							c.IsKing = false;
						}
					}

					// Jumps chain from the last landing square, or from the start square before
					// any jump has been made.
					Square squareBefore;
					if(this.activeJumpStack.Count > 0)
						squareBefore = this.activeJumpStack.PeekAtSquare();
					else
						squareBefore = this.originalActiveSquare;

					// A jump is refused once a plain step has been made in this drag.
					if(this.moveMode != CheckerMoveMode.MOVED &&
						GetJumpAllowed(this.activeChecker, squareBefore, newSquare))
					{
						bool turnedKing = false;
						Checker c = GetCheckerFromSquare(this.activeSquare);
						// Crowning happens as soon as the far row is reached, so later jumps in
						// the chain may use king directions. The flag pushed on the stack lets a
						// back-step undo it.
						if(!c.IsKing && CheckIfCheckerShouldBeAKing(c,
							   newSquare))
						{
							turnedKing = true;
							c.IsKing = true;
						}

						this.moveMode = CheckerMoveMode.JUMPED;
						newSquare.CheckerIndex = this.activeSquare.CheckerIndex;
						this.activeSquare.IsEmpty = true;
						this.Invalidate(GetRectFromSquare(newSquare));
						this.Invalidate(GetRectFromSquare(this.activeSquare));

						this.activeSquare = newSquare;
						this.activeJumpStack.Push(new JumpStack.JumpData(
							newSquare, turnedKing));
					}
					else if(this.moveMode != CheckerMoveMode.JUMPED &&
						GetMoveAllowed(this.activeChecker,
						   this.originalActiveSquare, newSquare)
						)
					{
						// A plain step is measured from the start square, so the piece may move
						// among the squares one step from where it began, but never after a jump.
						this.moveMode = CheckerMoveMode.MOVED;
						newSquare.CheckerIndex = this.activeSquare.CheckerIndex;
						this.activeSquare.IsEmpty = true;
						this.Invalidate(GetRectFromSquare(newSquare));
						this.Invalidate(GetRectFromSquare(this.activeSquare));
						this.activeSquare = newSquare;
						this.activeJumpStack.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Picks up a piece only if it belongs to the side to move: owner 0 is black (player 1) and
		/// owner 1 is red (player 2).
		/// </summary>
		private void CheckersForm_MouseDown(object sender, MouseEventArgs e)
		{
			if(this.gameOver)
				return;

			Square square = GetSquareFromMousePos(e.X, e.Y);

			if(square != null && !square.IsEmpty)
			{
				if(this.player1Turn && GetCheckerOwnerFromSquare(square) == 1)
					return;

				if(!this.player1Turn && GetCheckerOwnerFromSquare(square) == 0)
					return;

				this.activeJumpStack.Clear();
				this.activeChecker = GetCheckerFromSquare(square);
				this.activeSquare = square;
				this.originalActiveSquare = this.activeSquare;
			}
		}

		/// <summary>
		/// A jump is legal when the target is empty, the offset is one of the two-step diagonals
		/// allowed for the side to move (all four for a king), and the square in between holds a
		/// piece owned by the other side from the piece on fromSquare. Direction comes from
		/// player1Turn, not from the piece's color.
		/// </summary>
		private bool GetJumpAllowed(Checker checker, Square fromSquare, Square toSquare)
		{
			if(! toSquare.IsEmpty)
				return false;

			Point diffPt = new Point(toSquare.XValue - fromSquare.XValue,
				toSquare.YValue - fromSquare.YValue);

			ArrayList jumpAllowedPts = new ArrayList(4);

			if(this.player1Turn)
			{
				jumpAllowedPts.Add(this.jumpSouthWest);
				jumpAllowedPts.Add(this.jumpSouthEast);
				if(checker.IsKing)
				{
					jumpAllowedPts.Add(this.jumpNorthWest);
					jumpAllowedPts.Add(this.jumpNorthEast);
				}
			}
			else
			{
				jumpAllowedPts.Add(this.jumpNorthWest);
				jumpAllowedPts.Add(this.jumpNorthEast);
				if(checker.IsKing)
				{
					jumpAllowedPts.Add(this.jumpSouthWest);
					jumpAllowedPts.Add(this.jumpSouthEast);
				}
			}

			for(int i = 0; i < jumpAllowedPts.Count; ++i)
			{
				if((Point)jumpAllowedPts[i] == diffPt)
				{
					Square square = GetSquareBetweenTwoSquares(fromSquare, toSquare);
					if(square != null)
					{
						Checker c = GetCheckerFromSquare(square);
						if(c != null)
						{
							// fromSquare must hold the moving piece, because ownership is compared
							// against it.
							if(GetCheckerOwnerFromSquare(square)
								!= GetCheckerOwnerFromSquare(fromSquare))
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Makes the same test for a one-step diagonal, with no piece in between to check.
		/// </summary>
		private bool GetMoveAllowed(Checker checker, Square fromSquare, Square toSquare)
		{
			if(! toSquare.IsEmpty)
				return false;

			Point diffPt = new Point(toSquare.XValue - fromSquare.XValue,
				toSquare.YValue - fromSquare.YValue);

			ArrayList moveAllowedPts = new ArrayList(4);

			if(this.player1Turn)
			{
				moveAllowedPts.Add(this.moveSouthWest);
				moveAllowedPts.Add(this.moveSouthEast);
				if(checker.IsKing)
				{
					moveAllowedPts.Add(this.moveNorthWest);
					moveAllowedPts.Add(this.moveNorthEast);
				}
			}
			else
			{
				moveAllowedPts.Add(this.moveNorthWest);
				moveAllowedPts.Add(this.moveNorthEast);
				if(checker.IsKing)
				{
					moveAllowedPts.Add(this.moveSouthWest);
					moveAllowedPts.Add(this.moveSouthEast);
				}
			}

			for(int i = 0; i < moveAllowedPts.Count; ++i)
			{
				if((Point)moveAllowedPts[i] == diffPt)
					return true;
			}

			return false;
		}
 
		/// <summary>
		/// Finds the row from the y offset, then checks the four squares in that row; a point on a
		/// light square or outside the board gives null. In portrait (size 28, top 5), y = 61 is 56
		/// pixels down, which is row 2.
		/// </summary>
		private Square GetSquareFromMousePos(int x, int y)
		{
			Rectangle boardRect = new Rectangle(this.boardX, this.boardY,
				NUM_ROWS * this.squareSize, NUM_ROWS * this.squareSize);
			if(boardRect.Contains(x, y))
			{
				int relYMousePos = y - this.boardY;
				int yIndex = relYMousePos / this.squareSize;

				for(int i = 0; i < NUM_COLUMNS; ++i)
				{
					Rectangle squareRect = GetRectFromSquare(this.checkerBoard[i,yIndex]);
					if(squareRect.Contains(x, y))
						return this.checkerBoard[i, yIndex];
				}
			}

			return null;
		}

		private bool ClickedOnChecker(int x, int y, Square square)
		{
			int xMouse = x - this.boardX;
			int yMouse = y - this.boardY;

			// Get the center of our square
			int xCenter = square.PixelPt.X + this.squareSize / 2;
			int yCenter = square.PixelPt.Y + this.squareSize / 2;
			int radius = this.squareSize/2;

			if(xMouse >= xCenter - radius && xMouse <= xCenter + radius
				&& yMouse >= yCenter - radius && yMouse <= yCenter + radius)
				return true;

			return false;
		}

		/// <summary>
		/// An index of -1 means the square is empty, and null is returned.
		/// </summary>
		private Checker GetCheckerFromSquare(Square square)
		{
			if(square.CheckerIndex == -1)
				return null;
			return (Checker)this.checkerList[square.CheckerIndex];
		}

		// returns -1 if no checker at square, 0 for player1, 1 for player2
		private int GetCheckerOwnerFromSquare(Square square)
		{
			Checker c = this.GetCheckerFromSquare(square);
			if(c == null)
				return -1;

			if(c.Color == Checker.CheckerColor.BLACK)
				return 0;
			else
				return 1;
		}

		/// <summary>
		/// Returns the image list index: 0 for black, 1 for red, 2 for a black king, 3 for a red
		/// king, and -1 for any other color.
		/// </summary>
		private int GetImageListIndexFromChecker(Checker checker)
		{
			if(! checker.IsKing)
			{
				if(checker.Color == Checker.CheckerColor.BLACK)
					return 0;
				else if(checker.Color == Checker.CheckerColor.RED)
					return 1;
			}
			else
			{
				if(checker.Color == Checker.CheckerColor.BLACK)
					return 2;
				else if(checker.Color == Checker.CheckerColor.RED)
					return 3;
			}
			return -1;
		}

		private Rectangle GetRectFromSquare(Square square)
		{
			return new Rectangle(square.PixelPt.X, square.PixelPt.Y,
				this.squareSize, this.squareSize);
		}

		private Checker.CheckerColor GetCheckerColorForCurrentPlayer()
		{
			if(this.player1Turn)
				return Checker.CheckerColor.BLACK;
			return Checker.CheckerColor.RED;
		}

		/// <summary>
		/// Ignores null, empty squares and pieces of the side to move, so only an opponent's piece
		/// is taken off. Emptying the square removes the piece from painting, counting and move
		/// checks, because all of these read the squares.
		/// </summary>
		private void RemoveCheckerFromBoard(Square square)
		{
			if(square == null || square.IsEmpty)
				return;
			
			Checker c = this.GetCheckerFromSquare(square);
			if(c.Color == this.GetCheckerColorForCurrentPlayer())
				return;

			this.checkerList.Remove(square.CheckerIndex);
			square.IsEmpty = true;
			this.Invalidate(GetRectFromSquare(square));
		}

		/// <summary>
		/// Looks up a square by board coordinates; light squares and off-board values give null,
		/// which callers use as their bounds check.
		/// </summary>
		private Square GetSquareFromXYValue(int xVal, int yVal)
		{
			if(yVal < 0 || yVal >= NUM_ROWS)
				return null;

			for(int i = 0; i < NUM_COLUMNS; ++i)
			{
				if(this.checkerBoard[i, yVal].XValue == xVal)
					return this.checkerBoard[i, yVal];
			}

			return null;
		}

		/// <summary>
		/// Returns the square midway between two squares that are two diagonal steps apart, in
		/// either order, and null for any other offset. For square1 (1,5) and square2 (3,3) the
		/// difference is (-2,2), the south-west vector, and the result is (2,4).
		/// </summary>
		private Square GetSquareBetweenTwoSquares(Square square1, Square square2)
		{
			Point diffPt = new Point(square1.XValue - square2.XValue,
				square1.YValue - square2.YValue);

			if(diffPt == this.jumpNorthWest)
			{
				if(square1.XValue < square2.XValue)
					return GetSquareFromXYValue(square1.XValue + 1, square1.YValue + 1);
				else
					return GetSquareFromXYValue(square1.XValue - 1, square1.YValue - 1);
			}
			else if(diffPt == this.jumpNorthEast)
			{
				if(square1.XValue > square2.XValue)
					return GetSquareFromXYValue(square1.XValue - 1, square1.YValue + 1);
				else
					return GetSquareFromXYValue(square1.XValue + 1, square1.YValue - 1);
			}
			else if(diffPt == this.jumpSouthWest)
			{
				if(square1.XValue < square2.XValue)
					return GetSquareFromXYValue(square1.XValue + 1, square1.YValue - 1);
				else
					return GetSquareFromXYValue(square1.XValue - 1, square1.YValue + 1);
			}
			else if(diffPt == this.jumpSouthEast)
			{
				if(square1.XValue > square2.XValue)
					return GetSquareFromXYValue(square1.XValue - 1, square1.YValue - 1);
				else
					return GetSquareFromXYValue(square1.XValue + 1, square1.YValue + 1);
			}

			return null;
		}

		/// <summary>
		/// Counts the pieces of the side to move that have at least one legal step or jump;
		/// ChangePlayerTurn treats zero as a lost turn.
		/// </summary>
		private int GetNumMovableCheckersForCurrentPlayer()
		{
			int numCheckers = 0;
			for(int i = 0; i < NUM_ROWS; ++i)
			{
				for(int j = 0; j < NUM_COLUMNS; ++j)
				{
					Square square = this.checkerBoard[j, i];
					if(!square.IsEmpty)
					{
						Checker checker = GetCheckerFromSquare(square);
						if(checker != null)
						{
							if(this.player1Turn && checker.Color == Checker.CheckerColor.BLACK)
							{
								if(CanCheckerMoveOrJump(this.player1Turn, square, checker))
									numCheckers++;
							}
							else if(!this.player1Turn && checker.Color == Checker.CheckerColor.RED)
							{
								if(CanCheckerMoveOrJump(this.player1Turn, square, checker))
									numCheckers++;
							}
						}
					}
				}
			}
			return numCheckers;
		}

		/// <summary>
		/// Tries each one-step target and then each jump target allowed for the side to move;
		/// off-board targets are skipped through the null lookup.
		/// </summary>
		private bool CanCheckerMoveOrJump(bool player1, Square square,
			Checker checker)
		{
			ArrayList moveAllowedPts = new ArrayList(4);
			if(this.player1Turn)
			{
				moveAllowedPts.Add(this.moveSouthWest);
				moveAllowedPts.Add(this.moveSouthEast);
				if(checker.IsKing)
				{
					moveAllowedPts.Add(this.moveNorthWest);
					moveAllowedPts.Add(this.moveNorthEast);
				}
			}
			else
			{
				moveAllowedPts.Add(this.moveNorthWest);
				moveAllowedPts.Add(this.moveNorthEast);
				if(checker.IsKing)
				{
					moveAllowedPts.Add(this.moveSouthWest);
					moveAllowedPts.Add(this.moveSouthEast);
				}
			}
			
			for(int i = 0; i < moveAllowedPts.Count; ++i)
			{
				Point pt = (Point)moveAllowedPts[i];
				int newXValue = square.XValue + pt.X;
				int newYValue = square.YValue + pt.Y;

				Square newSquare = GetSquareFromXYValue(newXValue, newYValue);

				if(newSquare != null && this.GetMoveAllowed(checker, square, newSquare))
					return true;
			}

			ArrayList jumpAllowedPts = new ArrayList(4);

			if(this.player1Turn)
			{
				jumpAllowedPts.Add(this.jumpSouthWest);
				jumpAllowedPts.Add(this.jumpSouthEast);
				if(checker.IsKing)
				{
					jumpAllowedPts.Add(this.jumpNorthWest);
					jumpAllowedPts.Add(this.jumpNorthEast);
				}
			}
			else
			{
				jumpAllowedPts.Add(this.jumpNorthWest);
				jumpAllowedPts.Add(this.jumpNorthEast);
				if(checker.IsKing)
				{
					jumpAllowedPts.Add(this.jumpSouthWest);
					jumpAllowedPts.Add(this.jumpSouthEast);
				}
			}

			for(int i = 0; i < jumpAllowedPts.Count; ++i)
			{
				Point pt = (Point)jumpAllowedPts[i];
				int newXValue = square.XValue + pt.X;
				int newYValue = square.YValue + pt.Y;

				Square newSquare = GetSquareFromXYValue(newXValue, newYValue);

				if(newSquare != null && GetJumpAllowed(checker, square, newSquare))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Shows the name of the side to move and only that side's piece icon; both icons share one
		/// location.
		/// </summary>
		private void UpdateCurrentPlayerInfo()
		{
			string playerText;
			if(this.player1Turn)
			{
				playerText = "Player 1";
				this.blackCheckerIcon.Visible = true;
				this.redCheckerIcon.Visible = false;
			}
			else
			{
				playerText = "Player 2";
				this.redCheckerIcon.Visible = true;
				this.blackCheckerIcon.Visible = false;
			}

			this.currentPlayerText.Text = playerText;
		}

		/// <summary>
		/// Ends any drag; MouseMove and MouseUp do nothing until MouseDown sets activeChecker
		/// again.
		/// </summary>
		private void ClearMoveCheckerVars()
		{
			this.activeJumpStack.Clear();
			this.originalActiveSquare = null;
			this.activeSquare = null;
			this.activeChecker = null;
			this.moveMode = CheckerMoveMode.NOT_MOVED;
		}

		/// <summary>
		/// Black crowns on row 7 and red on row 0. A piece that is already a king returns false, so
		/// a crowning is not reported twice.
		/// </summary>
		private bool CheckIfCheckerShouldBeAKing(Checker checker, Square square)
		{
			if(checker.IsKing)
				return false;

			if(checker.Color == Checker.CheckerColor.BLACK && square.YValue == NUM_ROWS - 1)
				return true;
			if(checker.Color == Checker.CheckerColor.RED && square.YValue == 0)
				return true;

			return false;
		}

		/// <summary>
		/// Counts the pieces on the board for one side: black when player1 is true, red otherwise.
		/// </summary>
		private int GetNumCheckersRemaining(bool player1)
		{
			int numCheckers = 0;
			for(int i = 0; i < NUM_ROWS; ++i)
			{
				for(int j = 0; j < NUM_COLUMNS; ++j)
				{
					Square square = this.checkerBoard[j, i];
					if(!square.IsEmpty)
					{
						Checker checker = GetCheckerFromSquare(square);
						if(checker != null)
						{
							if(player1 && checker.Color == Checker.CheckerColor.BLACK)
								numCheckers++;
							else if(!player1 && checker.Color == Checker.CheckerColor.RED)
								numCheckers++;
						}
					}
				}
			}
			return numCheckers;
		}

		/// <summary>
		/// Asks for confirmation; only No keeps the window open.
		/// </summary>
		private bool ExitGame()
		{
			DialogResult result = MessageBox.Show("Are you sure you want to close this game?",
				GAME_NAME,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1);

			if(result == DialogResult.No)
				return false;

			return true;
		}

		private void exitItem_Click(object sender, System.EventArgs e)
		{
			// Close raises Closing, where the confirmation is asked.
			this.Close();
		}

		private void startItem_Click(object sender, System.EventArgs e)
		{
			// Declining leaves the current game untouched.
			DialogResult result = MessageBox.Show("Are you sure you want to start a new game?",
				GAME_NAME,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1);

			if(result == DialogResult.No)
				return;

			this.BeginGame(false);
		}

		private void helpItem_Click(object sender, System.EventArgs e)
		{
			Utility.ShowHelp(HELP_ANCHOR);
		}

		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			AboutForm dialog = new AboutForm();
			Dialogs.ShowDialog(dialog, this);
		}

		/// <summary>
		/// Each resize rechecks the orientation; nothing changes if the orientation is the same.
		/// </summary>
		private void CheckersForm_Resize(object sender, EventArgs e)
		{
			this.SetupBoardForScreenLayout();
		}

		/// <summary>
		/// Cancels closing unless the player confirms.
		/// </summary>
		private void CheckersForm_Closing(object sender, CancelEventArgs e)
		{
			if(!ExitGame())
				e.Cancel = true;
		}
	}
}
