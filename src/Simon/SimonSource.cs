using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#if (PocketPC || Smartphone)
using Microsoft.WindowsCE.Forms;
#endif

namespace ZalraNix.Simon
{
	/// <summary>
	/// Simon Says game form.
	/// </summary>
	public class SimonForm : System.Windows.Forms.Form 
	{
		private const String GAME_NAME = "Simon Says";
		private const String HELP_ANCHOR = "simonsays";
		private const int NUM_BUTTONS = 4;
		private const int FAST_SCORE_THRESHOLD = 6;

		#region Controls

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem aboutItem;
		private System.Windows.Forms.MenuItem startItem;
		private System.Windows.Forms.MenuItem separatorItem;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.MenuItem helpItem;
		private System.Windows.Forms.Button startButton;
		private System.Windows.Forms.Timer gameTimer;
		private System.Windows.Forms.Label scoreTitle;
		private System.Windows.Forms.Label scoreLabel;
		private System.Windows.Forms.Label statusLabel;
		#endregion

		#region Member Variables
		private System.Windows.Forms.Form parentForm;
		private Utility.ScreenMode screenMode;
		

		// Create a list of buttons.
		private ArrayList buttonList;

		// Create a list of locations.
		private ArrayList sequenceList;

		// Index into the location list while in replay mode and when displaying
		// the current button.
		private int curIndex;

		// Game states:
		private enum GameState
		{
			IDLE,				// No game in progress and no previous game yet.
			WATCH_MODE,			// Simon adding item and flashing sequence of buttons.
			REPEAT_MODE,		// The player trying to click corrrect sequence of buttons.
			SHOW_CORRECT_BUTTON,// The player has missed a button, show the correct button
								// which should have been hit.
			GAMEOVER,			// Grey out buttons and show start button.
		};

		// Timer states
		private enum TimerState
		{
			INACTIVE = -1,		// Timer not being used.
			INITIAL_DELAY,		// Timer will push buttons in the sequence. and setup next step.
			BUTTON_CLICK,		// Show a down click on the button.
			POST_BUTTON_CLICK,	// Raise the button back up.
			WAIT_FOR_REPLAY,	// Enable and wait for a button click.
			FLASH_STATE,		// Flashing the correct button after a failure.
		};

		// Store the current game state.
		private GameState gameState;

		// Store the current timer state.
		private TimerState timerState;

		// Random generator to decide which button to add to the sequence.
		private Random randomVal;

		private System.Windows.Forms.MenuItem highScoresItem;
		private int score;
		HighScoreMgr highScoreMgr;
		
		// Track the number of times the correct button is flashed.  To
		// ensure that a user sees which buttons that should have been pressed.
		private int flashCount;
		private const int MAX_FLASH_COUNT = 12;

		// Hold some state values for when the game is deactivated.
		private bool timerRunningWhenDeactivated;
		
		// Track timer values.
		private const int INITIAL_TIME = 325;
		private const int BUTTON_DOWN_TIME = 130;
		private const int BETWEEN_BUTTON_TIME = 120;
		private const int PLAYER_TIME = 3200;
		private const int POST_PLAYER_TIME = 375;
		private const int FLASH_TIME = 250;
		private const int SHOW_CORRECT_BUTTON_TIME = 125;

		// Status text.
		private const string WATCH_TEXT = "Watch Me";
		private const string REPEAT_TEXT = "Repeat Me";
		private const string GAMEOVER_TEXT = "Game Over!";

