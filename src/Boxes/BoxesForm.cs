/*
 * Runs a two-player game on a DIMENSIONS by DIMENSIONS grid of boxes, where drawing a box's fourth
 * edge wins it and keeps the turn. The constructor fills boxList, then lays out the board, which
 * builds the shared Line objects in lineList, and only then resets the game, since BeginGame walks
 * lineList. A mouse-up finds the nearest edge through GetLineClicked, marks it for the current
 * player and awards any box it completes. Once every box is won, UpdatePlayerTotals sets gameOver
 * and the next click starts a new game.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalraNix.Boxes
{
	/// <summary>
	/// Main form for application
	/// </summary>
	public partial class BoxesForm : System.Windows.Forms.Form
	{
		private const string GAME_NAME = "Boxes";
		private const string HELP_ANCHOR = "boxes";
		/// <summary>
		/// The board is 5 by 5 boxes, giving 60 distinct edges; the game ends when all 25 boxes are
		/// won.
		/// </summary>
		private const int DIMENSIONS = 5;
		/// <summary>
		/// Distance in pixels from a grid line within which a tap still counts as hitting that
		/// line.
		/// </summary>
		private const int DELTA_VALUE = 8;


		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem aboutItem;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.MenuItem startItem;
		private System.Windows.Forms.Label player1ScoreLabel;
		private System.Windows.Forms.Label player2ScoreLabel;
		private System.Windows.Forms.MenuItem helpItem;

		enum PlayerTurn
		{
			PLAYER1,
			PLAYER2
		}
		enum LineClicked
		{
			NONE,
			VERTICAL,
			HORIZONTAL
		}


		private Form parentForm;
		/// <summary>
		/// Orientation last laid out; NOT_SET at start makes the first layout call always build the
		/// lines.
		/// </summary>
		private Utility.ScreenMode screenMode;
		private System.Windows.Forms.Label player1NameLabel;
		private System.Windows.Forms.Label player2NameLabel;
		/// <summary>
		/// Side of one box in pixels: 42 in portrait, 34 in landscape.
		/// </summary>
		private int boxPixelSize;

		Box[,] boxList = null;
		/// <summary>
		/// Holds every edge once; two boxes sharing an edge store the same index, so drawing it
		/// marks it for both.
		/// </summary>
		ArrayList lineList = null;

		System.Drawing.Point startPt;
		private Label winLabel;
		private Label turnLabel;
		private PlayerTurn playerTurn;
		private int player1Total;
		private int player2Total;
		/// <summary>
		/// Recomputed by UpdatePlayerTotals after every score change; while true, a click restarts
		/// instead of playing.
		/// </summary>
		private bool gameOver;


		public BoxesForm(Form parent)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			parentForm = parent;
			screenMode = Utility.ScreenMode.NOT_SET;
			gameOver = false;

			// InitBoxes must run first, because the layout call below goes on to CreateLineList,
			// which reads and writes every box's edge indexes.
			InitBoxes();

			// screenMode is still NOT_SET here, so this always fills lineList before BeginGame
			// resets the lines.
			SetupBoardForScreenLayout();

			BeginGame(true);
		}

		private void InitBoxes()
		{
			lineList = new ArrayList();
			boxList = new Box[DIMENSIONS,DIMENSIONS];

			for (int row = 0; row < DIMENSIONS; ++row)
			{
				for (int col = 0; col < DIMENSIONS; ++col)
				{
					boxList[col,row] = new Box();
				}
			}
		}

		/// <summary>
		/// Gives each box its four edge indexes and places each line in pixels. On the first call
		/// every index is -1 and lines are added; on an orientation change the indexes are already
		/// set, so the same Line objects are only moved and keep their drawn state and owner.
		/// </summary>
		private void CreateLineList()
		{
			for (int row = 0; row < DIMENSIONS; ++row)
			{
				for (int col = 0; col < DIMENSIONS; ++col)
				{
					// Only the first column makes its own left edge; the other columns take it
					// from their neighbour to the left.
					if (col == 0)	// left line of the board
					{
						Line borderLine = null;
						if (boxList[col,row].leftLine == -1)
						{
							borderLine = new Line();
							boxList[col,row].leftLine = lineList.Add(borderLine);
						} 
						else
						{
							borderLine = (Line)lineList[ boxList[col,row].leftLine ];
						}
						// In portrait, with start (15, 12) and 42-pixel boxes, the left border of
						// row 2 runs from (15, 96) to (15, 138).
						borderLine.startPt.X = startPt.X;
						borderLine.startPt.Y = startPt.Y + (row * boxPixelSize);
						
						borderLine.endPt.X = borderLine.startPt.X;
						borderLine.endPt.Y = borderLine.startPt.Y + boxPixelSize;
					}
					else
					{
						boxList[col,row].leftLine = boxList[col-1,row].rightLine;
					}

					if (row == 0)		// top line of the board
					{
						Line borderLine = null;
						if (boxList[col,row].topLine == -1)
						{
							borderLine = new Line();
							boxList[col,row].topLine = lineList.Add(borderLine);
						} 
						else
						{
							borderLine = (Line)lineList[ boxList[col,row].topLine ];
						}
						borderLine.startPt.X = startPt.X + (col * boxPixelSize);
						borderLine.startPt.Y = startPt.Y;
						
						borderLine.endPt.X = borderLine.startPt.X + boxPixelSize;
						borderLine.endPt.Y = borderLine.startPt.Y;
					}
					else
					{
						// Same sharing vertically: the top edge is the bottom edge of the box
						// above, set in the previous row.
						boxList[col,row].topLine = boxList[col,row-1].bottomLine;
					}


					Line line;
					
					// right line of the box
					line = null;
					if (boxList[col,row].rightLine == -1)
					{
						line = new Line();
						boxList[col,row].rightLine = lineList.Add(line);
					} 
					else
					{
						line = (Line)lineList[ boxList[col,row].rightLine ];
					}
					line.startPt.X = startPt.X + (col * boxPixelSize) + boxPixelSize;
					line.startPt.Y = startPt.Y + (row * boxPixelSize);
						
					line.endPt.X = line.startPt.X;
					line.endPt.Y = line.startPt.Y + boxPixelSize;

					// bottom line of the box
					line = null;
					if (boxList[col,row].bottomLine == -1)
					{
						line = new Line();
						boxList[col,row].bottomLine = lineList.Add(line);
					} 
					else
					{
						line = (Line)lineList[boxList[col,row].bottomLine];
					}
					line.startPt.X = startPt.X + (col * boxPixelSize);
					line.startPt.Y = startPt.Y + (row * boxPixelSize) + boxPixelSize;
						
					line.endPt.X = line.startPt.X + boxPixelSize;
					line.endPt.Y = line.startPt.Y;
				}
			}
		}

		/// <summary>
		/// Sizes the board for the screen's orientation, places the labels beside it and moves the
		/// lines to match. Runs again only when the orientation changes.
		/// </summary>
		private void SetupBoardForScreenLayout()
		{
			if (Utility.GetIsPortraitMode())
			{
				if (screenMode != Utility.ScreenMode.PORTRAIT)
				{
					// 5 boxes of 42 pixels span 210 pixels from x 15, and the labels sit below at
					// y 232.
					boxPixelSize = 42;
					startPt = new Point(15, 12);

					turnLabel.Location = new Point(8, 232);
					winLabel.Location = new Point(8, 232);
					player1NameLabel.Location = new Point(137, 232);
					player2NameLabel.Location = new Point(137, 249);
					player1ScoreLabel.Location = new Point(209, 232);
					player2ScoreLabel.Location = new Point(209, 249);

					screenMode = Utility.ScreenMode.PORTRAIT;
					CreateLineList();
					Invalidate();
				}
			}
			else
			{
				if (screenMode != Utility.ScreenMode.LANDSCAPE)
				{
					// 5 boxes of 34 pixels span 170 pixels from (10, 6), and the labels sit to the
					// right from x 200.
					boxPixelSize = 34;
					startPt = new Point(10, 6);

					turnLabel.Location = new Point(200, 10);
					winLabel.Location = new Point(200, 10);
					player1NameLabel.Location = new Point(200, 100);
					player2NameLabel.Location = new Point(200, 117);
					player1ScoreLabel.Location = new Point(272, 100);
					player2ScoreLabel.Location = new Point(272, 117);

					screenMode = Utility.ScreenMode.LANDSCAPE;
					CreateLineList();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Resets scores, turn, every line's drawn state and owner and every box's winner; line
		/// positions stay.
		/// </summary>
		private void BeginGame(bool firstGame)
		{
			gameOver = false;
			playerTurn = PlayerTurn.PLAYER1;
			player1Total = 0;
			player2Total = 0;
			turnLabel.Visible = true;
			winLabel.Visible = false;

			UpdateTurnText();
			// Shows the zero scores; with no boxes won it leaves gameOver false.
			UpdatePlayerTotals();

			foreach(Line line in lineList)
			{
				line.Init();
			}

			foreach(Box box in boxList)
			{
				box.winnerID = -1;
			}

			// Only restarts repaint the whole form; the constructor passes true.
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
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.player1NameLabel = new System.Windows.Forms.Label();
			this.player2NameLabel = new System.Windows.Forms.Label();
			this.player1ScoreLabel = new System.Windows.Forms.Label();
			this.player2ScoreLabel = new System.Windows.Forms.Label();
			this.turnLabel = new System.Windows.Forms.Label();
			this.winLabel = new System.Windows.Forms.Label();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.startItem);
			this.menuItem1.MenuItems.Add(this.exitItem);
			this.menuItem1.MenuItems.Add(this.menuItem3);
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
			// menuItem3
			// 
			this.menuItem3.Text = "-";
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
			// player1NameLabel
			// 
			this.player1NameLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.player1NameLabel.ForeColor = System.Drawing.Color.Blue;
			this.player1NameLabel.Location = new System.Drawing.Point(137, 232);
			this.player1NameLabel.Size = new System.Drawing.Size(72, 24);
			this.player1NameLabel.Text = "Player 1";
			// 
			// player2NameLabel
			// 
			this.player2NameLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.player2NameLabel.ForeColor = System.Drawing.Color.Red;
			this.player2NameLabel.Location = new System.Drawing.Point(137, 249);
			this.player2NameLabel.Size = new System.Drawing.Size(72, 24);
			this.player2NameLabel.Text = "Player 2";
			// 
			// player1ScoreLabel
			// 
			this.player1ScoreLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.player1ScoreLabel.Location = new System.Drawing.Point(209, 232);
			this.player1ScoreLabel.Size = new System.Drawing.Size(32, 24);
			this.player1ScoreLabel.Text = "49";
			// 
			// player2ScoreLabel
			// 
			this.player2ScoreLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.player2ScoreLabel.Location = new System.Drawing.Point(209, 249);
			this.player2ScoreLabel.Size = new System.Drawing.Size(32, 24);
			this.player2ScoreLabel.Text = "49";
			// 
			// turnLabel
			// 
			this.turnLabel.Font = new System.Drawing.Font("Comic Sans MS", 18F, System.Drawing.FontStyle.Bold);
			this.turnLabel.Location = new System.Drawing.Point(8, 232);
			this.turnLabel.Size = new System.Drawing.Size(112, 32);
			this.turnLabel.Text = "Player 2";
			// 
			// winLabel
			// 
			this.winLabel.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Regular);
			this.winLabel.Location = new System.Drawing.Point(8, 232);
			this.winLabel.Size = new System.Drawing.Size(120, 32);
			this.winLabel.Text = "Player 2 Wins!";
			this.winLabel.Visible = false;
			// 
			// BoxesForm
			// 
			this.Controls.Add(this.winLabel);
			this.Controls.Add(this.turnLabel);
			this.Controls.Add(this.player2ScoreLabel);
			this.Controls.Add(this.player2NameLabel);
			this.Controls.Add(this.player1ScoreLabel);
			this.Controls.Add(this.player1NameLabel);
			this.Menu = this.mainMenu1;
			this.Text = GAME_NAME;
			this.Resize += new System.EventHandler(this.BoxesForm_Resize);
			this.Closing += new CancelEventHandler(this.BoxesForm_Closing);
			this.MouseUp += new MouseEventHandler(this.BoxesForm_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.BoxesForm_Paint);

		}

		/// <summary>
		/// Draws each drawn line three pixels thick in its owner's colour, a dot at every grid
		/// corner, and each winner's digit.
		/// </summary>
		private void BoxesForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Pen pen_black = new Pen(Color.Black);
			Pen pen_blue = new Pen(Color.Blue);
			Pen pen_red = new Pen(Color.Red);

			for (int i = 0; i < lineList.Count; ++i)
			{
				Line line = (Line)lineList[i];

				if (line.visible)
				{
					Pen p = null;
					if (line.lineOwner == Line.Owner.PLAYER_1)
					{
						p = pen_blue;
					}
					else
					{
						p = pen_red;
					}

					// Equal X means a vertical line, so the extra strokes are offset sideways;
					// otherwise they are offset up and down.
					if (line.startPt.X == line.endPt.X)
					{
						e.Graphics.DrawLine(p, line.startPt.X - 1, line.startPt.Y, line.endPt.X - 1, line.endPt.Y);
						e.Graphics.DrawLine(p, line.startPt.X, line.startPt.Y, line.endPt.X, line.endPt.Y);
						e.Graphics.DrawLine(p, line.startPt.X + 1, line.startPt.Y, line.endPt.X + 1, line.endPt.Y);
					}
					else
					{
						e.Graphics.DrawLine(p, line.startPt.X, line.startPt.Y - 1, line.endPt.X, line.endPt.Y - 1);
						e.Graphics.DrawLine(p, line.startPt.X, line.startPt.Y, line.endPt.X, line.endPt.Y);
						e.Graphics.DrawLine(p, line.startPt.X, line.startPt.Y + 1, line.endPt.X, line.endPt.Y + 1);
					}
				}

				e.Graphics.DrawEllipse(pen_black, new Rectangle(line.startPt.X - 2, line.startPt.Y - 2, 4, 4));
			}

			// Only the bottom-right corner is no line's start; it is the end of the last line
			// added, the bottom edge of box (4, 4).
			Line lastLine = (Line)lineList[lineList.Count - 1];
			e.Graphics.DrawEllipse(pen_black, new Rectangle(lastLine.endPt.X - 2, lastLine.endPt.Y - 2, 4, 4));

			Font font = new Font("Comic Sans MS", 14.25f, FontStyle.Bold);
			Color textColor = Color.Black;
			foreach(Box box in boxList)
			{
				String s = String.Empty;
				if (box.winnerID == (int)Line.Owner.PLAYER_1)
				{
					s = "1";
					textColor = Color.Blue;
				}
				else if (box.winnerID == (int)Line.Owner.PLAYER_2)
				{
					s = "2";
					textColor = Color.Red;
				}

				if (s != String.Empty)
				{
					SizeF strSize = e.Graphics.MeasureString(s, font);
					// Centres the digit: with 42-pixel boxes and a text 14 pixels wide, dx = 21 -
					// 7 = 14.
					int dx = (boxPixelSize / 2) - ((int)strSize.Width / 2);
					int dy = (boxPixelSize / 2) - ((int)strSize.Height / 2);

					Rectangle r = GetRectFromBox(box);
					r.Location = new Point(r.Location.X + dx, r.Location.Y + dy);

					Brush brush = new SolidBrush(textColor);
					e.Graphics.DrawString(s, font, brush, r);
					brush.Dispose();
				}
			}

			font.Dispose();
			pen_black.Dispose();
			pen_blue.Dispose();
			pen_red.Dispose();
		}

		/// <summary>
		/// After the game ends a click only restarts; otherwise the tapped edge is drawn for the
		/// current player.
		/// </summary>
		private void BoxesForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (gameOver) 
			{
				BeginGame(false);
				return;
			}

			int idxX = 0;
			int idxY = 0;
			LineClicked click = GetLineClicked(e.X, e.Y, out idxX, out idxY);
			bool boxCompleted = false;

			if (click == LineClicked.VERTICAL)
			{
				bool lineDrawn = false;

				// check right line on current box
				if (idxX >= 0)
				{
					Box box = boxList[idxX, idxY];
					// This is the same Line object as the left edge of box idxX + 1 when that box
					// exists.
					Line line = (Line)lineList[box.rightLine];
					if (line != null)
					{
						if (!line.visible)
						{
							lineDrawn = true;
							line.visible = true;
							line.lineOwner = (playerTurn == PlayerTurn.PLAYER1) ? Line.Owner.PLAYER_1 : Line.Owner.PLAYER_2;
							Invalidate(new Rectangle(line.startPt.X - 1, line.startPt.Y - 1, 3, boxPixelSize));

							if (GetBoxIsComplete(box))
							{
								AwardBoxToPlayer(box, playerTurn);
								boxCompleted = true;
							}
						}
					}
				}

				// check left line on the next box
				if (idxX + 1 < DIMENSIONS)
				{
					Box box = boxList[idxX + 1, idxY];
					Line line = (Line)lineList[box.leftLine];
					if (line != null)
					{
						// True only if the line was drawn before this click; when the branch above
						// just drew it, this runs again to test the box on the other side, so one
						// line can win two boxes.
						if (!lineDrawn && line.visible)
						{
							// do nothing
						}
						else
						{
							lineDrawn = true;
							line.visible = true;
							line.lineOwner = (playerTurn == PlayerTurn.PLAYER1) ? Line.Owner.PLAYER_1 : Line.Owner.PLAYER_2;
							Invalidate(new Rectangle(line.startPt.X - 1, line.startPt.Y - 1, 3, boxPixelSize));

							if (GetBoxIsComplete(box))
							{
								AwardBoxToPlayer(box, playerTurn);
								boxCompleted = true;
							}
						}
					}
				}

				// Tapping an edge that is already drawn changes nothing, and completing a box
				// keeps the turn with the same player.
				if (lineDrawn && !boxCompleted)
				{
					playerTurn = (playerTurn == PlayerTurn.PLAYER1) ? PlayerTurn.PLAYER2 : PlayerTurn.PLAYER1;
					UpdateTurnText();
				}

			}
			else if (click == LineClicked.HORIZONTAL)
			{
				// Mirrors the vertical case; idxY is -1 for the top border, where only the next
				// box's top edge is checked.
				bool lineDrawn = false;

				// check bottom line on current box
				if (idxY >= 0)
				{
					Box box = boxList[idxX, idxY];
					Line line = (Line)lineList[box.bottomLine];
					if (line != null)
					{
						if (!line.visible)
						{
							lineDrawn = true;
							line.visible = true;
							line.lineOwner = (playerTurn == PlayerTurn.PLAYER1) ? Line.Owner.PLAYER_1 : Line.Owner.PLAYER_2;
							Invalidate(new Rectangle(line.startPt.X - 1, line.startPt.Y - 1, boxPixelSize, 3));

							if (GetBoxIsComplete(box))
							{
								AwardBoxToPlayer(box, playerTurn);
								boxCompleted = true;
							}
						}
					}
				}

				// check top line on the next box
				if (idxY + 1 < DIMENSIONS)
				{
					Box box = boxList[idxX, idxY + 1];
					Line line = (Line)lineList[box.topLine];
					if (line != null)
					{
						if (!lineDrawn && line.visible)
						{
							// do nothing
						}
						else
						{
							lineDrawn = true;
							line.visible = true;
							line.lineOwner = (playerTurn == PlayerTurn.PLAYER1) ? Line.Owner.PLAYER_1 : Line.Owner.PLAYER_2;
							Invalidate(new Rectangle(line.startPt.X - 1, line.startPt.Y - 1, boxPixelSize, 3));

							if (GetBoxIsComplete(box))
							{
								AwardBoxToPlayer(box, playerTurn);
								boxCompleted = true;
							}
						}
					}
				}

				if (lineDrawn && !boxCompleted)
				{
					playerTurn = (playerTurn == PlayerTurn.PLAYER1) ? PlayerTurn.PLAYER2 : PlayerTurn.PLAYER1;
					UpdateTurnText();
				}
			}
		}

		/// <summary>
		/// Returns the kind of edge within DELTA_VALUE pixels of the tap and the [col, row] of the
		/// box whose right or bottom edge it is, -1 meaning the left or top border. In portrait, a
		/// tap at (100, 40) gives valX 85, column 2 and modX 1; being 1 pixel past a line, the
		/// column drops to 1, so it is VERTICAL, box (1, 0)'s right edge at x 99.
		/// </summary>
		private LineClicked GetLineClicked(int eventX, int eventY, out int outValueX, out int outValueY)
		{
			int valX = eventX - startPt.X;
			int valY = eventY - startPt.Y;
			int modX = valX % boxPixelSize;
			int modY = valY % boxPixelSize;

			outValueX = (valX / boxPixelSize);
			outValueY = (valY / boxPixelSize);

			// check for click before first line
			if (valX < -DELTA_VALUE || valY < -DELTA_VALUE)
			{
				return LineClicked.NONE;
			}

			// int.MaxValue means the tap is not near a line on that axis, so any real distance
			// compares smaller.
			int deltaX = int.MaxValue;
			int deltaY = int.MaxValue;

			if (modX < DELTA_VALUE)
			{
				deltaX = modX;
			}
			else if (modX > boxPixelSize - DELTA_VALUE)
			{
				deltaX = boxPixelSize - modX;
			}

			if (modY < DELTA_VALUE)
			{
				deltaY = modY;
			}
			else if (modY > boxPixelSize - DELTA_VALUE)
			{
				deltaY = boxPixelSize - modY;
			}

			bool preferHorizontal = false;
			// Near lines on both axes, horizontal wins only if strictly closer or if the tapped
			// box's right edge is already drawn.
			if (modY < DELTA_VALUE || modY > boxPixelSize - DELTA_VALUE)
			{
				if (deltaY < deltaX)
				{
					// no horizontal line is selected
					preferHorizontal = true;
				}
				else 
				{
					if (outValueX >= 0 && outValueX < DIMENSIONS && outValueY >= 0 && outValueY < DIMENSIONS)
					{
						Box box = boxList[outValueX, outValueY];
						Line line = (Line)lineList[box.rightLine];
						if (line != null && line.visible)
						{
							// vertical line is in the middle of a horizontal line
							preferHorizontal = true;
						}
					}
				}
			}

			// A tap near either side of a cell is vertical unless preferHorizontal is set.
			if (!preferHorizontal && (modX < DELTA_VALUE || modX > boxPixelSize - DELTA_VALUE))
			{
				if (modX < DELTA_VALUE)
				{
					// A remainder under DELTA_VALUE means the line is this column's left edge,
					// stored as the right edge of the column before.
					outValueX -= 1;
				}

				// Near the right border a tap at valX 213 gives column 5 and modX 3, so it becomes
				// column 4, the last box's right edge.
				if (outValueX >= -1 && outValueX < DIMENSIONS && outValueY >= -1 && outValueY < DIMENSIONS)
				{
					return LineClicked.VERTICAL;
				}
			}
			else if (modY < DELTA_VALUE || modY > boxPixelSize - DELTA_VALUE)
			{
				if (modY < DELTA_VALUE)
				{
					outValueY -= 1;
				}

				if (outValueX >= -1 && outValueX < DIMENSIONS && outValueY >= -1 && outValueY < DIMENSIONS)
				{
					return LineClicked.HORIZONTAL;
				}
			}

			return LineClicked.NONE;
		}

		private bool GetBoxIsComplete(Box box)
		{
			if (GetLineIsVisible(box.topLine) && GetLineIsVisible(box.leftLine) && GetLineIsVisible(box.rightLine) && GetLineIsVisible(box.bottomLine))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Stores the player as a Line.Owner value, the form Paint compares winnerID against, then
		/// counts the box and repaints just its square.
		/// </summary>
		private void AwardBoxToPlayer(Box box, PlayerTurn turn)
		{
			box.winnerID = (turn == PlayerTurn.PLAYER1) ? (int)Line.Owner.PLAYER_1 : (int)Line.Owner.PLAYER_2;

			if (box.winnerID == (int)Line.Owner.PLAYER_1)
			{
				player1Total++;
			}
			else
			{
				player2Total++;
			}

			Invalidate(GetRectFromBox(box));

			UpdatePlayerTotals();
		}

		private bool GetLineIsVisible(int index)
		{
			// An index of -1, meaning an edge not yet assigned, counts as not drawn.
			if (index < 0 || index >= lineList.Count)
			{
				return false;
			}

			Line line = (Line)lineList[index];
			return line.visible;
		}

		private Rectangle GetRectFromBox(Box box)
		{
			Point pt = ((Line)lineList[box.leftLine]).startPt;
			int x = pt.X;
			int y = pt.Y;
			return new Rectangle(x, y, boxPixelSize, boxPixelSize);
		}

		private void startItem_Click(object sender, System.EventArgs e)
		{
			// Confirmation is asked only while a game is in progress; after the game ends the
			// board restarts at once.
			if (!gameOver)
			{
				DialogResult result = MessageBox.Show("Are you sure you want to start a new game?", GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.No)		// check for no
				{
					return;
				}
			}
			BeginGame(false);
		}

		private void exitItem_Click(object sender, System.EventArgs e)
		{
			// Close raises Closing, so the confirmation in ExitGame still applies.
			Close();
		}

		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutDlg = new AboutForm();
			Dialogs.ShowDialog(aboutDlg, this);
		}

		private void UpdatePlayerTotals()
		{
			player1ScoreLabel.Text = player1Total.ToString();
			player2ScoreLabel.Text = player2Total.ToString();

			// With DIMENSIONS 5 the total is 25, an odd count, so the scores can't tie and the
			// larger one names the winner.
			gameOver = (player1Total + player2Total == DIMENSIONS * DIMENSIONS);
			if (gameOver)
			{
				turnLabel.Visible = false;
				winLabel.Visible = true;
				winLabel.Text = String.Format("Player {0} wins", (player1Total > player2Total) ? 1 : 2);
			}
		}

		private void UpdateTurnText()
		{
			if (playerTurn == PlayerTurn.PLAYER1)
			{
				turnLabel.Text = "Player 1";
				turnLabel.ForeColor = Color.Blue;
			}
			else
			{
				turnLabel.Text = "Player 2";
				turnLabel.ForeColor = Color.Red;
			}
		}

		private void helpItem_Click(object sender, System.EventArgs e)
		{
			Utility.ShowHelp(HELP_ANCHOR);
		}

		private void BoxesForm_Resize(object sender, System.EventArgs e)
		{
			SetupBoardForScreenLayout();
		}

		private void BoxesForm_Closing(object sender, CancelEventArgs e)
		{
			if (!ExitGame())
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Reached from Closing. When the answer is No, the caller cancels the close.
		/// </summary>
		private bool ExitGame()
		{
			DialogResult result = MessageBox.Show( "Are you sure you want to close this game?", GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );
			
			if ( result == DialogResult.No )		// check for no
			{
				return false;
			}
			
			return true;
		}
	}
}
