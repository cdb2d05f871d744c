using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace ZalraNix.Concentration
{

	/// <summary>
	/// Memory game on a 5 x 4 grid of cards; each face value appears twice because the 20 slots
	/// cycle through the 10 images.
	/// </summary>
	public class ConcentrationForm : System.Windows.Forms.Form
	{
      private const string GAME_NAME = "Memory";
      private const string HELP_ANCHOR = "memory";

      private const int CARD_WIDTH = 40;
      private const int CARD_HEIGHT = 38;
      private const int DIMENSION_X = 5;
      private const int DIMENSION_Y = 4;

      private MainMenu mainMenu;
      private MenuItem menuItem1;
      private MenuItem aboutItem;
      private MenuItem startItem;
      private MenuItem separatorItem;
      private MenuItem exitItem;
      private MenuItem helpItem;
      private System.Windows.Forms.ImageList imageList;
      private Form parentForm;
      private Card[,] cardList;
      private Card firstCard;
      private System.Windows.Forms.Label timeTitleLabel;
      private System.Windows.Forms.Label timerLabel;
      private System.Windows.Forms.Timer gameTimer;
      private Card secondCard;
      private System.Windows.Forms.Timer animationTimer;
      private int numSeconds;
      private bool gameOver;
      private Utility.ScreenMode screenMode;
      private System.Windows.Forms.Label winLabel;
      private DisplayValues displayValues;
      private MenuItem highScoresItem;
      private HighScoreMgr highScoreMgr;
      /// <summary>
      /// Remembers whether the clock was running when the form lost focus, so Activated restarts it
      /// only in that case.
      /// </summary>
      private bool timerRunningWhenDeactivated;

		public ConcentrationForm(Form parent)
		{
			InitializeComponent();
         parentForm = parent;
         timerRunningWhenDeactivated = false;
         displayValues = new DisplayValues();
         highScoreMgr = new HighScoreMgr(false, GAME_NAME, "{0} secs", "Memory Best Times");

         // The cards must exist before the layout step positions them and before BeginGame assigns
         // their images.
         InitCards();
         SetupBoardForScreenLayout();
         BeginGame(true);
		}

      /// <summary>
      /// Initialize the list of cards that will make up the play board.
      /// </summary>
      private void InitCards()
      {
            cardList = new Card[DIMENSION_X,DIMENSION_Y];
            for (int i = 0; i < DIMENSION_X; i++)
            {
                  for (int j = 0; j < DIMENSION_Y; j++)
                  {
                    cardList[i,j] = new Card();
                  }
            }
      }//InitCards

      /// <summary>
      /// This method determines what mode the screen is in and computes the values that are used 
      /// by other methods to position the cards on the display.
      /// </summary>
      private void SetupBoardForScreenLayout()
      {
            // Only acts when the orientation differs from the last applied mode, so repeated
            // Resize events leave the board alone. On the first call screenMode holds its default
            // value, and one branch runs only if that value is not the current orientation.
            if ((Utility.GetIsPortraitMode()) && (screenMode != Utility.ScreenMode.PORTRAIT))
            {
                  displayValues.startX = 8;
                  displayValues.startY = 30;
                  displayValues.spaceX = 6;
                  displayValues.spaceY = 7;
                  this.timeTitleLabel.Location = new Point(72, 6);
                  this.timeTitleLabel.TextAlign = ContentAlignment.TopCenter;
                  this.timerLabel.Location = new Point(120, 6);
                  this.timerLabel.TextAlign = ContentAlignment.TopCenter;
                  this.winLabel.Location = new Point(0,249);
                  this.winLabel.TextAlign = ContentAlignment.TopLeft;
                  PositionCards();
                  screenMode = Utility.ScreenMode.PORTRAIT;
            }
            else if ((!Utility.GetIsPortraitMode()) && (screenMode != Utility.ScreenMode.LANDSCAPE))
            {
                  displayValues.startX = 2;
                  displayValues.startY = 7;
                  displayValues.spaceX = 6;
                  displayValues.spaceY = 5;
                  this.timeTitleLabel.Location = new Point(232,3);
                  this.timeTitleLabel.TextAlign = ContentAlignment.TopLeft;
                  this.timerLabel.Location = new Point(280, 3);
                  this.timerLabel.TextAlign = ContentAlignment.TopLeft;
                  this.winLabel.Location = new Point(232, 60);
                  this.winLabel.TextAlign = ContentAlignment.TopLeft;
                  PositionCards();
                  screenMode = Utility.ScreenMode.LANDSCAPE;
            }
      }//SetupBoardForScreenLayout

      /// <summary>
      /// Calculate proper locations for all of the cards on the playing surface.
      /// </summary>
      private void PositionCards()
      {
            //calculate the amount of space each card and its border requires
            int stepX = CARD_WIDTH + displayValues.spaceX;
            // Each card plus its gap; for example, in portrait, column 2 sits at x = 8 + 2 * (40 +
            // 6) = 100.
            int stepY = CARD_HEIGHT + displayValues.spaceY;

            //loop through all cards and position them relative to the start location
            //and required size.
            for (int i = 0; i<DIMENSION_X; i++)
            {
                  for (int j = 0; j<DIMENSION_Y; j++)
                  {
                        cardList[i, j].Location = new Point(displayValues.startX + (i * stepX), displayValues.startY + (j * stepY));
                        cardList[i, j].CardSize = new Size(CARD_WIDTH, CARD_HEIGHT);
                        DrawCard(cardList[i, j]);
                  }
            }
      }//PositionCards

		protected override void Dispose( bool disposing )
		{
         base.Dispose(disposing);
		}


      /// <summary>
      /// Initialize all of the actual display objects for the game.
      /// </summary>
		private void InitializeComponent()
		{
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConcentrationForm));
         this.mainMenu = new System.Windows.Forms.MainMenu();
         this.menuItem1 = new System.Windows.Forms.MenuItem();
         this.startItem = new System.Windows.Forms.MenuItem();
         this.highScoresItem = new System.Windows.Forms.MenuItem();
         this.exitItem = new System.Windows.Forms.MenuItem();
         this.separatorItem = new System.Windows.Forms.MenuItem();
         this.helpItem = new System.Windows.Forms.MenuItem();
         this.aboutItem = new System.Windows.Forms.MenuItem();
         this.imageList = new System.Windows.Forms.ImageList();
         this.animationTimer = new System.Windows.Forms.Timer();
         this.timeTitleLabel = new System.Windows.Forms.Label();
         this.timerLabel = new System.Windows.Forms.Label();
         this.gameTimer = new System.Windows.Forms.Timer();
         this.winLabel = new System.Windows.Forms.Label();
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
         this.highScoresItem.Text = "View Best Times...";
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
         // imageList
         //
         this.imageList.Images.Add((Image)resources.GetObject("resource"));
         this.imageList.Images.Add((Image)resources.GetObject("resource1"));
         this.imageList.Images.Add((Image)resources.GetObject("resource2"));
         this.imageList.Images.Add((Image)resources.GetObject("resource3"));
         this.imageList.Images.Add((Image)resources.GetObject("resource4"));
         this.imageList.Images.Add((Image)resources.GetObject("resource5"));
         this.imageList.Images.Add((Image)resources.GetObject("resource6"));
         this.imageList.Images.Add((Image)resources.GetObject("resource7"));
         this.imageList.Images.Add((Image)resources.GetObject("resource8"));
         this.imageList.Images.Add((Image)resources.GetObject("resource9"));
         this.imageList.ImageSize = new System.Drawing.Size(38, 36);
         // 
         // animationTimer
         // 
         this.animationTimer.Tick += new System.EventHandler(this.animationTimer_Tick);
         // 
         // timeTitleLabel
         // 
         this.timeTitleLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
         this.timeTitleLabel.Location = new System.Drawing.Point(72, 3);
         this.timeTitleLabel.Size = new System.Drawing.Size(50, 18);
         this.timeTitleLabel.Text = "Time:";
         this.timeTitleLabel.TextAlign = ContentAlignment.TopCenter;
         // 
         // timerLabel
         // 
         this.timerLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
         this.timerLabel.Location = new System.Drawing.Point(120, 3);
         this.timerLabel.Size = new System.Drawing.Size(40, 18);
         this.timerLabel.Text = "999";
         this.timerLabel.TextAlign = ContentAlignment.TopCenter;
         // 
         // gameTimer
         // 
         this.gameTimer.Interval = 1000;
         this.gameTimer.Tick += new System.EventHandler(this.gameTimer_Tick);
         // 
         // winLabel
         // 
         this.winLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
         this.winLabel.Location = new System.Drawing.Point(0,249);
         this.winLabel.Size = new System.Drawing.Size(85,16);
         this.winLabel.Text = "YOU WIN!!!";
         //
         // ConcentrationForm
         //
         this.Controls.Add(this.winLabel);
         this.Controls.Add(this.timerLabel);
         this.Controls.Add(this.timeTitleLabel);
         this.Menu = this.mainMenu;
         this.Text = ConcentrationForm.GAME_NAME;
         this.Resize += new System.EventHandler(this.ConcentrationForm_Resize);
         this.Closing += new System.ComponentModel.CancelEventHandler(this.ConcentrationForm_Closing);
         this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ConcentrationForm_MouseUp);
         this.Activated += new System.EventHandler(this.ConcentrationForm_Activated);
         this.Paint += new System.Windows.Forms.PaintEventHandler(this.ConcentrationForm_Paint);
         this.Deactivate += new System.EventHandler(this.ConcentrationForm_Deactivate);

      }

      /// <summary>
      /// This method shuffles the available cards and resets the time counter and game state.
      /// </summary>
      private void BeginGame(bool firstGame)
      {
            // Both timers are stopped before the cards are reset so that a pending flip-back or
            // clock tick cannot act on the new board.
            animationTimer.Enabled = false;
            gameTimer.Enabled = false;
            firstCard = null;
            secondCard = null;
            gameOver = false;
            numSeconds = 0;
            timerLabel.Text = numSeconds.ToString();
            this.winLabel.Visible = false;

            SetupCardForNewGame(firstGame);
      }//BeginGame

      /// <summary>
      /// This method picks a value at random from a list of available values.  After it selects a 
      /// value it removes it from the list and will not select it again.
      /// </summary>
      /// <param name="randGenerator">Object used to generate random numbers.</param>
      /// <returns>Integer value.</returns>
      private int GetRandomValueFromList(ArrayList valueList, RandomValueGenerator randGenerator)
      {
            // Takes one value from the pool and marks its slot -1 so it is not picked again. The
            // loop ends only if some slot still holds a value other than -1, so it must not be
            // called on an exhausted pool.
            bool searchUpwards = ((randGenerator.Next() % 2) == 0);
            int result = -1;
            // The start index is Next(Count - 1). The search then walks up or down from there and
            // wraps at either end.
            int startIndex = randGenerator.Next(valueList.Count - 1);

            while (true)
            {
                  if ((int)valueList[startIndex] != -1)
                  {
                        result = (int)valueList[startIndex];
                        valueList[startIndex] = -1;
                        break;
                  }
                  else
                  {
                        if (searchUpwards)
                        {
                              startIndex++;
                              if (startIndex >= valueList.Count)
                                    startIndex = 0;
                        }
                        else
                        {
                              startIndex--;
                              if (startIndex < 0)
                                    startIndex = valueList.Count - 1;
                        }
                  }
            }

            return result;
      }//GetRandomValueFromList

      /// <summary>
      /// This method selects a set of images at random from the list of available images and populates 
      /// the play card.  The card list references a certain index in the set of images on the 
      /// resource list.
      /// </summary>
      private void SetupCardForNewGame(bool firstGame)
      {
            ArrayList imageList = new ArrayList(DIMENSION_X * DIMENSION_Y);
            RandomValueGenerator randomizer = new RandomValueGenerator();
            int imageIndex = 0;

            // The values run 0..9 and then 0..9 again. This gives exactly two of each image for 20
            // cards, and the pairing depends on DIMENSION_X * DIMENSION_Y being twice the ten
            // images in imageList.
            for (int i = 0; i < (DIMENSION_X * DIMENSION_Y); i++)
            {
                  imageList.Add(imageIndex++);
                  if (imageIndex >= 10)
                        imageIndex = 0;
            }

            for (int i = 0; i < DIMENSION_X; i++)
            {
                  for (int j = 0; j < DIMENSION_Y; j++)
                  {
                        cardList[i,j].ImageListIndex = GetRandomValueFromList(imageList, randomizer);
                        cardList[i, j].FaceUp = false;
                  }
            }

            //take the new random arrangement of unique images and randomize positions one 
            //more time by switching around cards in the list
            RandomizeCardList();

            // On the first game the form has not been shown yet, so there is nothing to repaint.
            if (!firstGame)
                  Invalidate();
      }//SetupCardForNewGame

      /// <summary>
      /// This method randomizes the list of cards to further increase the inability to predict
      /// the location of cards.
      /// </summary>
      private void RandomizeCardList()
      {
            Random rand = new Random();

            for (int i = 0; i < DIMENSION_X; i++)
            {
                  for (int j = 0; j < DIMENSION_Y; j++)
                  {
                        // Swaps image indices rather than Card objects, so each card keeps its
                        // computed Location. The pair counts are unchanged.
                        int newXvalue = rand.Next() % DIMENSION_X;
                        int newYvalue = rand.Next() % DIMENSION_Y;

                        int temp = cardList[i,j].ImageListIndex;
                        cardList[i, j].ImageListIndex = cardList[newXvalue,newYvalue].ImageListIndex;
                        cardList[newXvalue,newYvalue].ImageListIndex = temp;
                  }
            }
      }//RandomizeCardList

      /// <summary>
      /// Handle clicks on the start new game menu item.
      /// </summary>
      private void startItem_Click(object sender, System.EventArgs e)
      {
         // Confirmation is asked only while a game is in progress; after a win a new game starts
         // at once.
         if (!gameOver)
         {
            if (MessageBox.Show("Are you sure you want to start a new game?", 
               ConcentrationForm.GAME_NAME, 
               System.Windows.Forms.MessageBoxButtons.YesNo, 
               System.Windows.Forms.MessageBoxIcon.Question,
               System.Windows.Forms.MessageBoxDefaultButton.Button1) ==
               System.Windows.Forms.DialogResult.No)
               return;
         }

         BeginGame(false);
      }

      /// <summary>
      /// Handle clicking the exit game menu item.
      /// </summary>
      private void exitItem_Click(object sender, System.EventArgs e)
      {
         this.Close();
      }

      /// <summary>
      /// Handle clicking the help game menu item.
      /// </summary>
      private void helpItem_Click(object sender, System.EventArgs e)
      {
         Utility.ShowHelp(HELP_ANCHOR);
      }

      /// <summary>
      /// Handle clicking the about game menu item.
      /// </summary>
      private void aboutItem_Click(object sender, System.EventArgs e)
      {
         AboutForm about = new AboutForm();
         Dialogs.ShowDialog(about, this);
      }

      /// <summary>
      /// Handle drawing the play cards.
      /// </summary>
      private void ConcentrationForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
      {
            SolidBrush sb = new SolidBrush(Color.LightGray);
            Pen p = new Pen(Color.Black);

            for (int i = 0; i < DIMENSION_X; i++)
            {
                  for (int j = 0; j < DIMENSION_Y; j++)
                  {
                        cardList[i,j].Draw(e.Graphics, sb, p, imageList);
                  }
            }

            sb.Dispose();
            p.Dispose();
      }

      /// <summary>
      /// Search the collection of card objects and return one that you clicked on.  If no valid 
      /// card was the target of your click, return null.
      /// </summary>
      /// <param name="x">X coordinate of cursor position.</param>
      /// <param name="y">Y coordinate of cursor position.</param>
      /// <returns>Card object.</returns>
      private Card GetCardFromClick(int x, int y)
      {
            //calculate the total amount of space that each rectangle and its margins requires
            int xStep = CARD_WIDTH + displayValues.spaceX;
            int yStep = CARD_HEIGHT + displayValues.spaceY;

            //compute the offset of the first rectangle
            int xValue = x - displayValues.startX;
            int yValue = y - displayValues.startY;

            //return null if the click was on the margins before the first card
            if ((xValue < 0) || (yValue < 0))
                  return null;

            //calculate which rectangle region the click was in
            int rectX = xValue / xStep;
            int rectY = yValue / yStep;

            //return if the click was outside of the normal rectangle area
            if ((rectX < 0) || (rectX >= DIMENSION_X))
                        return null;

            if ((rectY < 0) || (rectY >= DIMENSION_Y))
                  return null;
            
            //return the rectangle if the click was within it
            if ((x > cardList[rectX,rectY].Location.X + CARD_WIDTH) ||
                  (y > cardList[rectX,rectY].Location.Y + CARD_HEIGHT))
            {
                  return null;
            }

            return cardList[rectX,rectY];
      }//GetCardFromClick

      /// <summary>
      /// This method handles the user clicking on a card to turn it over, and starts a new game 
      /// when the user clicks after winning.
      /// </summary>
      private void ConcentrationForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
      {
            // After a win, any tap on the form starts a new game.
            if (gameOver)
            {
                  BeginGame(false);
                  return;
            }
               // Clicks are ignored while a mismatched pair waits to be turned back over.
               if (animationTimer.Enabled)
                        return;

            Card card = GetCardFromClick(e.X, e.Y);
            if ((card != null) && (!card.FaceUp))
            {
                  if (!gameTimer.Enabled)
                        gameTimer.Enabled = true;
                  card.FaceUp = true;

                  if (firstCard == null)
                        firstCard = card;
                  else
                  {
                        // On a mismatch both cards stay face up until animationTimer fires after
                        // 1200 ms. On a match both cards stay face up and the selection is
                        // cleared.
                        if (card.ImageListIndex != firstCard.ImageListIndex)
                        {
                              secondCard = card;
                              animationTimer.Enabled = true;
                              animationTimer.Interval = 1200;
                        }
                        else
                        {
                              firstCard = null;
                              if (CheckWonGame())
                              {
                                 // The winning card is drawn before returning, because the return
                                 // skips the DrawCard at the end of this handler.
                                 DrawCard(card);
                                 gameOver = true;
                                 gameTimer.Enabled = false;
                                 winLabel.Visible = true;
                                 ((MainForm)(parentForm)).HighScoreName = highScoreMgr.ReportScoreTotal(numSeconds,
                                    "You got a best time!",
                                    ((MainForm)(parentForm)).HighScoreName, this);
                                 return;
                              }
                        }
                  }

                  DrawCard(card);
            }//end this was an okay card to flip over
      }//ConcentrationForm_MouseUp

      /// <summary>
      /// This method checks to see if the user successfully matched up all of the cards.  All of the cards
      /// should be face up.
      /// </summary>
      /// <returns>Boolean value.</returns>
      private bool CheckWonGame()
      {
            bool wonGame = true;

            for (int i = 0; i < DIMENSION_X; i++)
            {
                  for (int j = 0; j < DIMENSION_Y; j++)
                  {
                        // The break only leaves the inner loop, but the result is already false
                        // and stays so.
                        if (!cardList[i,j].FaceUp)
                        {
                              wonGame = false;
                              break;
                        }
                  }
            }

            return wonGame;
      }//CheckWonGame

      /// <summary>
      /// Redraw a single card that has been flipped over.
      /// </summary>
      /// <param name="card">Card to redraw.</param>
      private void DrawCard(Card card)
      {
            Graphics g = this.CreateGraphics();
            SolidBrush sb = new SolidBrush(Color.LightGray);
            Pen p = new Pen(Color.Black);
            card.Draw(g, sb, p, imageList);
            g.Dispose();
            sb.Dispose();
            p.Dispose();
      }

      /// <summary>
      /// Handle the animation timer expiring which indicates that the user turned over two cards 
      /// that do not match.  Turn both of them back over.
      /// </summary>
      private void animationTimer_Tick(object sender, System.EventArgs e)
      {
            //when the delay expires turn the cards back over
            if ((animationTimer.Enabled) && (firstCard != null) && (secondCard != null))
	      {
	            firstCard.FaceUp = false;
                  DrawCard(firstCard);
                  secondCard.FaceUp = false;
                  DrawCard(secondCard);
                  animationTimer.Enabled = false;
                  firstCard = null;
                  secondCard = null;
	      }
      }

      /// <summary>
      /// Every time the gameTimer fires a tick, this method is called to increment the time counter.
      /// </summary>
      private void gameTimer_Tick(object sender, System.EventArgs e)
      {
            // The clock stops at 999 seconds to fit the three-digit label.
            if (numSeconds < 999)
            {
                  numSeconds++;
                  timerLabel.Text = numSeconds.ToString();
            }
      }

      /// <summary>
      /// If the game screen changes sizes we need to adjust board layout vales for 
      /// card positions.
      /// </summary>
      private void ConcentrationForm_Resize(object sender, System.EventArgs e)
      {
            SetupBoardForScreenLayout();	
      }

	   private void highScoresItem_Click(object sender, System.EventArgs e)
	   {
	      highScoreMgr.ViewHighScoreList(this);    
	   }

      private void ConcentrationForm_Activated(object sender, System.EventArgs e)
      {
         if (timerRunningWhenDeactivated)
         {
            gameTimer.Enabled = true;
            timerRunningWhenDeactivated = false;
         }
      }

      private void ConcentrationForm_Deactivate(object sender, System.EventArgs e)
      {
         timerRunningWhenDeactivated = false;
         if (gameTimer.Enabled)
         {
            timerRunningWhenDeactivated = true;
            gameTimer.Enabled = false;
         }
      }

	   /// <summary>
	   /// Reached from Closing; answering No cancels the close.
	   /// </summary>
	   private bool ExitGame()
	   {
	      if (MessageBox.Show("Are you sure you want to close this game?", 
	         ConcentrationForm.GAME_NAME, 
	         System.Windows.Forms.MessageBoxButtons.YesNo, 
	         System.Windows.Forms.MessageBoxIcon.Question,
	         System.Windows.Forms.MessageBoxDefaultButton.Button1) ==
	         System.Windows.Forms.DialogResult.No)
	         return false;
	      
	      return true;
	   }

      private void ConcentrationForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
         if (!ExitGame())
            e.Cancel = true;
      }

	}//class ConcentrationForm
}
