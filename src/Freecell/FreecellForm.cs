using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Resources;

namespace ZalraNix.Freecell
{
	/// <summary>
	/// Summary description for Freecell.
	/// </summary>
	public class FreecellForm : System.Windows.Forms.Form
	{
		private const String GAME_NAME = "Freecell";
		private const String HELP_ANCHOR = "freecell";

		private enum GameState
		{
			NOT_STARTED,
			STARTED,
			OVER
		}

		public enum CardLocation
		{
			NONE = -1,
			CARD_LIST,
			FREE_LIST,
			HOME_LIST
		}

		private const int NUM_FREECELLS = 4;
		private const int NUM_HOMECELLS = 4;
		private const int NUM_COLUMNS = 8;
		private const int NUM_CARDS = 52;
		private const int NUM_SUITS = 4;
		private const int NUM_CARDS_PER_SUIT = 13;
		private const int ANIMATION_DELAY = 300; // 1/3 sec delay
		private const int CARD_WIDTH = 26;
		private const int HORIZ_DIST_BETWEEN_CARDS = 3;
		private const int FREECELL_START_Y = 1;
		private const int NUMBER_TOPMARGIN = 0;
		private const int IMAGE_TOPMARGIN = 3;
		private const int CARD_SIDEMARGIN = 2;
		private const int CARD_BOTTOMMARGIN = 1;

		// High score stuff
		private const String KEYNAME = GAME_NAME;

		//
		// VARIABLES
		//
		private MainMenu mainMenu;
		private MenuItem menuItem1;
		private MenuItem aboutItem;
		private MenuItem startItem;
		private MenuItem separatorItem;
		private MenuItem exitItem;
		private MenuItem helpItem;
		private ImageList cardImageList;

		// debug labels
		private Label locationText;
		private Label indexText;
		private Label availText;
		private System.Windows.Forms.MenuItem highScoresItem;
		private System.Windows.Forms.Timer animationTimer;

		private System.Windows.Forms.Form parentForm;
		private Utility.ScreenMode screenMode;

		private ArrayList cardColumnList, freecellList, homecellList, animationList;
		private ArrayList reservedHomecellSuitList; // used to lock in a column for a given suit

		// store info about last successful source squared selected.
		// otherwise, if the mouse down is in any non-square area, it is ignored.
		private CardLocation sourceLocation;
		private int sourceIndex;
		private RandomValueGenerator randomObj;
		private int prevClickTime;
		private GameState gameState;
		private bool recheckAutoMove;
		private int autoMovePassCount;
		private int fullCardHeight;
		private int column_StartX;
		private int column_StartY;
		private int miniCardHeight;

		StreaksHighScoreMgr streaksHighScoreMgr;
		private Font textFont;
		private bool timerRunningWhenDeactivated;

		public FreecellForm(Form parent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.parentForm = parent;
			timerRunningWhenDeactivated = false;
			randomObj = new RandomValueGenerator();
			prevClickTime = SystemInformation.DoubleClickTime + 1;
			streaksHighScoreMgr = new StreaksHighScoreMgr(KEYNAME);

			InitGameComponents();
			SetupBoardForScreenLayout();
			BeginGame(true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FreecellForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.startItem = new System.Windows.Forms.MenuItem();
			this.highScoresItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.separatorItem = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.cardImageList = new System.Windows.Forms.ImageList();
			this.locationText = new System.Windows.Forms.Label();
			this.indexText = new System.Windows.Forms.Label();
			this.availText = new System.Windows.Forms.Label();
			this.animationTimer = new System.Windows.Forms.Timer();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.startItem);
			this.menuItem1.MenuItems.Add(this.highScoresItem);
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
			// highScoresItem
			// 
			this.highScoresItem.Text = "View High Scores...";
			this.highScoresItem.Click += new System.EventHandler(this.highScoresItem_Click);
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
			this.aboutItem.Text = "About";
			this.aboutItem.Click += new System.EventHandler(this.aboutItem_Click);
			// 
			// cardImageList
			// 
			this.cardImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.cardImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.cardImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.cardImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.cardImageList.ImageSize = new System.Drawing.Size(8, 8);
			// 
			// locationText
			// 
			this.locationText.Location = new System.Drawing.Point(0, 248);
			this.locationText.Size = new System.Drawing.Size(56, 20);
			this.locationText.Text = "Location";
			this.locationText.Visible = false;
			// 
			// indexText
			// 
			this.indexText.Location = new System.Drawing.Point(68, 248);
			this.indexText.Size = new System.Drawing.Size(56, 20);
			this.indexText.Text = "Index";
			this.indexText.Visible = false;
			// 
			// availText
			// 
			this.availText.Location = new System.Drawing.Point(152, 248);
			this.availText.Size = new System.Drawing.Size(56, 20);
			this.availText.Text = "Available";
			this.availText.Visible = false;
			// 
			// animationTimer
			// 
			this.animationTimer.Tick += new System.EventHandler(this.animationTimer_Tick);
			// 
			// FreecellForm
			// 
			this.Controls.Add(this.indexText);
			this.Controls.Add(this.locationText);
			this.Controls.Add(this.availText);
			this.Menu = this.mainMenu;
			this.Text = "Freecell";
			this.Resize += new System.EventHandler(this.FreecellForm_Resize);
			this.Closing += new CancelEventHandler(FreecellForm_Closing);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FreecellForm_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FreecellForm_Paint);
			this.Activated += new System.EventHandler(this.FreecellForm_Activated);	
			this.Deactivate += new System.EventHandler(this.FreecellForm_Deactivate);
		}	
		#endregion

		/// <summary>
		/// Builds the board containers once. miniCardHeight is still 0 here, so the column sizes
		/// given now are replaced when SetupBoardForScreenLayout calls PositionCards.
		/// </summary>
		private void InitGameComponents()
		{
			cardColumnList = new ArrayList(NUM_COLUMNS);
			for (int ndx = 0; ndx < NUM_COLUMNS; ndx++)
			{
				cardColumnList.Add(new CardColumn(this, new Size(27,miniCardHeight)));
			}

			freecellList = new ArrayList(NUM_FREECELLS);
			for (int ndx = 0; ndx < NUM_FREECELLS; ndx++)
			{
				freecellList.Add(new Card());
			}

			homecellList = new ArrayList(NUM_HOMECELLS);
			for (int ndx = 0; ndx < NUM_HOMECELLS; ndx++)
			{
				homecellList.Add(new Card());
			}

			animationList = new ArrayList();
			// One entry per home slot, NONE meaning free. A slot is claimed for a suit when its
			// ace is queued or moved, before the home card itself changes.
			reservedHomecellSuitList = new ArrayList(NUM_HOMECELLS);
			for (int ndx = 0; ndx < NUM_SUITS; ndx++)
			{
				reservedHomecellSuitList.Add(Card.CardSuit.NONE);
			}
		}