		// Board dimensions.
		private int startX;
		private int startY;
		private int maxButtonWidth;
		private int maxButtonHeight;
		private int minButtonSize;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public SimonForm(System.Windows.Forms.Form parent)
		{
			InitializeComponent();
			parentForm = parent;

			timerRunningWhenDeactivated = false;

			// Initialize array lists of buttons and locations.
			sequenceList = new ArrayList();

			// Init random number generator.
			randomVal = new Random();

			highScoreMgr = new HighScoreMgr(true, GAME_NAME, "{0}", "Simon Says High Scores");

			CreateButtons();
			SetupBoardForScreenLayout();
			scoreLabel.Visible = false;
			scoreTitle.Visible = false;
			gameState = GameState.IDLE;
			timerState = TimerState.INACTIVE;
			startButton.Enabled = true;
			gameTimer.Enabled = false;
			curIndex = 0;
			flashCount = 0;
			UpdateStatusText();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// Initialize the form's controls.
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.startItem = new System.Windows.Forms.MenuItem();
			this.highScoresItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.separatorItem = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.startButton = new System.Windows.Forms.Button();
			this.gameTimer = new System.Windows.Forms.Timer();
			this.statusLabel = new System.Windows.Forms.Label();
			this.scoreTitle = new System.Windows.Forms.Label();
			this.scoreLabel = new System.Windows.Forms.Label();
			
			// Add items to the Menu Bar.
			this.mainMenu.MenuItems.Add(this.menuItem1);
			this.menuItem1.MenuItems.Add(this.startItem);
			this.menuItem1.MenuItems.Add(this.highScoresItem);
			this.menuItem1.MenuItems.Add(this.exitItem);
			this.menuItem1.MenuItems.Add(this.separatorItem);
			this.menuItem1.MenuItems.Add(this.helpItem);
			this.menuItem1.MenuItems.Add(this.aboutItem);
			this.menuItem1.Text = "Game";

			// Start a new game
			this.startItem.Text = "Start New Game";
			this.startItem.Click += new System.EventHandler(this.startItem_Click);

			// View high scores menu item.
			this.highScoresItem.Text = "View High Scores...";
			this.highScoresItem.Click += new System.EventHandler(this.highScoresItem_Click);

			// Exit Menu item
			this.exitItem.Text = "Close Game";
			this.exitItem.Click += new System.EventHandler(this.exitItem_Click);

			// Add a break between items
			this.separatorItem.Text = "-";

			// Help item
			this.helpItem.Text = "Help";
			this.helpItem.Click += new System.EventHandler(this.helpItem_Click);

			// About dialog.
			this.aboutItem.Text = "About";
			this.aboutItem.Click += new System.EventHandler(this.aboutItem_Click);

			// startButton
			this.startButton.Font = new Font("Comic Sans MS", 11.25F, FontStyle.Bold);
			this.startButton.Location = new System.Drawing.Point(72, 96);
			this.startButton.Size = new System.Drawing.Size(82, 82);
			this.startButton.Text = "START";
			this.startButton.Click += new System.EventHandler(this.startButton_Click);

			// Setup the timer values.
			this.gameTimer.Interval = FLASH_TIME;
			this.gameTimer.Tick += new System.EventHandler(this.gameTimer_Tick);

			// statusLabel
			this.statusLabel.Font = new Font("Comic Sans MS", 11.25F, FontStyle.Bold);
			this.statusLabel.Location = new System.Drawing.Point(110, 248);
			this.statusLabel.Size = new System.Drawing.Size(BETWEEN_BUTTON_TIME, 20);
			this.statusLabel.Text = GAMEOVER_TEXT;
			this.statusLabel.TextAlign = ContentAlignment.TopRight;

			// Score title and label.
			this.scoreTitle.Font = new Font("Comic Sans MS", 11.25F, FontStyle.Bold);
			this.scoreTitle.Location = new System.Drawing.Point(5, 248);
			this.scoreTitle.Size = new System.Drawing.Size(56, 20);
			this.scoreTitle.Text = "Score: ";

			this.scoreLabel.Font = new Font("Comic Sans MS", 11.25F, FontStyle.Bold);
			this.scoreLabel.Location = new System.Drawing.Point(60, 248);
			this.scoreLabel.Size = new System.Drawing.Size(24, 20);
			this.scoreLabel.Text = "99";
			this.Controls.Add(this.scoreLabel);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.startButton);
			this.Controls.Add(this.scoreTitle);

