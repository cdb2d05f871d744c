/*
 * Runs a two-player four-in-a-row game on a Windows Forms form whose board is a row of Column
 * objects, each holding six checker colours with row 0 at the bottom. Mouse movement over the
 * strip of drop zones above the board picks a hover column, and a mouse-up starts a timer
 * animation. That animation moves the checker down one row per tick through Column.MoveCheckerDown
 * until it rests. When the drop ends, OnAnimationDone checks the four line directions through the
 * new checker, then ends the game with a win or tie or passes the turn. Layout values set by
 * SetupBoardForScreenLayout are shared by painting, hit-testing and every Column.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using System.Resources;

namespace ZalraNix.ConnectFour
{
    public partial class ConnectFourForm : System.Windows.Forms.Form
    {
        private const string GAME_NAME = "Four-in-a-Row";
        private const string HELP_ANCHOR = "fourinarow";
        private const int NUM_COLUMNS = 7;
        private const int REQUIRED_INAROW = 4;
		/// <summary>
		/// Public so that Column can size its row list and bounds-check positions against it.
		/// </summary>
		public const int NUM_ROWS = 6;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem aboutItem;
        private System.Windows.Forms.MenuItem startItem;
        private System.Windows.Forms.MenuItem separatorItem;
        private System.Windows.Forms.MenuItem exitItem;
        private System.Windows.Forms.MenuItem helpItem;
        private System.Windows.Forms.PictureBox blackCheckerIcon;
        private System.Windows.Forms.PictureBox redCheckerIcon;
        private System.Windows.Forms.Label currentPlayerText;
        private System.Windows.Forms.ImageList portraitImageList;
		private System.Windows.Forms.ImageList landscapeImageList;
        /// <summary>
        /// Set on a win or a full board; while true, hovering and dropping are ignored and the next
        /// mouse-up starts a new game.
        /// </summary>
        private bool gameOver;
        private System.Collections.ArrayList columnList;
        private System.Collections.ArrayList dropZoneList;
        /// <summary>
        /// Index of the column whose drop zone is under the pointer and is not full, or -1 when no
        /// hover preview is shown.
        /// </summary>
        private int activeDropZone;
        /// <summary>
        /// True when player 1 (black) moves; stays on the last mover when the game ends, which
        /// BeginGame relies on to alternate starters.
        /// </summary>
        private bool player1Turn;
        /// <summary>
        /// Board coordinates (X = column, Y = row from the bottom) of the two ends of the winning
        /// line, filled in by TestCheckerCountAlongVectors.
        /// </summary>
        private Point winningStartPt;
        private Point winningEndPt;
        /// <summary>
        /// Unit step that leads from winningStartPt to winningEndPt along the winning line.
        /// </summary>
        private Point winningVector;
        private System.Windows.Forms.Timer animationTimer;
        private System.Windows.Forms.Label clickHereLabel;
        private Form parentForm;
        /// <summary>
        /// Layout currently applied; SetupBoardForScreenLayout only re-lays out when the
        /// orientation differs from this.
        /// </summary>
        private Utility.ScreenMode screenMode;
        // layout stuff
        private int start_X;
        /// <summary>
        /// Pixel origin of the grid, checker size and gap; set per orientation and copied into each
        /// Column by PositionColumns.
        /// </summary>
        private int start_Y;
        private int spaceBetweenLines;
        private int checkerSize;
        /// <summary>
        /// Row the falling checker is moving from, starting at NUM_ROWS (one above the top row); -1
        /// when nothing is animating.
        /// </summary>
        private int currentAniIndex;
        private int currentAniColumn;
        /// <summary>
        /// Image list of the current orientation; index 0 is the black checker and 1 the red one,
        /// sized to checkerSize.
        /// </summary>
        private ImageList currentList;

        /// <summary>
        /// Stored per cell in Column; BLACK belongs to player 1, and NONE marks an empty cell.
        /// </summary>
        public enum CheckerColor
        {
            NONE = -1,
            BLACK = 0,
            RED = 1
        };

        /// <summary>
        /// The order matters: dropZoneList must exist before PositionColumns clears and refills it,
        /// the columns must exist before they are positioned, and BeginGame then resets their
        /// cells.
        /// </summary>
        public ConnectFourForm(Form parent)
        {
            InitializeComponent();

            // cache parent
            parentForm = parent;
            // Setup the array for the drop zones
            dropZoneList = new ArrayList(NUM_COLUMNS);
            // create the columns
            CreateColumns();
            // position everything for the current screen mode
            SetupBoardForScreenLayout();
            // start game
            BeginGame(true);
        }

        /// <summary>
        /// Each Column is given its own index, which MouseMove later uses to find its drop zone.
        /// </summary>
        private void CreateColumns()
        {
            columnList = new ArrayList(NUM_COLUMNS);
            for (int i = 0; i < NUM_COLUMNS; ++i)
            {
                columnList.Add(new Column(i));
            }
       }
        // sets the position of the columns and their drop zones
        private void PositionColumns()		        
		{
            // Each cell is checkerSize plus the gap, e.g. 27 + 4 = 31 in portrait, so column 2
            // starts at 7 + 2 * 31 = 69.
            int checkerRectSize = checkerSize + spaceBetweenLines;
            dropZoneList.Clear();
            for (int i = 0; i < NUM_COLUMNS; ++i)
            {
                // Each drop zone is one cell tall, as wide as the column and placed right above
                // it; in portrait it spans y 10 to 41 with a column top of 41.
                Column currentColumn = (Column)columnList[i];
                // column list
                currentColumn.PositionColumn(start_X + (i * checkerRectSize), start_Y, checkerSize, spaceBetweenLines);
                // need to grow the column rect slightly above one spot
                dropZoneList.Add(new Rectangle(currentColumn.Rect.Left, currentColumn.Rect.Top - checkerRectSize, currentColumn.Rect.Width, checkerRectSize));
            }            
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu, labels, icons, both checker image lists and the 200 ms animation timer,
        /// and wires every event. The positions set here are replaced by SetupBoardForScreenLayout,
        /// and the label text by UpdateCurrentPlayerInfo.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConnectFourForm));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.startItem = new System.Windows.Forms.MenuItem();
            this.exitItem = new System.Windows.Forms.MenuItem();
            this.separatorItem = new System.Windows.Forms.MenuItem();
            this.helpItem = new System.Windows.Forms.MenuItem();
            this.aboutItem = new System.Windows.Forms.MenuItem();
            this.portraitImageList = new System.Windows.Forms.ImageList();
            this.blackCheckerIcon = new System.Windows.Forms.PictureBox();
            this.redCheckerIcon = new System.Windows.Forms.PictureBox();
            this.currentPlayerText = new System.Windows.Forms.Label();
            this.landscapeImageList = new System.Windows.Forms.ImageList();
            this.animationTimer = new System.Windows.Forms.Timer();
            this.clickHereLabel = new System.Windows.Forms.Label();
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
            this.aboutItem.Text = "About";
            this.aboutItem.Click += new System.EventHandler(this.aboutItem_Click);
            // 
            // portraitImageList
            // 
            this.portraitImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.portraitImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.portraitImageList.ImageSize = new System.Drawing.Size(27, 27);
            // 
            // blackCheckerIcon
            // 
            this.blackCheckerIcon.Image = ((System.Drawing.Image)(resources.GetObject("blackCheckerIcon.Image")));
            this.blackCheckerIcon.Location = new System.Drawing.Point(6, 238);
            this.blackCheckerIcon.Size = new System.Drawing.Size(28, 28);
            // 
            // redCheckerIcon
            // 
            this.redCheckerIcon.Image = ((System.Drawing.Image)(resources.GetObject("redCheckerIcon.Image")));
            this.redCheckerIcon.Location = new System.Drawing.Point(6, 238);
            this.redCheckerIcon.Size = new System.Drawing.Size(28, 28);
            // 
            // currentPlayerText
            // 
            this.currentPlayerText.Font = new System.Drawing.Font("Comic Sans MS", 11.25F, System.Drawing.FontStyle.Bold);
            this.currentPlayerText.Location = new System.Drawing.Point(43, 242);
            this.currentPlayerText.Size = new System.Drawing.Size(120, 20);
            this.currentPlayerText.Text = "Player 1 wins!";
            // 
            // landscapeImageList
            // 
            this.landscapeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.landscapeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.landscapeImageList.ImageSize = new System.Drawing.Size(22, 22);
            // 
            // animationTimer
            // 
            this.animationTimer.Interval = 200;
            this.animationTimer.Tick += new System.EventHandler(this.animationTimer_Tick);
            // 
            // clickHereLabel
            // 
            this.clickHereLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Italic);
            this.clickHereLabel.Location = new System.Drawing.Point(8, 0);
            this.clickHereLabel.Size = new System.Drawing.Size(224, 20);
            this.clickHereLabel.Text = "Click this row to drop a checker";
            this.clickHereLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.clickHereLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clickHereLabel_MouseDown);
            this.clickHereLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.clickHereLabel_MouseUp);
            this.clickHereLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.clickHereLabel_MouseMove);
            // 
            // ConnectFourForm
            // 
            this.Controls.Add(this.currentPlayerText);
            this.Controls.Add(this.blackCheckerIcon);
            this.Controls.Add(this.redCheckerIcon);
            this.Controls.Add(this.clickHereLabel);
            this.Menu = this.mainMenu;
            this.Text = GAME_NAME;
            this.Resize += new System.EventHandler(this.ConnectFourForm_Resize);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConnectFourForm_MouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ConnectFourForm_Closing);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ConnectFourForm_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ConnectFourForm_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConnectFourForm_MouseMove);
        }

        /// <summary>
        /// Resets all per-game state and empties every column, without touching layout.
        /// </summary>
        private void BeginGame(bool firstGame)
        {
            gameOver = false;
            activeDropZone = -1;
            winningStartPt = Point.Empty;
            winningEndPt = Point.Empty;
            winningVector = Point.Empty;
            // Player 1 starts the first game. Later games give the first move to whoever was not
            // on turn, so the loser of a won game begins.
            player1Turn = firstGame || !player1Turn;
            currentAniIndex = -1;
            currentAniColumn = -1;
            clickHereLabel.Visible = true;
            animationTimer.Enabled = false;
            UpdateCurrentPlayerInfo();
            // reset the column data
            for (int i = 0; i < NUM_COLUMNS; ++i)
            {
                Column column = (Column)columnList[i];
                column.Init();
            }

            // The constructor skips repainting because the form has not been shown yet.
            if(!firstGame)
                Invalidate();
        }

        /// <summary>
        /// Does nothing when the orientation has not changed, so repeated resizes keep the current
        /// positions.
        /// </summary>
        void SetupBoardForScreenLayout()		        
		{
            // see if we're switching display modes
            if (Utility.GetIsPortraitMode() && screenMode != Utility.ScreenMode.PORTRAIT)
            {
                // Portrait: 31-pixel cells give a board 217 wide and 186 tall that ends at y 226,
                // so the player text and icons sit below it.
                checkerSize = 27;
                start_X = 7;
                start_Y = 40;
                spaceBetweenLines = 4;
                currentList = portraitImageList;
                // Puts the hint label just above the grid, over the drop-zone strip; its height of
                // 20 puts it at y 19.
                clickHereLabel.Location = new Point(start_X + 1, start_Y - clickHereLabel.Height - 1);
                clickHereLabel.TextAlign = ContentAlignment.TopCenter;
                PositionColumns();
                currentPlayerText.Location = new Point(43, 242);
                currentPlayerText.Size = new Size(115, 24);
                blackCheckerIcon.Location = new Point(6, 236);
                blackCheckerIcon.Size = new Size(28, 28);
                redCheckerIcon.Location = new Point(6, 236);
                redCheckerIcon.Size = new Size(28, 28);
                screenMode = Utility.ScreenMode.PORTRAIT;
            }
            else if (!Utility.GetIsPortraitMode() && screenMode != Utility.ScreenMode.LANDSCAPE)
            {
                // Landscape: 24-pixel cells end the board at x 170, so the player text and icons
                // move to its right.
                checkerSize = 22;
                start_X = 2;
                start_Y = 30;
                spaceBetweenLines = 2;
                currentList = landscapeImageList;
                clickHereLabel.Location = new Point(start_X, start_Y - clickHereLabel.Height - 1);
                clickHereLabel.TextAlign = ContentAlignment.TopLeft;
                PositionColumns();
                currentPlayerText.Location = new Point(195, 60);
                currentPlayerText.Size = new Size(120, 24);
                blackCheckerIcon.Location = new Point(210, 20);
                blackCheckerIcon.Size = new Size(28, 28);
                redCheckerIcon.Location = new Point(210, 20);
                redCheckerIcon.Size = new Size(28, 28);
                screenMode = Utility.ScreenMode.LANDSCAPE;
            }
        }

        /// <summary>
        /// Resizing is how an orientation change reaches the layout code.
        /// </summary>
        private void ConnectFourForm_Resize(object sender, System.EventArgs e)
        {
            SetupBoardForScreenLayout();
        }

        private void startItem_Click(object sender, System.EventArgs e)
        {
            // Asks for confirmation only while a game is in progress; after a win or tie the game
            // restarts directly.
            if (!gameOver)
            {
                if (MessageBox.Show("Are you sure you want to start a new game?",
                    GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return;

                }
            }
            BeginGame(false);
        }

        private void exitItem_Click(object sender, System.EventArgs e)
        {
            // Closing still goes through ConnectFourForm_Closing, which asks the user to confirm.
            Close();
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

        private void ConnectFourForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws the grid, then the hover preview, then the placed checkers, and finally the
            // yellow winning line, so the line ends up on top.
            Pen gridPen = new Pen(Color.Gray);
            int checkerRectSize = checkerSize + spaceBetweenLines;
            for (int j = 0; j < NUM_COLUMNS; ++j)
            {
                // Each grid line is drawn twice, one pixel apart, and an extra pair closes the
                // right edge after the last column.
                int left = start_X + j * checkerRectSize;
                e.Graphics.DrawLine(gridPen, left, start_Y, left, start_Y + NUM_ROWS * checkerRectSize);
                // have to draw the line to the left again to make it a darker gray
                // as it's overlapping another grid segment
                e.Graphics.DrawLine(gridPen, left - 1, start_Y, left - 1, start_Y + NUM_ROWS * checkerRectSize);
                // draw the final line to account for the grid
                if ((j + 1) == NUM_COLUMNS)
                {
                    e.Graphics.DrawLine(gridPen, left + checkerRectSize, start_Y, left + checkerRectSize, start_Y + NUM_ROWS * checkerRectSize);
                    e.Graphics.DrawLine(gridPen, left - 1 + checkerRectSize, start_Y, left - 1 + checkerRectSize, start_Y + NUM_ROWS * checkerRectSize);
                }
            }
            // Horizontal lines repeat the same pattern, with a closing pair under the bottom row.
            for (int i = 0; i < NUM_ROWS; ++i)
            {
                int top = start_Y + i * checkerRectSize;
                e.Graphics.DrawLine(gridPen, start_X, top, start_X + NUM_COLUMNS * checkerRectSize, top);
                // have to draw the line to the top again to make it a darker gray
                // as it's overlapping another grid segment
                e.Graphics.DrawLine(gridPen, start_X, top - 1, start_X + NUM_COLUMNS * checkerRectSize, top - 1);
                // draw the final line to account for the grid
                if ((i + 1) == NUM_ROWS)
                {
                    e.Graphics.DrawLine(gridPen, start_X, top + checkerRectSize, start_X + NUM_COLUMNS * checkerRectSize, top + checkerRectSize);
                    e.Graphics.DrawLine(gridPen, start_X, top - 1 + checkerRectSize, start_X + NUM_COLUMNS * checkerRectSize, top - 1 + checkerRectSize);
                }
            }
            // The preview checker is stretched into the whole drop-zone cell, a source of
            // checkerSize pixels drawn into a square of checkerSize plus the gap.
            if (activeDropZone != -1)
            {
                Rectangle dropZoneRect = (Rectangle)dropZoneList[activeDropZone];
                // figure out color key
                System.Drawing.Imaging.ImageAttributes imageAttribs = new System.Drawing.Imaging.ImageAttributes();
                // Magenta pixels of the checker bitmaps are treated as transparent.
                Color colorKey = Color.FromArgb(255, 0, 255);
                imageAttribs.SetColorKey(colorKey, colorKey);
                int checkerIndex = player1Turn ? 0 : 1; //player1 starts w/ black
                e.Graphics.DrawImage(currentList.Images[checkerIndex], dropZoneRect, 0, 0, checkerSize, checkerSize, GraphicsUnit.Pixel, imageAttribs);
                imageAttribs.Dispose();
            }
            // draw checkers
            for (int i = 0; i < NUM_COLUMNS; ++i)
            {
                Column column = (Column)columnList[i];
                column.Draw(e.Graphics, currentList);
            }
            // A tie also sets gameOver, and this block then reads whatever the winning points
            // hold.
            if (gameOver)
            {
                Pen winningPen = new Pen(Color.Yellow);
                Column c1 = (Column)columnList[winningStartPt.X];
                Column c2 = (Column)columnList[winningEndPt.X];
                Rectangle r1 = c1.GetRectForChecker(winningStartPt.Y);
                // Each end is placed half a cell into its checker rectangle; in portrait that is
                // 15 pixels right and down from the top-left corner.
                Rectangle r2 = c2.GetRectForChecker(winningEndPt.Y);
                // figure center points of rects
                Point winningStartPtForDisplay = new Point(r1.X + checkerRectSize / 2, r1.Y + checkerRectSize / 2);
                Point winningEndPtForDisplay = new Point(r2.X + checkerRectSize / 2, r2.Y + checkerRectSize / 2);
                e.Graphics.DrawLine(winningPen, winningStartPtForDisplay.X, winningStartPtForDisplay.Y,
                    winningEndPtForDisplay.X, winningEndPtForDisplay.Y);
                winningPen.Dispose();
            }
            gridPen.Dispose();
        }

        /// <summary>
        /// Shows the name and checker icon of the player on turn; the two icons share one position
        /// and only one is visible at a time.
        /// </summary>
        private void UpdateCurrentPlayerInfo()
        {
            string currentPlayerStr;
            if (player1Turn)
            {
                currentPlayerStr = "Player 1";
                blackCheckerIcon.Visible = true;
                redCheckerIcon.Visible = false;
            }
            else
            {
                currentPlayerStr = "Player 2";
                redCheckerIcon.Visible = true;
                blackCheckerIcon.Visible = false;
            }
            this.currentPlayerText.Text = currentPlayerStr;
        }

        /// <summary>
        /// Tracks which drop zone is hovered and invalidates only the changed zones. Moves are
        /// ignored while a checker falls, so the target column cannot change mid-drop.
        /// </summary>
        private void ConnectFourForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!gameOver && !animationTimer.Enabled)
            {
                Column column = GetColumnFromMousePt(e.X, e.Y);
                if (column != null && !column.IsFull)
                {
                    // Erases the preview from the previously hovered column before showing it on
                    // the new one.
                    if (activeDropZone != -1 && activeDropZone != column.Index)
                    {
                        Invalidate((Rectangle)dropZoneList[activeDropZone]);
                    }
                    if (activeDropZone != column.Index)
                    {
                        Invalidate((Rectangle)dropZoneList[column.Index]);
                    }
                    activeDropZone = column.Index;
                }
                else
                {
                    // Leaving the strip, or hovering a full column, removes the preview.
                    if (activeDropZone != -1)
                    {
                        Invalidate((Rectangle)dropZoneList[activeDropZone]);
                        activeDropZone = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Drops into the column last chosen by MouseMove, so a release without a prior hover over
        /// a drop zone does nothing.
        /// </summary>
        private void ConnectFourForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (gameOver)
            {
                // After a win or tie, a release anywhere starts the next game without asking.
                BeginGame(false);
            }
            else if (!animationTimer.Enabled && activeDropZone != -1)
            {
                Column column = (Column)columnList[activeDropZone];                
                animationTimer.Enabled = true;
                currentAniIndex = NUM_ROWS; //start at the bottom when animating
                currentAniColumn = activeDropZone;
                activeDropZone = -1;         // kill the drop indicator
                // Runs the first step at once, so the checker appears in the top row without
                // waiting the first 200 ms.
                animationTimer_Tick(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Each tick repaints the cell the checker leaves and the cell it enters, then moves it.
        /// When it has landed, OnAnimationDone runs with currentAniIndex still valid, and only then
        /// is the timer stopped.
        /// </summary>
        private void animationTimer_Tick(object sender, System.EventArgs e)
        {
            Column column = (Column)columnList[currentAniColumn];
            // On the first step there is no previous cell, so the hover preview drawn in the drop
            // zone is erased instead.
            if (currentAniIndex != NUM_ROWS)
            {
                Invalidate(column.GetRectForChecker(currentAniIndex));
            }
            else
            {
                // this is the first pass - insure that the drop zone indicator is wiped out
                Invalidate((Rectangle)dropZoneList[column.Index]);
            }
            Invalidate(column.GetRectForChecker(currentAniIndex - 1));
            // Example in an empty column: steps from 6, 5, 4, 3, 2 report more to come, and step 1
            // sets row 0 and ends the drop.
            bool done = !column.MoveCheckerDown(player1Turn, currentAniIndex);
            if (done)
            {
                OnAnimationDone();
                animationTimer.Enabled = false;
            }
            else
            {
                // Advancing here means the checker now sits at currentAniIndex - 1.
                currentAniIndex--;
            }
        }

        /// <summary>
        /// Judges the move just landed at (currentAniColumn, currentAniIndex - 1), then clears the
        /// animation state for the next drop.
        /// </summary>
        void OnAnimationDone()
		{
            // A win sets gameOver, shows the winner and keeps player1Turn on the winner.
            if (GetPlayerWon(player1Turn, new Point(currentAniColumn, currentAniIndex - 1)))
            {
                gameOver = true;
                currentPlayerText.Text = String.Format("Player {0} wins!", player1Turn ? 1 : 2);
                Point checkPt = winningStartPt;
                Column winningColumn;
                Rectangle areaToInvalidate = Rectangle.Empty;
                // Walks from winningStartPt in steps of winningVector and gathers the rectangles
                // of the checkers on the line. The end point is at least three steps away, so the
                // loop ends before reaching it and the end is added afterwards.
                do
                {
                    winningColumn = (Column)columnList[checkPt.X];
                    if (checkPt == winningStartPt)
                    {
                        areaToInvalidate = winningColumn.GetRectForChecker(checkPt.Y);
                    }
                    else
                    {
                        areaToInvalidate = Rectangle.Union(areaToInvalidate, winningColumn.GetRectForChecker(checkPt.Y));
                    }
                    checkPt.X += winningVector.X;
                    checkPt.Y += winningVector.Y;
                } while (checkPt != winningEndPt);
                // have to get the end point
                winningColumn = (Column)columnList[checkPt.X];
                // Only the area covered by the line is repainted, so Paint draws the yellow line
                // there.
                areaToInvalidate = Rectangle.Union(areaToInvalidate, winningColumn.GetRectForChecker(checkPt.Y));
                Invalidate(areaToInvalidate);
            }
            else if (GetGameIsOverWithTie())
            {
                // Checked only when there is no win, so a move that fills the board and wins
                // counts as a win.
                gameOver = true;
            }
            else
            {
                // The turn passes only when the game goes on.
                player1Turn = !player1Turn;
                UpdateCurrentPlayerInfo();
            }
            currentAniIndex = -1;
            currentAniColumn = -1;
        }

        /// <summary>
        /// Checkers stack from the bottom, so when every top cell is filled the board is full.
        /// </summary>
        private bool GetGameIsOverWithTie()
        {
            for (int i = 0; i < NUM_COLUMNS; ++i)
            {
                Column column = (Column)columnList[i];
                if (!column.IsFull)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tests the checker at startPt along four axes: horizontal, vertical and the two
        /// diagonals. Each axis pairs a direction with its opposite, and the first one that reaches
        /// four in a row stores the winning line.
        /// </summary>
        private bool GetPlayerWon(bool player1, Point startPt)
        {
            // Player 1 always plays black, matching MoveCheckerDown and the preview image.
            CheckerColor checkerColor = player1 ? CheckerColor.BLACK : CheckerColor.RED;

            // we have to take all directions into account
            Point upDown = new Point(0, 1);
            Point downUp = new Point(0, -1);
            Point leftToRight = new Point(1, 0);
            Point rightToLeft = new Point(-1, 0);
            Point cornerToCorner = new Point(-1, 1); //upper left to lower right
            Point cornerToCorner2 = new Point(1, 1); //upper right to lower left
            Point cornerToCorner3 = new Point(-1, -1); //lower left to upper right
            Point cornerToCorner4 = new Point(1, -1); //lower right to upper left

            if (TestCheckerCountAlongVectors(checkerColor, startPt, rightToLeft, leftToRight))
                return true;
            else if (TestCheckerCountAlongVectors(checkerColor, startPt, upDown, downUp))
                return true;
            else if (TestCheckerCountAlongVectors(checkerColor, startPt, cornerToCorner, cornerToCorner4))
                return true;
            else if (TestCheckerCountAlongVectors(checkerColor, startPt, cornerToCorner2, cornerToCorner3))
                return true;
            return false;
        }

        /// <summary>
        /// Counts same-coloured checkers beyond startPt, not counting it, until the board edge, an
        /// empty cell or the other colour is reached. Example: a black run at columns 1 to 3 of row
        /// 0, counted from (3,0) with vector (-1,0), gives 2.
        /// </summary>
        private int GetConsecutiveCheckerCount(ConnectFourForm.CheckerColor color, Point startPt, Point vector)
        {
            if (color == CheckerColor.NONE)
                return 0;

            ConnectFourForm.CheckerColor checkerColor;
            int consecCheckerCount = 0;
            Point checkPt = startPt;

            // The edge check comes before any column lookup, so columnList is never indexed
            // outside 0 to 6.
            do
            {
                checkPt.X += vector.X;
                checkPt.Y += vector.Y;
                if (checkPt.X < 0 || checkPt.X >= NUM_COLUMNS ||
                    checkPt.Y < 0 || checkPt.Y >= NUM_ROWS)
                {
                    break;
                }
                Column column = (Column)columnList[checkPt.X];
                checkerColor = column.GetCheckerAtPos(checkPt.Y);
                if (checkerColor != color)
                {
                    break;
                }
                ++consecCheckerCount;
            } while (true);
            return consecCheckerCount;
        }

        /// <summary>
        /// Counts the checkers of color on both sides of startPt, along v1 and along the opposite
        /// v2. When they and the checker at startPt make REQUIRED_INAROW, the winning line is
        /// stored from its end along v1 to its end along v2, walked in steps of v2.
        /// </summary>
        private bool TestCheckerCountAlongVectors(ConnectFourForm.CheckerColor color, Point startPt, Point v1, Point v2)
        {
            int count1 = GetConsecutiveCheckerCount(color, startPt, v1);
            int count2 = GetConsecutiveCheckerCount(color, startPt, v2);

            if (count1 + count2 + 1 < REQUIRED_INAROW)
                return false;

            // Example: a new checker at (3,0) with black at (1,0), (2,0) and (4,0): count1 = 2 to
            // the left and count2 = 1 to the right, so the line runs from (1,0) to (4,0) with
            // vector (1,0).
            winningStartPt = new Point(startPt.X + count1 * v1.X, startPt.Y + count1 * v1.Y);
            winningEndPt = new Point(startPt.X + count2 * v2.X, startPt.Y + count2 * v2.Y);
            winningVector = v2;
            return true;
        }

        /// <summary>
        /// Hit-tests only the drop-zone strip above the board, not the columns themselves; null
        /// means the point lies outside every zone.
        /// </summary>
        private Column GetColumnFromMousePt(int x, int y)
        {
            for (int i = 0; i < NUM_COLUMNS; ++i)
            {
                Rectangle column = (Rectangle)dropZoneList[i];
                if (column.Contains(x, y))
                    return (Column)columnList[i];
            }
            return null;
        }

        /// <summary>
        /// Returns true unless the user answers No.
        /// </summary>
        private bool ExitGame()
        {
            DialogResult dlgRet = MessageBox.Show("Are you sure you want to close this game?",
                GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1);
            if (dlgRet == DialogResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each close, from the menu or otherwise, passes through this confirmation.
        /// </summary>
        void ConnectFourForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!ExitGame())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The hint label lies over the row that drops checkers and takes the mouse on its area; on
        /// the device the taps fall through to the form. Its events act as the form's own, at the
        /// pointer's point of the form: once the press hides the label, the events that still reach
        /// it may already carry the form's coordinates.
        /// </summary>
        private MouseEventArgs GetFormMouseEventArgs(MouseEventArgs e)
        {
            Point pt = PointToClient(Control.MousePosition);
            return new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
        }

        private void clickHereLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ConnectFourForm_MouseDown(this, GetFormMouseEventArgs(e));
        }

        private void clickHereLabel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ConnectFourForm_MouseUp(this, GetFormMouseEventArgs(e));
        }

        private void clickHereLabel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ConnectFourForm_MouseMove(this, GetFormMouseEventArgs(e));
        }

        /// <summary>
        /// The first press of a game hides the hint label so that it no longer covers the drop
        /// zones; BeginGame shows it again.
        /// </summary>
        private void ConnectFourForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (gameOver)
            {
                return;
            }
            if (clickHereLabel.Visible)
            {
                clickHereLabel.Visible = false;
            }
        }
    }

    /// <summary>
    /// One board column: a fixed list of NUM_ROWS colours where index 0 is the bottom cell, plus
    /// its pixel position, which drives drawing and hit-testing.
    /// </summary>
    public class Column
    {
        /// <summary>
        /// Holds boxed CheckerColor values, so every read casts back to the enum.
        /// </summary>
        private ArrayList rowList;
        private int columnListIndex;
        // layout variables
        private int startX;
        private int startY;
        private int checkerSize;
        private int spaceBetweenLines;

        /// <summary>
        /// Starts with every cell empty; layout stays unset until PositionColumn is called.
        /// </summary>
        public Column(int index)
        {
            checkerSize = 0;
            rowList = new ArrayList(ConnectFourForm.NUM_ROWS);
            this.columnListIndex = index;
            for (int i = 0; i < ConnectFourForm.NUM_ROWS; ++i)
            {
                rowList.Add(ConnectFourForm.CheckerColor.NONE);
            }
        }

        /// <summary>
        /// Empties the cells in place, so the list never changes size.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < ConnectFourForm.NUM_ROWS; ++i)
            {
                rowList[i] = ConnectFourForm.CheckerColor.NONE;
            }
        }

        /// <summary>
        /// Stores the layout given by the form; Rect, Draw and GetRectForChecker all derive their
        /// pixels from these four values.
        /// </summary>
        public void PositionColumn(int x, int y, int size, int space)
        {
            startX = x;
            startY = y;
            checkerSize = size;
            spaceBetweenLines = space;
        }

        /// <summary>
        /// Draws each filled cell, mapping BLACK to image 0 and RED to image 1, and skips empty
        /// cells.
        /// </summary>
        public void Draw(Graphics graphics, ImageList imageList)
        {
            System.Drawing.Imaging.ImageAttributes imageAttribs = new System.Drawing.Imaging.ImageAttributes();
            // Magenta in the bitmaps is made transparent, as in the form's preview drawing.
            Color colorKey = Color.FromArgb(255, 0, 255);
            imageAttribs.SetColorKey(colorKey, colorKey);
            int checkerRectSize = checkerSize + spaceBetweenLines;
            for (int i = 0; i < rowList.Count; ++i)
            {
                Rectangle destRect;
                ConnectFourForm.CheckerColor cc = (ConnectFourForm.CheckerColor)rowList[i];
                int checkerIndex = -1;
                if (cc == ConnectFourForm.CheckerColor.BLACK)
                {
                    checkerIndex = 0;
                }
                else if (cc == ConnectFourForm.CheckerColor.RED)
                {
                    checkerIndex = 1;
                }
                if (checkerIndex != -1)
                {
                    // Rows count up from Rect.Bottom; in portrait, row 0's top is 41 + 186 - 31 =
                    // 196.
                    destRect = new Rectangle(startX+1, Rect.Bottom - (i + 1) * checkerRectSize, checkerSize, checkerSize);
                    graphics.DrawImage(imageList.Images[checkerIndex], destRect, 0, 0, checkerSize, checkerSize,
                        GraphicsUnit.Pixel, imageAttribs);
                }
            }
            imageAttribs.Dispose();
        }

        /// <summary>
        /// Area of the column's cells, one pixel inside the grid line; the drop zone is placed one
        /// cell above its top.
        /// </summary>
        public Rectangle Rect
        {
            get
            {
                int checkerRectSize = checkerSize + spaceBetweenLines;
                return new Rectangle(startX + 1, startY + 1, checkerRectSize, checkerRectSize * ConnectFourForm.NUM_ROWS);
            }
        }

        public int Index
        {
            get
            {
                return columnListIndex;
            }
        }

        /// <summary>
        /// The top cell is filled only when all cells below it are, so checking that cell alone is
        /// enough.
        /// </summary>
        public bool IsFull {
            get {
                return ((ConnectFourForm.CheckerColor)rowList[ConnectFourForm.NUM_ROWS-1] != ConnectFourForm.CheckerColor.NONE);
            }
        }

        /// <summary>
        /// Moves the falling checker from row index to index - 1 and returns whether the cell below
        /// the new position is still empty. An index of NUM_ROWS means it enters from above, so no
        /// cell is cleared; on index 1 or below it has reached the floor.
        /// </summary>
        public bool MoveCheckerDown(bool player1, int index)
        {
            bool more = false;
            if (index > 0)
            {
                // Clears the cell the checker leaves, because at index NUM_ROWS there is no such
                // cell.
                if(index != ConnectFourForm.NUM_ROWS)
                    rowList[index] = ConnectFourForm.CheckerColor.NONE;
                rowList[index - 1] = player1 ? ConnectFourForm.CheckerColor.BLACK : ConnectFourForm.CheckerColor.RED;
                // Example: with rows 0 and 1 filled, index 3 puts the checker in row 2, finds row
                // 1 occupied and returns false.
                if (index > 1)
                {
                    if ((ConnectFourForm.CheckerColor)rowList[index - 2] == ConnectFourForm.CheckerColor.NONE)
                    {
                        more = true;
                    }
                }
            }
            return more;
        }

        /// <summary>
        /// Returns Rectangle.Empty outside rows 0 to NUM_ROWS - 1, so callers may pass the entry
        /// index without a bounds check.
        /// </summary>
        public Rectangle GetRectForChecker(int index)
        {
            if (index < 0 || index >= ConnectFourForm.NUM_ROWS)
                return Rectangle.Empty;
            int checkerRectSize = checkerSize + spaceBetweenLines;
            Rectangle checkerRect = new Rectangle(startX+1, Rect.Bottom - (index + 1) * checkerRectSize, checkerSize, checkerSize);
            return checkerRect;
        }

        /// <summary>
        /// Positions off the column read as empty.
        /// </summary>
        public ConnectFourForm.CheckerColor GetCheckerAtPos(int pos)
        {
            if (pos < 0 || pos >= ConnectFourForm.NUM_ROWS)
                return ConnectFourForm.CheckerColor.NONE;
            return (ConnectFourForm.CheckerColor)rowList[pos];
        }
    }
}