		/// <summary>
		/// Deals all 52 cards round robin, so card k goes to column k % 8. That gives columns 0-3
		/// seven cards each and columns 4-7 six cards each, since 52 = 6*8 + 4.
		/// </summary>
		private void DealCards()
		{
			gameState = GameState.STARTED;

			int ndx;
			for (ndx = 0; ndx < NUM_COLUMNS; ndx++)
			{
				CardColumn cardColumn = (CardColumn)cardColumnList[ndx];
				cardColumn.ClearCardList();
			}

			// keep track of which cards have been used
			ulong usedCardList = 0;

			int colIdx=0;
			for (int card=0;card < NUM_CARDS_PER_SUIT; card++)
			{
				for (int suit=0; suit < NUM_SUITS; suit++)
				{
					CardColumn cardColumn = (CardColumn)cardColumnList[colIdx];
					int cardIdx = GetRandomCard(randomObj, ref usedCardList);
					// Card indices 0..51 split into suit = idx / 13 and value = idx % 13. Value 0
					// is the ace, which the home rules rely on. For example, idx 27 is suit 2,
					// value 1.
					int whichSuit = cardIdx / NUM_CARDS_PER_SUIT;
					int whichCard = cardIdx % NUM_CARDS_PER_SUIT;
					cardColumn.AddCard((Card.CardSuit)whichSuit, whichCard);

					colIdx++;
					if (colIdx >= NUM_COLUMNS)
					{
						colIdx = 0;
					}
				}
			}

			UpdateDebugText();
			Invalidate();
		}

		/// <summary>
		/// Returns an unused card index in 0..51 and marks its bit in usedCardList, so 52 cards fit
		/// in the 64-bit mask. If the random pick is taken, it probes forward with wraparound to
		/// the next free bit. This only ends while a bit is still clear, so callers must draw at
		/// most 52 cards per cleared mask.
		/// </summary>
		private int GetRandomCard(RandomValueGenerator rand, ref ulong usedCardList)
		{
			ulong bitMask;

			// get the initial random value, and get the bitmask associated with it
			// we need to do it this way (as opposed to using the same random value
			// as a card idx) in case all of the cards in the list are used, and we
			// have to loop around the array to get unused cards.
			int startRand = rand.Next() % NUM_CARDS;
			while (true)
			{
				// The cast to ulong matters: shifting an int by 32..51 would wrap the shift count
				// and alias lower cards.
				bitMask = (ulong)1 << startRand;
				if ((usedCardList & bitMask) != bitMask)
					break;

				startRand++;

				if (startRand >= NUM_CARDS)
					startRand = 0;
			}

			usedCardList |= bitMask;
			return startRand;
		}

		/// <summary>
		/// Resets selection, animation and home state. With firstGame true nothing is dealt and
		/// gameState stays NOT_STARTED, so MouseUp ignores clicks until a game is started from the
		/// menu.
		/// </summary>
		private void BeginGame(bool firstGame)
		{
			gameState = GameState.NOT_STARTED;
			recheckAutoMove = false;
			autoMovePassCount = 0;
			// Stopping the timer and clearing the queue first keeps any queued auto-move from the
			// previous game from running against the new layout.
			animationTimer.Enabled = false;
			animationList.Clear();
			ClearSourceSelection();

			// set each freecell list entry to have no cards
			for (int ndx = 0; ndx < NUM_FREECELLS; ndx++)
			{
				Card card = (Card)freecellList[ndx];
				card.SetIsEmptyCard();
			}

			// set each homecell list entry to have no cards
			for (int ndx = 0; ndx < NUM_HOMECELLS; ndx++)
			{
				Card card = (Card)homecellList[ndx];
				card.SetIsEmptyCard();
			}
				
			// unlock all homecell columns
			for (int ndx = 0; ndx < reservedHomecellSuitList.Count; ndx++ )
			{
				reservedHomecellSuitList[ndx] = Card.CardSuit.NONE;
			}

			if (!firstGame)
			{
				DealCards();
				Invalidate();
				UpdateDebugText();
			}
		}

		// add the card animations in proper order
		private void AddCardAnimation(int src, CardLocation srcLoc, int dest, CardLocation destLoc)
		{
			animationList.Add(new AnimationData(src, srcLoc, dest, destLoc));
			if (!animationTimer.Enabled)
			{
				// set the timer interval to ANIMATION_DELAY if it is a single card.
				// if it is the first of a series of automatic moves, then
				// set it to a 50ms.
				animationTimer.Interval = (autoMovePassCount == 0) ? 50 : ANIMATION_DELAY;
				animationTimer.Enabled = true;
			}
		}

		private void ClearSourceSelection()
		{
			sourceIndex = -1;
			sourceLocation = CardLocation.NONE;
			UpdateDebugText();
		}

		/// <summary>
		/// Rebuilds metrics only when the orientation actually changes, so repeated Resize events
		/// with the same orientation do nothing.
		/// </summary>
		private void SetupBoardForScreenLayout()
		{
			if (Utility.GetIsPortraitMode() && screenMode != Utility.ScreenMode.PORTRAIT)
			{
				fullCardHeight = 34;
				miniCardHeight = 13;
				column_StartX = 3;
				column_StartY = FREECELL_START_Y + fullCardHeight + 2;
				if (textFont != null)
					textFont.Dispose();
                textFont = new Font("Comic Sans MS", 9, FontStyle.Regular);
				PositionCards();
				screenMode = Utility.ScreenMode.PORTRAIT;
			}
			else if (!(Utility.GetIsPortraitMode()) && screenMode != Utility.ScreenMode.LANDSCAPE)
			{
				// In landscape the full and mini heights are equal (10). DrawCard then skips the
				// second label at the bottom, because it tests fullCardHeight != miniCardHeight.
				miniCardHeight = 10;
				fullCardHeight = miniCardHeight;
				column_StartX = 20;
				column_StartY = FREECELL_START_Y + fullCardHeight + 2;
				if (textFont != null)
					textFont.Dispose();
                textFont = new Font("Comic Sans MS", 7, FontStyle.Regular);
				PositionCards();
				screenMode = Utility.ScreenMode.LANDSCAPE;
			}
		}

		private void PositionCards()
		{
			// update the list of cards within each card column
			for (int ndx = 0; ndx < NUM_COLUMNS; ndx++)
			{
				CardColumn cardColumn = (CardColumn)cardColumnList[ndx];
				// The column pitch is 29 px. In portrait, column 0 starts at x 3 and column 7 at 3
				// + 7*29 = 206.
				cardColumn.ColumnLocation = new Point(column_StartX + (ndx * (CARD_WIDTH + HORIZ_DIST_BETWEEN_CARDS)), column_StartY);
				cardColumn.ColumnSize = new Size(CARD_WIDTH + 1, miniCardHeight);
			}
		}