			// Main form
			this.Menu = this.mainMenu;
			this.Text = SimonForm.GAME_NAME;
			this.Resize += new System.EventHandler(this.SimonForm_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SimonForm_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SimonForm_Closing);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SimonForm_MouseUp);
			this.Activated += new System.EventHandler(this.SimonForm_Activated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.SimonForm_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SimonForm_MouseMove);
			this.Deactivate += new System.EventHandler(this.SimonForm_Deactivate);
		}
		#endregion

		#region Helper functions

		/// <summary>
		/// Create the four buttons (one for each color).
		/// </summary>
		private void CreateButtons()
		{
			buttonList = new ArrayList(NUM_BUTTONS);
			buttonList.Add(new SimonButton(Color.Red));
			buttonList.Add(new SimonButton(Color.Green));
			buttonList.Add(new SimonButton(Color.Yellow));
			buttonList.Add(new SimonButton(Color.Blue));
		}

		/// <summary>
		/// Position the buttons (to create game layout).
		/// </summary>
		private void PositionButtons()
		{
			// Red button
			SimonButton button = (SimonButton) buttonList[0];
			button.buttonSize.Width = maxButtonWidth;
			button.buttonSize.Height = minButtonSize;
			button.buttonLocation.X = startX + minButtonSize;
			button.buttonLocation.Y = startY;

			// Green button
			button = (SimonButton) buttonList[1];
			button.buttonSize.Width = minButtonSize;
			button.buttonSize.Height = maxButtonHeight;
			button.buttonLocation.X = startX +  minButtonSize + maxButtonWidth;
			button.buttonLocation.Y = startY +  minButtonSize;

			// Yellow button
			button = (SimonButton) buttonList[2];
			button.buttonSize.Width = maxButtonWidth;
			button.buttonSize.Height = minButtonSize;
			button.buttonLocation.X = startX +  minButtonSize;
			button.buttonLocation.Y = startY +  minButtonSize + maxButtonHeight;

			// Blue button
			button = (SimonButton) buttonList[3];
			button.buttonSize.Width = minButtonSize;
			button.buttonSize.Height = maxButtonHeight;
			button.buttonLocation.X = startX;
			button.buttonLocation.Y = startY +  minButtonSize;

			// Position the start button in the center of the play area.
			int startButtonWidth = Convert.ToInt32(maxButtonWidth * 3 / 4);
			int startButtonHeight = Convert.ToInt32(maxButtonHeight * 3 / 4);
			int startButtonX = Convert.ToInt32(startX + minButtonSize + 0.5 * maxButtonWidth - startButtonWidth / 2);
			int startButtonY = Convert.ToInt32(startY + minButtonSize + 0.5 * maxButtonHeight - startButtonHeight / 2);
			startButton.Size = new Size(startButtonWidth, startButtonHeight);
			startButton.Location = new System.Drawing.Point(startButtonX, startButtonY);
		}

		/// <summary>
		/// Start a new game.
		/// </summary>
		void BeginGame()
		{
			// Stop the timer.
			startButton.Enabled = false;
			scoreTitle.Visible = false;
			scoreLabel.Visible = false;
			timerState = TimerState.INACTIVE;
			gameState = GameState.IDLE;
			gameTimer.Enabled = false;

			// Clear the game data.
			curIndex = 0;
			score = 0;
			sequenceList.Clear();

			// Clear board and start a new Simon sequence.
			UpdateStatusText();
			AddNewItemAndSetupTimer(true);
		}

		/// <summary>
		/// Update the status info on the form.
		/// </summary>
		private void UpdateStatusText()
		{
			// Update the status text.  Regardless of the state,
			// turn off the status text when the game is idle.
			bool showText = true;
			string displayString = "";
			switch (gameState)
			{
				case GameState.IDLE:	
					// No game in progress - hide text.
					showText = false;
					break;
				case GameState.SHOW_CORRECT_BUTTON:
				case GameState.GAMEOVER:
					displayString = GAMEOVER_TEXT;
					break;
				case GameState.REPEAT_MODE:
					displayString = REPEAT_TEXT;
					break;
				case GameState.WATCH_MODE:
					displayString = WATCH_TEXT;
					break;
			}
			statusLabel.Visible = showText;
			statusLabel.Text = displayString;
		}
		#endregion

		#region Events and actions

		/// <summary>
		/// Handle the form's Paint event.
		/// </summary>
		private void SimonForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draw each of the four buttons.
			for (int i = 0; i < NUM_BUTTONS; i++)
			{
				((SimonButton)buttonList[i]).Draw(e.Graphics);
			}
		}

		/// <summary>
		/// Handle the form's MouseMove event.
		/// </summary>
		private void SimonForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only accept mouse clicks and game is in repeat
			// waiting for player's move.
			if (gameState == GameState.REPEAT_MODE)
			{
				// Try to look for a button click.
				HandleMouseDownAndMove(new Point(e.X, e.Y), e.Button);
			}
		}

		/// <summary>
		/// Handle the form's MouseDown event.
		/// </summary>
		private void SimonForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only accept mouse clicks and game is in repeat
			// waiting for player's move.
			if (gameState == GameState.REPEAT_MODE)
			{
				// Try to look for a button click.
				HandleMouseDownAndMove(
					new Point(e.X, e.Y), e.Button);
			}
		}

		/// <summary>
		/// Handle the form's MouseUp event.
		/// </summary>
		private void SimonForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only accept mouse clicks and game is in repeat
			// waiting for player's move.
			if (gameState == GameState.REPEAT_MODE)
			{
				// See if mouse up occured inside any of the buttons.
				Graphics graphics = this.CreateGraphics();
				for (int i=0; i < NUM_BUTTONS; i++)
				{
					SimonButton button = (SimonButton) buttonList[i];
					if (button.depressed)
					{
						// Check to see if user hit correct button.
						if (i == (int) sequenceList[curIndex])
						{
							// Increment to the next button in the sequence.
							if (curIndex + 1 == sequenceList.Count)
							{
								score++;

								// Update current item and start next level.
								AddNewItemAndSetupTimer(false);
							}
							else
							{
								// Update the next button and setup it's timer. The
								// interval is already PLAYER_TIME, so setting it doesn't
								// restart the wait: the timer is restarted as well.
								gameTimer.Interval = PLAYER_TIME;		
								gameTimer.Enabled = false;
								gameTimer.Enabled = true;
								curIndex++;
							}
						}
						else
						{
							// Player lost.
							SetPlayerLost();
						}

						// Deactivate the button
						button.depressed = false;
						button.Draw(graphics);
						break;
					}
				}
				graphics.Dispose();
			}
		}

		/// <summary>
		/// Handle the player's response to the computer
		/// when trying to repeat the sequence.
		/// </summary>
		private void HandleMouseDownAndMove(Point mousePt, MouseButtons mouseButton)
		{
			// Check for button clicks while repeating the sequence (only process
			// the buttons if the user is in an appropriate game state.
			Graphics graphics = this.CreateGraphics();
			for (int i=0; i < NUM_BUTTONS; i++)
			{
				SimonButton button = (SimonButton) buttonList[i];
				bool contains = button.ButtonRect.Contains(mousePt.X, mousePt.Y);
				if (button.depressed && !contains)
				{
					// If the mouse travels off the button while
					// pressed then raise it again.
					button.depressed = false;
					button.Draw(graphics);
				}
				else if (!button.depressed)
				{
					// If the user clicks inside any of the buttons,
					// depress and redraw it.
					if (contains && (mouseButton == MouseButtons.Left))
					{
						button.depressed = true;
						button.Draw(graphics);
					}
				}
			}
			graphics.Dispose();
		}

		/// <summary>
		/// Handle the start new game button.
		/// </summary>
		private void startButton_Click(object sender, System.EventArgs e)
		{
			BeginGame();
		}

		/// <summary>
		/// Handle the game timer events.
		/// </summary>
		private void gameTimer_Tick(object sender, System.EventArgs e)
		{
			// Most of the code will be for pumping the buttons
			// and updating the sequence.
			Graphics graphics = this.CreateGraphics();

			switch (timerState)
			{
				case TimerState.INITIAL_DELAY:
					// Invoke button activation next time.
					timerState = TimerState.BUTTON_CLICK;
					gameTimer.Interval = INITIAL_TIME;
					break;

				case TimerState.BUTTON_CLICK:
					// Get the next button and display it.
					SimonButton button = (SimonButton) 
						buttonList[(int) sequenceList[curIndex]];
					button.depressed = true;
					button.Draw(graphics);

					// Setup for next transition.
					timerState = TimerState.POST_BUTTON_CLICK;
					gameTimer.Interval = BUTTON_DOWN_TIME;
					break;

				case TimerState.POST_BUTTON_CLICK:
					// Get the button to update.
					SimonButton btn = (SimonButton) 
						buttonList[(int) sequenceList[curIndex]];
					btn.depressed = false;
					btn.Draw(graphics);

					// Update timer state.
					if (curIndex + 1 < sequenceList.Count)
					{
						curIndex++;
						timerState = TimerState.INITIAL_DELAY;
						gameTimer.Interval = BETWEEN_BUTTON_TIME;
					}
					else
					{
						timerState = TimerState.WAIT_FOR_REPLAY;
						gameTimer.Interval = PLAYER_TIME;
						gameState = GameState.REPEAT_MODE;
						curIndex = 0;
						UpdateStatusText();
					}
					break;
 
				case TimerState.WAIT_FOR_REPLAY:
					// If we got here, the player did not respond
					// and is a loser.
					SetPlayerLost();
					break;

				case TimerState.FLASH_STATE:
					// After a game end, flash the correct button for
					// better feedback.
					if (flashCount < MAX_FLASH_COUNT)
					{
						// Flash a button and switch state.
						SimonButton flashButton = (SimonButton) 
							buttonList[(int) sequenceList[curIndex]];
						flashButton.depressed = !flashButton.depressed;
						flashButton.Draw(graphics);
						gameTimer.Interval = SHOW_CORRECT_BUTTON_TIME;

						// Count the number of flashes so the user
						// will eventually see the right answer!!
						flashCount ++;
					}
					else
					{
						gameTimer.Enabled = false;
						gameState = GameState.GAMEOVER;
						UpdateStatusText();
						if (score > 0)
						{
							// If necessary, reprompt for name and score as well.
							((MainForm)parentForm).HighScoreName = 
								highScoreMgr.ReportScoreTotal(score, 
									"You got a high score!",
									((MainForm)parentForm).HighScoreName, this);
							Invalidate();
						}
						this.startButton.Enabled = true;
					}
					break;
			}
			graphics.Dispose();
		}

		/// <summary>
		/// Handle setting the lost state.
		/// </summary>
		private void SetPlayerLost()
		{
			this.statusLabel.Visible = true;
			this.scoreTitle.Visible = true;
			this.scoreLabel.Visible = true;
			this.scoreLabel.Text = score.ToString();
			this.gameState = GameState.SHOW_CORRECT_BUTTON;
			this.gameTimer.Interval = FLASH_TIME;
			this.timerState = TimerState.FLASH_STATE;
			this.flashCount = 0;
			UpdateStatusText();
		}

		/// <summary>
		/// Add a new item to the sequence.
		/// </summary>
		private void AddNewItemAndSetupTimer(bool firstIndex)
		{
			sequenceList.Add(randomVal.Next() % NUM_BUTTONS);
			curIndex = 0;
			gameState = GameState.WATCH_MODE;
			UpdateStatusText();
			gameTimer.Enabled = true;
			timerState = TimerState.INITIAL_DELAY;
			gameTimer.Interval = firstIndex ? INITIAL_TIME : POST_PLAYER_TIME;
		}

		/// <summary>
		/// Setup the screen for portrait or landscape based on
		/// orientation.
		/// </summary>
		private void SetupBoardForScreenLayout()
		{
			if (Utility.GetIsPortraitMode() && screenMode != Utility.ScreenMode.PORTRAIT)
			{
				// Setup for portrait.
				startX = 5;
				startY = 4;
				maxButtonWidth = 110;
				maxButtonHeight = 110;
				minButtonSize = 60;
				PositionButtons();

				// Setup labels.
				statusLabel.Location = new System.Drawing.Point(133, 248);
				statusLabel.TextAlign = ContentAlignment.TopCenter;
				scoreTitle.Location = new System.Drawing.Point(5, 248);
				scoreTitle.Size = new System.Drawing.Size(56, 20);
				scoreLabel.Location = new System.Drawing.Point(60, 248);
				scoreLabel.Size = new System.Drawing.Size(24, 20);
				screenMode = Utility.ScreenMode.PORTRAIT;
			}
			else if (Utility.GetIsPortraitMode() == false 
				&& screenMode != Utility.ScreenMode.LANDSCAPE)
			{
				// Setup for landscape.
				startX = 5;
				startY = 2;
				maxButtonWidth = 80;
				maxButtonHeight = 80;
				minButtonSize = 50;
				PositionButtons();

				// Setup labels.
				statusLabel.Location = new System.Drawing.Point(195, 110);
				statusLabel.TextAlign = ContentAlignment.TopLeft;
				scoreTitle.Location = new System.Drawing.Point(195, 40);
				scoreTitle.Size = new System.Drawing.Size(56, 20);
				scoreLabel.Location = new System.Drawing.Point(250, 40);
				scoreLabel.Size = new System.Drawing.Size(24, 20);
				screenMode = Utility.ScreenMode.LANDSCAPE;
			}
		}

		/// <summary>
		/// Handle forms resize event (may be due to screen rotation).
		/// </summary>
		private void SimonForm_Resize(object sender, System.EventArgs e)
		{
			SetupBoardForScreenLayout();
		}

		private void startItem_Click(object sender, System.EventArgs e)
		{
			// Prompt if game in progress.
			if (gameState == GameState.GAMEOVER 
				|| gameState == GameState.IDLE
				|| (MessageBox.Show(
				"Are you sure you want to start a new game?", SimonForm.GAME_NAME, 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
				MessageBoxDefaultButton.Button1) != DialogResult.No))
			{
				// Start a new game.
				BeginGame();
			}
		}
		
		private void exitItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void SimonForm_Activated(object sender, System.EventArgs e)
		{
			if (timerRunningWhenDeactivated)
			{
				gameTimer.Enabled = true;
				timerRunningWhenDeactivated = false;
			}
		}

		private void SimonForm_Deactivate(object sender, System.EventArgs e)
		{
			// If the game timer was in the middle of flashing sequences
			// then stop it until the user returns.
			timerRunningWhenDeactivated = false;
			if (gameTimer.Enabled)
			{
				timerRunningWhenDeactivated = true;
				gameTimer.Enabled = false;
			}
		}

		/// <summary>
		/// Show the help.
		/// </summary>
		private void helpItem_Click(object sender, System.EventArgs e)
		{
			Utility.ShowHelp(HELP_ANCHOR);
		}

		/// <summary>
		/// Show the about dialog.
		/// </summary>
		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			AboutForm dialog = new AboutForm();
			Dialogs.ShowDialog(dialog, this);
		}

		/// <summary>
		/// Show high scores dialog
		/// </summary>
		private void highScoresItem_Click(object sender, System.EventArgs e)
		{
			highScoreMgr.ViewHighScoreList(this);		
		}

		/// <summary>
		/// Asks before the game closes (used by the Closing handler,
		/// which every close path raises)
		/// </summary>
		/// <returns>true if the user agreed to close</returns>
		private bool ExitGame()
		{
			if (MessageBox.Show(
				"Are you sure you want to close this game?", SimonForm.GAME_NAME, 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
				MessageBoxDefaultButton.Button1) == DialogResult.No)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Handle the form closing event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SimonForm_Closing(object sender, CancelEventArgs e)
		{
			if (!ExitGame())
			{
				// Prevent the close, since we don't want to
				// close until the user has confirmed it.
				e.Cancel = true;
			}
		}

		#endregion
	}

	#region SimonButton class
	/// <summary>
	/// Define a simple simon button that has a position, size, color, and state 
	/// for whether it's depressed.
	/// </summary>
	public class SimonButton
	{
		public Point buttonLocation;
		public Size buttonSize;
		public Color buttonColor;
		public bool depressed;

		public SimonButton(Color color)
		{
			buttonLocation = Point.Empty;
			buttonSize = Size.Empty;
			buttonColor = color;
			depressed = false;
		}

		/// <summary>
		/// Draw the button.
		/// </summary>
		public void Draw(Graphics graphics)
		{
			// Create a pen for the border.
			Pen pen = new Pen(Color.Black);

			// Create a new brush, either for lit up or dim block version.
			Color pressedBrushColor = depressed ? Color.Black : buttonColor;
			SolidBrush brush = new SolidBrush(pressedBrushColor);

			// Draw with the pen and brush.  First the border and then
			// the color.  The inner color is inset two pixels from the
			// border.
			Rectangle rect = ButtonRect;
			rect.Inflate(-2, -2);
			graphics.DrawRectangle(pen, ButtonRect);
			graphics.FillRectangle(brush, rect);
			
			// Cleanup.
			pen.Dispose();
			brush.Dispose();
		}

		/// <summary>
		/// Returns a rect for this button.
		/// </summary>
		public Rectangle ButtonRect
		{
			get
			{
				return new Rectangle(
					buttonLocation.X, buttonLocation.Y,
					buttonSize.Width, buttonSize.Height);
			}
		}
	}
	#endregion
}