		private Rectangle GetCardRect(int index, CardLocation location)
		{
			// upper rectangle
			if (location == CardLocation.FREE_LIST)
			{
				return new Rectangle(column_StartX + (index * (CARD_WIDTH + 2)), FREECELL_START_Y, CARD_WIDTH + 1, fullCardHeight+1);
			}
				// right-side rectangle for home lists
			else if (location == CardLocation.HOME_LIST)
			{
				// Home slots are laid out from the right edge leftward, so index 0 is the
				// rightmost. In portrait rightSide = 3 + 208 + 21 = 232. Index 0 then sits at x
				// 206, over column 7, and index 1 at 232 - 54 = 178.
				int rightSide = column_StartX + (NUM_COLUMNS * CARD_WIDTH) + (HORIZ_DIST_BETWEEN_CARDS * 7);
				return new Rectangle(rightSide - ((index+1) * CARD_WIDTH + (index * 2)), FREECELL_START_Y, CARD_WIDTH + 1, fullCardHeight+1);
			}

			return Rectangle.Empty;
		}

		/// <summary>
		/// Every card but the last shows only a strip miniCardHeight tall. The last card gets the
		/// full height. An empty column reports a full-height slot so it can still be hit and
		/// drawn.
		/// </summary>
		private Rectangle GetCardRectFromColumn(CardColumn cardColumn, int index)
		{
			// The +1 covers the pixel DrawRectangle adds past width and height, so invalidations
			// include the outline.
			int cardWidth = CARD_WIDTH + 1;
			if (!cardColumn.IsEmpty)
			{
				return new Rectangle(cardColumn.ColumnLocation.X, cardColumn.ColumnLocation.Y + (index * miniCardHeight), cardWidth,
					(index == cardColumn.NumCards-1) ? (fullCardHeight+1) : (miniCardHeight+1));
			}
			else
			{
				return new Rectangle(cardColumn.ColumnLocation.X, cardColumn.ColumnLocation.Y, cardWidth, fullCardHeight+1);
			}
		}
		
		private void FreecellForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

			Pen blackPen = new Pen(Color.Black);
			Pen redPen = new Pen(Color.Red);
			SolidBrush redBrush = new SolidBrush(Color.Red);
			SolidBrush blackBrush = new SolidBrush(Color.Black);

			// draw the card columns
			for (int ndx = 0; ndx < NUM_COLUMNS; ndx++)
			{
				CardColumn cardColumn = (CardColumn)cardColumnList[ndx];
				Point colLocation = cardColumn.ColumnLocation;

				// check for redraw
				if (cardColumn.Rect.IntersectsWith(e.ClipRectangle))
				{

					// draw each card
					for (int cardNdx = 0; cardNdx < cardColumn.NumCards; cardNdx++)
					{
						Card card = cardColumn.GetCard(cardNdx);
						bool isMiniCard = (cardNdx < cardColumn.NumCards-1);
						// Selection is per column, and only the bottom card is drawn selected in
						// practice because mini cards skip the inner outline.
						bool isSelected = sourceLocation == CardLocation.CARD_LIST && sourceIndex == ndx;

						Rectangle cardRect = GetCardRectFromColumn(cardColumn, cardNdx);
						if (cardRect.IntersectsWith(e.ClipRectangle))
						{
							DrawCard(card, isMiniCard, colLocation, blackPen, redPen, (card.IsBlackCard) ? blackBrush : redBrush, e.Graphics, isSelected);
						}

						if (isMiniCard)
							colLocation.Y += miniCardHeight;
						else
							colLocation.Y += fullCardHeight;

					}

					// if there are no cards in the column, draw a blank outline
					if (cardColumn.NumCards == 0)
					{
						Card card = new Card();
						DrawCard(card, false, cardColumn.ColumnLocation, blackPen, redPen, blackBrush, e.Graphics, false);
					}
				}
			}

			// draw the free list
			for (int ndx = 0; ndx < NUM_FREECELLS; ndx++)
			{
				Card card = (Card)freecellList[ndx];
				bool isSelected = sourceLocation == CardLocation.FREE_LIST && sourceIndex == ndx;

				Rectangle cardRect = GetCardRect(ndx, CardLocation.FREE_LIST);
				if (cardRect.IntersectsWith(e.ClipRectangle))
				{
					DrawCard(card, false, new Point(cardRect.X, cardRect.Y), blackPen, redPen, (card.IsBlackCard) ? blackBrush : redBrush, e.Graphics,isSelected);
				}
			}

			// draw the home list
			for (int ndx = 0; ndx < NUM_HOMECELLS; ndx++)
			{
				Card card = (Card)homecellList[ndx];

				Rectangle cardRect = GetCardRect(ndx, CardLocation.HOME_LIST);
				if (cardRect.IntersectsWith(e.ClipRectangle))
				{
					DrawCard(card, false, new Point(cardRect.X, cardRect.Y), blackPen, redPen, (card.IsBlackCard) ? blackBrush : redBrush, e.Graphics, false);
				}
			}

			blackPen.Dispose();
			redPen.Dispose();
			redBrush.Dispose();
			blackBrush.Dispose();

		}

		/// <summary>
		/// Empty cards are drawn as a grey placeholder. Otherwise it draws the label and suit image
		/// at the top, and for full-height cards in portrait a mirrored label at the bottom.
		/// </summary>
		public void DrawCard(Card card, bool miniCard, Point pos, Pen normalPen, Pen selectedPen, Brush brush, Graphics graphics, bool isSelected)
		{
			if (card.IsEmpty)
			{
				SolidBrush cardBrush = new SolidBrush(Color.LightGray);
				Rectangle cardRect = new Rectangle(pos.X + 1, pos.Y + 1, CARD_WIDTH - CARD_SIDEMARGIN, fullCardHeight - (CARD_BOTTOMMARGIN*2));
				graphics.FillRectangle(cardBrush, cardRect);
				graphics.DrawRectangle(normalPen, new Rectangle(pos.X, pos.Y, CARD_WIDTH, fullCardHeight));
				cardBrush.Dispose();
			}
			else
			{
				string text = card.CardText;
				SizeF stringSize = graphics.MeasureString(text, textFont);
				int height = (miniCard) ? miniCardHeight : fullCardHeight;
				Rectangle cardRect = new Rectangle(pos.X, pos.Y, CARD_WIDTH, height);
				Pen pen = (isSelected) ? selectedPen : normalPen; // selected
				graphics.DrawString(text, textFont, brush, new RectangleF(pos.X+CARD_SIDEMARGIN, pos.Y, stringSize.Width, stringSize.Height));
				graphics.DrawImage(cardImageList.Images[card.ImageListIndex], pos.X + CARD_SIDEMARGIN + (int)stringSize.Width +1, pos.Y + IMAGE_TOPMARGIN);
				graphics.DrawRectangle(pen, cardRect);

				// if not a mini card, draw the stuff at the bottom too
				if (!miniCard)
				{
					if (isSelected)
					{
						cardRect.Inflate(-1,-1);
						graphics.DrawRectangle(pen, cardRect);
					}

					if (fullCardHeight != miniCardHeight)
					{
						graphics.DrawString(text, textFont, brush, new RectangleF(pos.X + CARD_WIDTH - (int)stringSize.Width - CARD_SIDEMARGIN, pos.Y + height - CARD_BOTTOMMARGIN - stringSize.Height, stringSize.Width, stringSize.Height));
						graphics.DrawImage(cardImageList.Images[card.ImageListIndex], pos.X + CARD_WIDTH - (int)stringSize.Width - CARD_SIDEMARGIN - cardImageList.Images[card.ImageListIndex].Width - 1, pos.Y + height - CARD_BOTTOMMARGIN - cardImageList.Images[card.ImageListIndex].Height);
					}
				}
			}
		}

		/// <summary>
		/// Clicks are ignored until a game is dealt and while any animation is queued. Moves then
		/// always start from a settled board, and queued source/dest indices stay valid.
		/// </summary>
		private void FreecellForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (gameState != GameState.STARTED || animationList.Count > 0)
				return;

			// check all card list rectangles
			for (int ndx = 0; ndx < NUM_COLUMNS; ndx++)
			{
		    CardColumn cardColumn = (CardColumn)cardColumnList[ndx];
				if (cardColumn.Rect.Contains(e.X, e.Y))
				{
					// if haven't selected yet, do it now
					if (sourceIndex == -1)
					{
						// ignore any clicks without a valid selection
						if (!cardColumn.IsEmpty)
						{
							// Recording the time of the first click lets a second click on the
							// same column within DoubleClickTime send the card to the first empty
							// freecell.
							prevClickTime = Environment.TickCount;
							sourceIndex = ndx;
							sourceLocation = CardLocation.CARD_LIST;
							Invalidate(cardColumn.LastCardRect);
							UpdateDebugText();
						}
						return;
					}

					// if this is the same square, check for double-click
					// also, don't allow the move if there is no freecell space available
					if ((sourceIndex == ndx) && (sourceLocation == CardLocation.CARD_LIST))
					{
						int currClickTime = Environment.TickCount;
						int availFreeCell = GetFirstAvailableFreeListIndex();
						if (((currClickTime - prevClickTime) <= SystemInformation.DoubleClickTime) && (availFreeCell != -1))
						{
							// move the card
							MoveCards(sourceIndex, sourceLocation, availFreeCell, CardLocation.FREE_LIST, 1, false);
							return;
						}
						else
						{
							ClearSourceSelection();
							Invalidate(cardColumn.LastCardRect);
							return;
						}
					}

					else
					{
						int numCardsToMove = 0;
						if (GetMoveAllowed(sourceIndex, sourceLocation, ndx, CardLocation.CARD_LIST, out numCardsToMove))
						{
							MoveCards(sourceIndex, sourceLocation, ndx, CardLocation.CARD_LIST, numCardsToMove, false);
							return;
						}
					}
				}
			}

			// check for free list click
			for (int ndx = 0; ndx < NUM_FREECELLS; ndx++)
			{
				Card card = (Card)freecellList[ndx];
				Rectangle cardRect = GetCardRect(ndx, CardLocation.FREE_LIST);
				if (cardRect.Contains(e.X, e.Y))
				{
					// if haven't selected yet, do it now
					if ((sourceIndex == -1) && (!card.IsEmpty))
					{
						sourceIndex = ndx;
						sourceLocation = CardLocation.FREE_LIST;
						Invalidate(cardRect);
						UpdateDebugText();
						return;
					}
						// if the source has been selected, move if we're currently pointing at an empty square
					else if ((sourceIndex != -1) && (card.IsEmpty))
					{
						MoveCards(sourceIndex, sourceLocation, ndx, CardLocation.FREE_LIST, 1, false);
						return;
					}
					else if ((sourceIndex == ndx) && (sourceLocation == CardLocation.FREE_LIST))
					{
						Invalidate(cardRect);
						ClearSourceSelection();
					}
					return;
				}
			}

			// check for home list move
			if (sourceIndex != -1)
			{
				// check for home list click
				for (int ndx = 0; ndx < NUM_HOMECELLS; ndx++)
				{
					Card card = (Card)homecellList[ndx];
					Rectangle cardRect = GetCardRect(ndx, CardLocation.HOME_LIST);
					if (cardRect.Contains(e.X, e.Y))
					{
						int dummy = 0;
						if (GetMoveAllowed(sourceIndex, sourceLocation, ndx, CardLocation.HOME_LIST, out dummy))
						{
							MoveCards(sourceIndex, sourceLocation, ndx, CardLocation.HOME_LIST, 1, false);
							return;
						}
					}
				}
			}
		}

		private int GetFirstAvailableFreeListIndex()
		{
			int foundIndex = -1;
			for (int ndx = 0; ndx < NUM_FREECELLS; ndx++)
			{
				Card card = (Card)freecellList[ndx];
				if (card.IsEmpty)
				{
					foundIndex = ndx;
					break;
				}
			}
			return foundIndex;
		}

		/// <summary>
		/// Scans from index 3 down, so the first suit to claim a slot takes the leftmost home pile
		/// on screen. It returns -1 when all four are reserved.
		/// </summary>
		private int GetFirstAvailableHomeListIndex()
		{
			int foundIndex = -1;
			for (int ndx = NUM_SUITS-1; ndx >= 0; ndx--)
			{
				Card.CardSuit reservedSuit = (Card.CardSuit)reservedHomecellSuitList[ndx];
				if (reservedSuit == Card.CardSuit.NONE)
				{
					foundIndex = ndx;
					break;
				}
			}
			return foundIndex;
		}

		/// <summary>
		/// Out-of-range slots, including the -1 from a full reservation list, are ignored.
		/// Otherwise the slot is overwritten unconditionally.
		/// </summary>
		private void ReserveHomecellSuitSlot(Card.CardSuit desiredSuit, int slot)
		{
			if (slot < 0 || slot > 3)
				return;

			reservedHomecellSuitList[slot] = desiredSuit;
		}

		// uses the source and destination card location to determine if it is
		// a valid move
		private bool GetMoveAllowed(int srcIndex, CardLocation srcLocation, int destIndex, CardLocation destLocation, out int numCards)
		{
			numCards = 1;
			if (destLocation == CardLocation.HOME_LIST)
			{
				// only allow moves to the right card list
				if (srcLocation == CardLocation.CARD_LIST || srcLocation == CardLocation.FREE_LIST)
				{
					Card srcCard = GetCard(srcIndex, srcLocation);
					Card destCard = GetCard(destIndex, destLocation);

					// check for empty home card
					if (!destCard.IsEmpty)
					{
						// check for same suit and consecutive cards
						if ((srcCard.Suit == destCard.Suit) && (srcCard.CardValue == (destCard.CardValue+1)))
						{
							return true;
						}
					}
					// if not, can only place on it if src is an ace
					else if (srcCard.CardValue == 0)
					{
						return true;
					}
				}
			}
			else if (destLocation == CardLocation.CARD_LIST)
			{
				CardColumn destColumn = (CardColumn)cardColumnList[destIndex];
				CardColumn srcColumn = (CardColumn)cardColumnList[srcIndex];
				Card srcCard;

				// rules for moving to an existing card list...
				if (!destColumn.IsEmpty)
				{
					Card destColumnCard = destColumn.GetCard(destColumn.LastCard);

					// if moving one card from card list:
					if (srcLocation == CardLocation.CARD_LIST)
					{
						// check for consecutive cards across piles, and enough space on
						// freelist to move and replace cards
						if (CheckMoveColumnToColumn(srcColumn, destColumn, out numCards))
						{
							return true;
						}
					}

					// if moving one card from free list, check the free list card
					else if (srcLocation == CardLocation.FREE_LIST)
					{
						srcCard = GetCard(srcIndex, srcLocation);
						if (GetCardsAreConsecutive(destColumnCard, srcCard))
						{
							return true;
						}
					}
				}
				// rules for moving to empty cardlist...
				else
				{
					// if moving a card from a card column...
					if (srcLocation == CardLocation.CARD_LIST)
					{
						// if the card column has more than one card, and there are enough
						// open spaces to move the cards off (including moving to the new 
						// card column in the destination, then allow for it
						if ((srcColumn.NumCards > 1) && ((GetNumAvailableSpaces()) >= 1))
						{
							Card topCard = srcColumn.GetCard(srcColumn.NumCards-1);
							Card nextCard = srcColumn.GetCard(srcColumn.NumCards-2);
							if (GetCardsAreConsecutive(nextCard, topCard))
							{
								//  show popup to move card or column
								MoveColumnForm moveForm = new MoveColumnForm();
								// This dialog can open from inside a rule check.
								// DetectIfPlayerLostGame reaches this branch only when there are
								// no empty columns, so it never prompts there.
								Dialogs.ShowDialog(moveForm, this);
								if (moveForm.GetMoveCard())
									numCards = 1;
								else if (moveForm.GetMoveColumn())
									numCards = GetLargestMovableColumn(srcColumn);
								else
									return false;
							}
						}
						// A single card, or a bottom pair that is not a run, always moves alone to
						// an empty column.
						return true;
					}
					// if moving a card from a free list, then don't compare
					// the cards (if both card list and free list cards are empty
					// this would break it). just allow for it.
					else
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Counts the alternating descending run at the bottom of the column, then caps it at the
		/// free space count. For example, a 5-card run with 3 spaces moves 3 cards.
		/// </summary>
		private int GetLargestMovableColumn(CardColumn srcColumn)
		{
			int numConsecutiveCardsToMove = 1;
			Card prevCard = srcColumn.GetCard(srcColumn.LastCard);
			for (int ndx = (srcColumn.LastCard-1); ndx >= 0; ndx--)
			{
				Card currCard = srcColumn.GetCard(ndx);
				if (!GetCardsAreConsecutive(currCard, prevCard))
					break;

				numConsecutiveCardsToMove++;
				prevCard = currCard;
			}

			// if it exceeds number of freespaces, then set it to that
			if (numConsecutiveCardsToMove > GetNumAvailableSpaces())
				numConsecutiveCardsToMove = GetNumAvailableSpaces();

			return numConsecutiveCardsToMove;
		}
		
		// start at bottom of source column and go up.
		// check for equal consecutive cards
		private bool CheckMoveColumnToColumn(CardColumn source, CardColumn dest, out int numCards)
		{
			int numCardsToNextConsecutive = 0;
			numCards = 1;
			Card currDestCard = dest.GetCard(dest.LastCard);
			Card prevCard = null;
			int numExtraFreecards = 0;
			int numFreecells = GetNumAvailableSpaces();

			// iterate through source card list, starting at bottom (last card)
			for (int ndx = source.LastCard; ndx >= 0; ndx--)
			{
				// fetch source card
				Card cardSource = source.GetCard(ndx);

				// when processing after first card, the comparison is
				// between the currSourceCard and the one below it (prev card).
				// so if the currDestCard is equal to currSourceCard, we are
				// done
				if (prevCard != null)
				{
					// if the card is of the same type and increasing below the last card,
					// then allow the move and return true
					if (!GetCardsAreConsecutive(cardSource, prevCard))
					{
						return false;
					}
				}

				// if they are consecutive, return true (allow this move)
				if (GetCardsAreConsecutive(currDestCard, cardSource))
				{
					numCards += numCardsToNextConsecutive;
					return true;
				}
				
				// if we made it through the above if statements, set the prev
				// card to the current card for the next iteration and then
				// compare it against the new current card when it comes around
				prevCard = cardSource;

				// increment counters.
				numExtraFreecards+=1;
				if (numExtraFreecards > (numFreecells))
				{
					return false; // not enough free cells and column space
				}

				numCardsToNextConsecutive+=1; // used to get the number of cards to move
			}
			return false; // if reach end, and didn't find consecutive, return false (columns)
		}

		// returns true if the top card is one less than the bottom card and
		// suits are alternating color
		private bool GetCardsAreConsecutive(Card topCard, Card bottomCard)
		{
			if (GetCardSuitsAreOpposites(topCard, bottomCard) &&
				(topCard.CardValue == (bottomCard.CardValue + 1)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Counts empty freecells plus empty columns, which is the number of cards that can be
		/// parked during a move.
		/// </summary>
		private int GetNumAvailableSpaces()
		{
			int numFreeSpaces = 0;

			// get free space from free list..
			for (int ndx = 0; ndx < NUM_FREECELLS; ndx++)
			{
				Card card = (Card)freecellList[ndx];
				if (card.IsEmpty)
					numFreeSpaces++;
			}

			// get free space from card list..
			for (int ndx = 0; ndx < NUM_COLUMNS; ndx++)
			{
				CardColumn cardColumn = (CardColumn)cardColumnList[ndx];
				if (cardColumn.IsEmpty)
					numFreeSpaces++;
			}

			return numFreeSpaces;
		}

		private bool GetCardSuitsAreOpposites(Card card1, Card card2)
		{
			if ((card1.IsRedCard && card2.IsBlackCard) ||
				(card1.IsBlackCard && card2.IsRedCard))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// For a column this returns its bottom (last) card, the only one that can move singly. An
		/// index of -1 means no selection and yields null.
		/// </summary>
		private Card GetCard(int index, CardLocation location)
		{
			if (index == -1)
				return null;

			Card card = null;
			CardColumn cardColumn;
			switch(location)
			{
				case CardLocation.CARD_LIST:
					cardColumn = (CardColumn)cardColumnList[index];
					card = cardColumn.GetCard(cardColumn.NumCards-1);
					break;

				case CardLocation.FREE_LIST:
					card = (Card)freecellList[index];
					break;

				case CardLocation.HOME_LIST:
					card = (Card)homecellList[index];
					break;

				case CardLocation.NONE: // no card
					break;
						
			}
			return card;
		}

		/// <summary>
		/// Returns the lowest value across the four home piles, or 0 as soon as one is empty. The
		/// 100 start only survives if no pile is examined.
		/// </summary>
		private int GetHighestSharedHomeListValue()
		{
			int highestSharedValue = 100;
			for (int ndx = 0; ndx < NUM_HOMECELLS; ndx++)
			{
				Card card = (Card)homecellList[ndx];

				// if not empty, compare for the shared highest to see 
				// if we can auto-insert this card.
				if (!card.IsEmpty)
				{
					// see if this is the lowest card... if so, move on 
					// down the list
					if (card.CardValue < highestSharedValue)
					{
						highestSharedValue = card.CardValue;
					}
				}
					// the value of an empty home list is 0, so no card will
					// ever be automatically moved if there is an empty home list spot
				else
				{
					// short circuit
					highestSharedValue = 0;
					break;
				}
			}
			return highestSharedValue;
		}

		private int GetNextValueForSuitInHomeList(Card.CardSuit suit)
		{
			int nextValue = 0;
			// Passing false here only looks up the slot and never reserves, so a probe cannot
			// claim a home pile.
			int index = GetHomeListIndexFromSuit(suit, false);
			if (index != -1)
			{
				Card card = (Card)homecellList[index];
				if (!card.IsEmpty)
				{
					nextValue = card.CardValue + 1;
				}
			}
			return nextValue;
		}

		/// <summary>
		/// Finds the pile already holding this suit. Otherwise it takes the leftmost unreserved
		/// slot, claiming it only when reserveIfEmpty is true. Reserving is what stops two aces
		/// queued in the same pass from being sent to the same empty pile, since the home card
		/// changes only when the animation plays.
		/// </summary>
		private int GetHomeListIndexFromSuit(Card.CardSuit suit, bool reserveIfEmpty)
		{
			int index = -1;
			for (int ndx = 0; ndx < NUM_HOMECELLS; ndx++)
			{
				Card card = (Card)homecellList[ndx];
				if (card.Suit == suit)
				{
					index = ndx;
					break;
				}
			}

			// if not found, get the first available index and
			// reserve it for this suit.
			if (index == -1)
			{
				index = GetFirstAvailableHomeListIndex();
				if (reserveIfEmpty)
				{
					ReserveHomecellSuitSlot(suit, index);
				}
			}
			return index;
		}

		/// <summary>
		/// Queues every freecell card and column bottom card that is next for its suit, but only up
		/// to one above the lowest home pile. Example: homes at 3,5,4,6 give a limit of 4, so a
		/// value-4 card goes home and a value-5 card stays. With any empty home the limit is 1, so
		/// only aces and twos move. A queued move sets recheckAutoMove so another pass runs after
		/// the queue drains.
		/// </summary>
		private void AutoMoveCardsToHome()
		{

			// check free list..
			// see if the value is one higher than cur max of 4 home lists/
			// if so, move it instantly
			int highestSharedValue = GetHighestSharedHomeListValue()+1;
			// The helper can return 0, which makes this at least 1.
			if (highestSharedValue < 1)
				highestSharedValue = 1;
			for (int ndx = 0; ndx < NUM_FREECELLS; ndx++)
			{
				Card freeCard = (Card)freecellList[ndx];
				if (!freeCard.IsEmpty)
				{
					int nextValue = GetNextValueForSuitInHomeList(freeCard.Suit);

					// see if the card value is the next one in the series
					if ((freeCard.CardValue == nextValue) &&
						(nextValue <= highestSharedValue))
					{
						int destIndex = GetHomeListIndexFromSuit(freeCard.Suit, true);
						AddCardAnimation(ndx, CardLocation.FREE_LIST, destIndex, CardLocation.HOME_LIST);
						recheckAutoMove = true;
					}
				}
			}

			// check card list any card with a lower value than the current
			// home array list value can directly be moved.
			for (int ndx = 0; ndx < NUM_COLUMNS; ndx++)
			{
				CardColumn cardColumn = (CardColumn)cardColumnList[ndx];
				if (!cardColumn.IsEmpty)
				{
					Card card = cardColumn.GetCard(cardColumn.LastCard);
					int nextValue = GetNextValueForSuitInHomeList(card.Suit);

					// see if the card value is the next one in the series (and only
					// autmatically move the card if it is not much
					// higher than the lowest value in the home list
					if ((card.CardValue == nextValue) &&
						(nextValue <= highestSharedValue))
					{
						int destIndex = GetHomeListIndexFromSuit(card.Suit, true);
						AddCardAnimation(ndx, CardLocation.CARD_LIST, destIndex, CardLocation.HOME_LIST);
						recheckAutoMove = true;
					}
				}
			}
		}

		/// <summary>
		/// Applies one move immediately. Player moves (isAutoMove false) also start a fresh
		/// auto-move pass and check for a win or loss. Timer-driven moves skip both, and the tick
		/// handler does them once the queue is empty.
		/// </summary>
		private void MoveCards(int srcIndex, CardLocation srcLocation, int destIndex, CardLocation destLocation, int numCardsToMove, bool isAutoMove)
		{
			CardColumn srcColumn, destColumn;
			Card srcCard, destCard;
			bool selectionCleared = false;

			// to free list...
			if (destLocation == CardLocation.FREE_LIST)
			{
				// from card list...
				if (srcLocation == CardLocation.CARD_LIST)
				{
					srcColumn = (CardColumn)cardColumnList[srcIndex];
					destCard = GetCard(destIndex, destLocation);

					destCard.Suit = srcColumn.GetCard(srcColumn.LastCard).Suit;
					destCard.CardValue = srcColumn.GetCard(srcColumn.LastCard).CardValue;
					Invalidate(GetCardRect(destIndex, destLocation));
					// The card is copied into the freecell before PopCard, because the source card
					// is read from the column.
					srcColumn.PopCard(this);
					selectionCleared = true;
				}
					// from free list...
				else if (srcLocation == CardLocation.FREE_LIST)
				{
					srcCard = GetCard(srcIndex, srcLocation);
					destCard = GetCard(destIndex, destLocation);
					destCard.Suit = srcCard.Suit;
					destCard.CardValue = srcCard.CardValue;
					Invalidate(GetCardRect(destIndex, destLocation));
					Invalidate(GetCardRect(srcIndex, srcLocation)); // from free list...
					srcCard.SetIsEmptyCard();
					selectionCleared = true;
				}
			}
				// to home list..
			else if (destLocation == CardLocation.HOME_LIST)
			{
				// from card list...
				if (srcLocation == CardLocation.CARD_LIST)
				{
					srcColumn = (CardColumn)cardColumnList[srcIndex];
					destCard = GetCard(destIndex, destLocation);

					// reserve the homecell slot if the string is empty
					if (srcColumn.GetCard(srcColumn.LastCard).CardValue == 0)
					{
						ReserveHomecellSuitSlot(
							srcColumn.GetCard(srcColumn.LastCard).Suit, destIndex);
					}
					destCard.Suit = srcColumn.GetCard(srcColumn.LastCard).Suit;
					destCard.CardValue = srcColumn.GetCard(srcColumn.LastCard).CardValue;
					Invalidate(GetCardRect(destIndex, destLocation));
					srcColumn.PopCard(this);
					selectionCleared = true;
				}
					// from free list...
				else if (srcLocation == CardLocation.FREE_LIST)
				{
					srcCard = GetCard(srcIndex, srcLocation);
					destCard = GetCard(destIndex, destLocation);

					// reserve the homecell slot if the string is empty
					if (srcCard.CardValue == 0)
					{
						ReserveHomecellSuitSlot(
							srcCard.Suit, destIndex);
					}
					destCard.Suit = srcCard.Suit;
					destCard.CardValue = srcCard.CardValue;
					srcCard.SetIsEmptyCard();
					Invalidate(GetCardRect(destIndex, destLocation));
					Invalidate(GetCardRect(srcIndex, srcLocation));
					selectionCleared = true;
				}
			}

				// to card list...
			else if (destLocation == CardLocation.CARD_LIST)
			{
				// from free list...
				if (srcLocation == CardLocation.FREE_LIST)
				{
					srcCard = GetCard(srcIndex, srcLocation);
					destColumn = (CardColumn)cardColumnList[destIndex];
					// The old bottom card shrinks to a mini strip, so its full-height area is
					// repainted before the new card is added.
					if (destColumn.NumCards > 0)
						Invalidate(destColumn.LastCardRect);

					destColumn.AddCard(srcCard.Suit, srcCard.CardValue);
					Invalidate(destColumn.LastCardRect);
					Invalidate(GetCardRect(srcIndex, srcLocation));
					srcCard.SetIsEmptyCard();
					selectionCleared = true;
				}
					// from card list...
				else
				{
					srcColumn = (CardColumn)cardColumnList[srcIndex];
					destColumn = (CardColumn)cardColumnList[destIndex];
					// Dirty rectangles are computed from the counts before the move. Doing it
					// after would cover the wrong area.
					GenerateDirtyRectsForColumnMove(srcColumn, destColumn, numCardsToMove);
					int startCardIdx = srcColumn.LastCard - numCardsToMove + 1;
					for(int ndx = 0; ndx < numCardsToMove; ndx++)
					{
						// RemoveCard shifts the rest up, so reading the same index each time moves
						// the run top to bottom and keeps its order.
						Card card = srcColumn.GetCard(startCardIdx);
						destColumn.AddCard(card.Suit, card.CardValue);
						srcColumn.RemoveCard(startCardIdx);
					}
					selectionCleared = true;
				}
			}

			// clear the selection of the source card if applicable
			if (selectionCleared)
			{
				ClearSourceSelection();
				if (!isAutoMove)
				{
					// Resetting the pass count gives the first auto-move after a player action the
					// short 50 ms delay.
					autoMovePassCount = 0;
					AutoMoveCardsToHome();
				}
			}

			// see if the game is over after each move
			if (!isAutoMove)
			{
				if (DetectIfPlayerWonGame())
				{
					SetPlayerWonGame();
				}
				else if (DetectIfPlayerLostGame())
				{
					SetPlayerLostGame();
				}
			}
		}

		private void SetPlayerWonGame()
		{
			gameState = GameState.OVER;
			streaksHighScoreMgr.ReportGameResult(true);

			DialogResult result = MessageBox.Show("You Won!!!\n\nWould you like to play again?", GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (result == DialogResult.Yes)
			{
				BeginGame(false);
			}
		}

		private void SetPlayerLostGame()
		{
			gameState = GameState.OVER;
			streaksHighScoreMgr.ReportGameResult(false);
			DialogResult result = MessageBox.Show("You Lost!!!\n\nWould you like to play again?", GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (result == DialogResult.Yes)
			{
				BeginGame(false);
			}
		}

		/// <summary>
		/// The game is lost only when there are no free spaces and no freecell or column bottom
		/// card can move anywhere. The early return keeps GetMoveAllowed's empty-column prompt from
		/// ever running here.
		/// </summary>
		private bool DetectIfPlayerLostGame()
		{
			// return false if there is at least one open freespace
			if (GetNumAvailableSpaces() > 0)
				return false;

			// check each free list card for possible move
			for (int ndx = 0; ndx < NUM_FREECELLS; ndx++)
			{
				Card freeCard = (Card)freecellList[ndx];
				if (!freeCard.IsEmpty)
				{
					int dummy;

					// check the free list card for possible move to home
					// return false if any move is possible
					for (int toHomeList = 0; toHomeList < NUM_HOMECELLS; toHomeList++)
					{
						if (GetMoveAllowed(ndx, CardLocation.FREE_LIST, toHomeList, CardLocation.HOME_LIST, out dummy))
						{
							return false;
						}
					}

					// check the free list cards for possible move to card list
					// return false if any move in possible
					for (int toColList = 0; toColList < NUM_COLUMNS; toColList++)
					{
						if (GetMoveAllowed(ndx, CardLocation.FREE_LIST, toColList, CardLocation.CARD_LIST, out dummy))
						{
							return false;
						}
					}
				}
			}

			// check each card column last card for move allowed to home list
			for (int fromCol = 0; fromCol < NUM_COLUMNS; fromCol++)
			{
				int dummy;

				for (int toHomeList = 0; toHomeList < NUM_HOMECELLS; toHomeList++)
				{
					if (GetMoveAllowed(fromCol, CardLocation.CARD_LIST, toHomeList, CardLocation.HOME_LIST, out dummy))
					{
						return false;
					}
				}
			}

			// check each card column last card for move allowed to card column
			for (int fromCol = 0; fromCol < NUM_COLUMNS; fromCol++)
			{
				int dummy;

				for (int toCol = 0; toCol < NUM_COLUMNS; toCol++)
				{
					if (fromCol != toCol)
					{
						// return false if any of the moves are allowable from the other cols
						if (GetMoveAllowed(fromCol, CardLocation.CARD_LIST, toCol, CardLocation.CARD_LIST, out dummy))
						{
							return false;
						}
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Won once every column and freecell is empty. Home piles are not inspected, since every
		/// card must then be there.
		/// </summary>
		private bool DetectIfPlayerWonGame()
		{
			// if there are only cards in home lists, then the game is over...
			// check each card list
			for (int ndx = 0; ndx < NUM_COLUMNS; ndx++)
			{
				CardColumn cardColumn = (CardColumn)cardColumnList[ndx];
				if (!cardColumn.IsEmpty)
				{
					return false;
				}
			}
			// check each free list
			for (int ndx = 0; ndx < NUM_FREECELLS; ndx++)
			{
				Card card = (Card)freecellList[ndx];
				if (!card.IsEmpty)
				{
					return false;
				}
			}

			return true;
		}

		private void GenerateDirtyRectsForColumnMove(CardColumn srcColumn, CardColumn destColumn, int numCardsToMove)
		{
			// rect 1 is the source column moving the cards
			Rectangle srcRect = Rectangle.Empty;
			srcRect.X = srcColumn.ColumnLocation.X;
			// The source area runs from the first moved card's strip to the bottom of the old full
			// card. Example: portrait, 7 cards, moving 3 gives Y + 4*13 and height 34 + 2*13 + 1 =
			// 61.
			srcRect.Y = srcColumn.ColumnLocation.Y + ((srcColumn.NumCards - numCardsToMove) * miniCardHeight);
			srcRect.Width = CARD_WIDTH + 1;
			srcRect.Height = fullCardHeight + (((numCardsToMove-1) * miniCardHeight) + 1);
			Invalidate(srcRect);

			// rect 2 is the destination column gaining the cards...
			Rectangle destRect = Rectangle.Empty;
			destRect.X = destColumn.ColumnLocation.X;
			if (destColumn.NumCards > 0)
			{
				// The destination area starts at the current bottom card, which becomes a mini
				// strip, and extends over the cards added.
				destRect.Y = destColumn.ColumnLocation.Y + ((destColumn.NumCards - 1) * miniCardHeight);
			}
			else
			{
				destRect.Y = destColumn.ColumnLocation.Y;
			}
			destRect.Width = CARD_WIDTH + 1;
			destRect.Height = fullCardHeight + ((numCardsToMove * miniCardHeight) + 1);
			Invalidate(destRect);
		}

		private void UpdateDebugText()
		{
			String locationString;
			switch(sourceLocation)
			{
				case CardLocation.CARD_LIST:
					locationString = "Card List";
					break;

				case CardLocation.FREE_LIST:
					locationString = "Free List";
					break;

				case CardLocation.HOME_LIST:
					locationString = "Home List";
					break;

				case CardLocation.NONE:
				default: // no card
					locationString = "None";
					break;
			}
			locationText.Text = locationString;
			indexText.Text = sourceIndex.ToString();
			availText.Text = GetNumAvailableSpaces().ToString();
		}

		private void FreecellForm_Resize(object sender, System.EventArgs e)
		{
			SetupBoardForScreenLayout();
		}

		/// <summary>
		/// Resigning a started game counts as a loss for the streak list before the new deal.
		/// </summary>
		private void startItem_Click(object sender, System.EventArgs e)
		{
			if (gameState == GameState.STARTED)
			{
				String questionString = "Are you sure you want to resign this game?";
				DialogResult result = MessageBox.Show(questionString, GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.No)
				{
					return;
				}
				streaksHighScoreMgr.ReportGameResult(false);
			}

			BeginGame(false);
			DealCards();
		}

		// return true if the game has to be closed...
		private bool ExitGame()
		{
			String questionString;
			if (gameState == GameState.STARTED)
			{
				questionString = "Are you sure you want to resign this game?";
			}
			else
			{
				questionString = "Are you sure you want to close this game?";
			}

			DialogResult result = MessageBox.Show(questionString, GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (result == DialogResult.No)
			{
				return false;
			}

			if (gameState == GameState.STARTED)
				streaksHighScoreMgr.ReportGameResult(false);

			return true;
		}

		private void exitItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void FreecellForm_Activated(object sender, System.EventArgs e)
		{
			if (timerRunningWhenDeactivated)
			{
				animationTimer.Enabled = true;
				timerRunningWhenDeactivated = false;
			}
		}

		/// <summary>
		/// The animation timer is paused while the form is inactive and resumed on Activated, so
		/// queued moves don't play unseen.
		/// </summary>
		private void FreecellForm_Deactivate(object sender, System.EventArgs e)
		{
			timerRunningWhenDeactivated = false;
			if (animationTimer.Enabled)
			{
				timerRunningWhenDeactivated = true;
				animationTimer.Enabled = false;
			}
		}

		private void helpItem_Click(object sender, System.EventArgs e)
		{
			Utility.ShowHelp(HELP_ANCHOR);
		}

		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutForm = new AboutForm();
			Dialogs.ShowDialog(aboutForm, this);
		}

		private void highScoresItem_Click(object sender, System.EventArgs e)
		{
			streaksHighScoreMgr.ViewStreaksHighScoreList(this);
		}

		private void FreecellForm_Closing(object sender, CancelEventArgs e)
		{
			if (!ExitGame())
			{
				e.Cancel = true;
				return;
			}
			// The font is disposed only when the close actually goes ahead, because a cancelled
			// close keeps painting with it.
			if (textFont != null)
				textFont.Dispose();
		}

		/// <summary>
		/// Plays one queued move per tick. Update() forces the repaint now, so each card is seen
		/// moving separately. When the queue empties, it checks for a win or loss first and only
		/// then starts another auto-move pass if the last pass queued anything.
		/// </summary>
		private void animationTimer_Tick(object sender, System.EventArgs e)
		{
			if (animationList.Count == 0)
				return;

			AnimationData animData = (AnimationData)animationList[0];
			MoveCards(animData.SourceIndex, animData.SourceLocation, animData.DestIndex, animData.DestLocation, 1, true);
			animationList.RemoveAt(0);
			Update();
			if (animationList.Count == 0)
			{
				animationTimer.Enabled = false;
				if (DetectIfPlayerWonGame())
				{
					SetPlayerWonGame();						
				}
				else if (DetectIfPlayerLostGame())
				{
					SetPlayerLostGame();
				}
				else if (recheckAutoMove)
				{
					recheckAutoMove = false;
					autoMovePassCount++;
					AutoMoveCardsToHome();
				}
			}
			else
			{
				animationTimer.Interval = ANIMATION_DELAY;
			}
		}

		public int GetFullCardHeight()
		{
			return fullCardHeight;
		}
	}
}
