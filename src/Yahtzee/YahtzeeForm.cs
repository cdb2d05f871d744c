/*
 * Runs a five-dice scoring game on a single Windows CE form. Each turn the player rolls up to
 * three times, holds dice between rolls, then ticks one of thirteen score boxes. A roll fills a
 * list of frame values for each die, and the animation timer drains one value per tick; only when
 * every list is empty does the roll count advance and holding become possible. Ticking a score box
 * reads the current die values, updates the upper and overall totals, applies the upper and repeat
 * five-of-a-kind bonuses, and saves enough state to undo that one choice. It then either sets up
 * the next turn or ends the game and reports the total to the high score manager, while resizing
 * the form switches the controls between portrait and landscape positions.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;         // use for all windows based screens (title bar)

namespace ZalraNix.Yahtzee
{
	/// <summary>
	/// Game board form for the dice game.
	/// </summary>
	public class YahtzeeForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Used as the window title, as every message box caption and as the game name given to the
		/// high score manager.
		/// </summary>
		private const string GAME_NAME = "Yacht Z";
		private const string HELP_ANCHOR = "yachtz";
		/// <summary>
		/// Once rollCount reaches this, the roll button and the hold boxes are disabled until a
		/// score box is picked.
		/// </summary>
		private const int MAX_ROLLS = 3;
		/// <summary>
		/// Random.Next(6) yields 0 to 5, so die values are stored zero-based and this is both the
		/// face count and the exclusive upper bound.
		/// </summary>
		private const int MAX_DIEVALUE = 6;
		/// <summary>
		/// Three of each face reaches exactly this: 3 + 6 + 9 + 12 + 15 + 18 = 63.
		/// </summary>
		private const int UPPERBONUS_REQ = 63;
		private const int UPPERBONUS_VALUE = 35;
		private const int BONUS_YAHTZEE_VALUE = 100;
		private const int NUM_DICE = 5;
		/// <summary>
		/// Milliseconds between animation frames after the first tick; the first tick of a roll
		/// fires after the 50 ms set in rollButton_Click.
		/// </summary>
		private const int ANIMATION_LENGTH = 200;
		/// <summary>
		/// Frame count for the first unheld die; each further unheld die gets one more frame, so
		/// the dice stop one after another.
		/// </summary>
		private const int START_ANI_FRAMES = 5;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem aboutItem;
		private System.Windows.Forms.CheckBox onesCheckbox;
		private System.Windows.Forms.CheckBox twosCheckbox;
		private System.Windows.Forms.CheckBox threesCheckbox;
		private System.Windows.Forms.CheckBox foursCheckbox;
		private System.Windows.Forms.CheckBox fivesCheckbox;
		private System.Windows.Forms.CheckBox sixesCheckbox;
		private System.Windows.Forms.CheckBox threeOAKCheckbox;
		private System.Windows.Forms.CheckBox fourOAKCheckbox;
		private System.Windows.Forms.CheckBox fullHouseCheckbox;
		private System.Windows.Forms.CheckBox smallStrCheckbox;
		private System.Windows.Forms.CheckBox largeStrCheckbox;
		private System.Windows.Forms.CheckBox chanceCheckbox;
		private System.Windows.Forms.CheckBox yahtzeeCheckbox;
		private System.Windows.Forms.Button rollButton;
		private System.Windows.Forms.Label onesScore;
		private System.Windows.Forms.Label twosScore;
		private System.Windows.Forms.Label threesScore;
		private System.Windows.Forms.Label foursScore;
		private System.Windows.Forms.Label fivesScore;
		private System.Windows.Forms.Label sixesScore;
		private System.Windows.Forms.Label threeOAKScore;
		private System.Windows.Forms.Label fourOAKScore;
		private System.Windows.Forms.Label fullHouseScore;
		private System.Windows.Forms.Label smallStrScore;
		private System.Windows.Forms.Label largeStrScore;
		private System.Windows.Forms.Label chanceScore;
		private System.Windows.Forms.Label yahtzeeScore;
		private System.Windows.Forms.Label labelTotal;
		private System.Windows.Forms.Label labelOverallTotal;
		private System.Windows.Forms.MenuItem startItem;
		private System.Windows.Forms.PictureBox die1;
		private System.Windows.Forms.PictureBox die2;
		private System.Windows.Forms.PictureBox die3;
		private System.Windows.Forms.PictureBox die4;
		private System.Windows.Forms.PictureBox die5;
		private System.Windows.Forms.Label upperScore;
		private System.Windows.Forms.Label overallScore;
		private System.Windows.Forms.ImageList dieImageList;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.CheckBox die1CheckBox;
		private System.Windows.Forms.CheckBox die2CheckBox;
		private System.Windows.Forms.CheckBox die3CheckBox;
		private System.Windows.Forms.CheckBox die4CheckBox;
		private System.Windows.Forms.CheckBox die5CheckBox;
		private System.Windows.Forms.MenuItem helpItem;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.MenuItem highScoresItem;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label upperBonus;
		/// <summary>
		/// While enabled, a roll is still animating, and score clicks, die clicks and the final
		/// roll count all wait for it to stop.
		/// </summary>
		private System.Windows.Forms.Timer animationTimer;
		private System.Windows.Forms.MenuItem undoItem;

		/// <summary>
		/// Rolls used this turn, from 0 to MAX_ROLLS; zero means the dice still hold the previous
		/// turn's values and may not be scored.
		/// </summary>
		private int rollCount;
		private bool gameOver;
		/// <summary>
		/// Once true, CheckForUpperBonus does no work, whether the bonus was granted or the six
		/// upper boxes were filled without it.
		/// </summary>
		private bool evaluatedUpperBonus;
		private int upperTotal;
		private int overallTotal;
		/// <summary>
		/// Counts five-of-a-kinds scored in the five-of-a-kind box or as bonuses; it must be above
		/// zero before a later five-of-a-kind earns the 100-point bonus.
		/// </summary>
		private int yahtzeeCount;
		private HighScoreMgr highScoreMgr;
		private System.Windows.Forms.Form parentForm;
		private Utility.ScreenMode screenMode;
		/// <summary>
		/// Set on deactivation when a roll was animating, so activation can resume it.
		/// </summary>
		private bool timerRunningWhenDeactivated;
		/// <summary>
		/// True only between a score selection and the next roll; the menu popup copies it onto the
		/// undo item.
		/// </summary>
		private bool undoEnabled;
		/// <summary>
		/// Lets undo take back the 35 points only when this very selection crossed the 63-point
		/// line.
		/// </summary>
		private bool justAwardedUpperBonus;
		private bool prevEvaluatedUpperBonusState;
		private bool awardedYahtzeeBonus;
		
		/// <summary>
		/// Index into scoreList of the last ticked box, or -1 after a new game so undo does
		/// nothing.
		/// </summary>
		private int lastSelectedScore;
		private int rollCountWhenSelectionWasMade;
		private int lastPointsAwarded;

        /// <summary>
        /// diceList and animationList share indices 0 to 4, one entry per die; each animationList
        /// entry is an ArrayList of pending zero-based values.
        /// </summary>
        private System.Collections.ArrayList diceList = null;
        private System.Collections.ArrayList scoreList = null;
        private System.Collections.ArrayList animationList = null;

		/// <summary>
		/// This class just encapsulates some of the info needed for each result check box.
		/// </summary>
		private class Score
		{
			public CheckBox scoreCheckBox;
			public Label scoreLabel;
			/// <summary>
			/// Chooses which branch of GetPointValueForTurn scores the box.
			/// </summary>
			public enum ScoreType
			{
				SCORE_NUMBER,
				SCORE_3OFAKIND,
				SCORE_4OFAKIND,
				SCORE_FULLHOUSE,
				SCORE_CHANCE,
				SCORE_YAHTZEE,
				SCORE_SMALL_STRAIGHT,
				SCORE_LARGE_STRAIGHT
			};
			public ScoreType Type;
			/// <summary>
			/// Face value 1 to 6 for the six upper boxes; -1 for the others, where it is not read.
			/// </summary>
			public int ScoreTypeValue;
			public Label ScoreLabel
			{
				get
				{
					return scoreLabel;
				}
			}
			public Score( CheckBox box, Label text, ScoreType type, int val )
			{
				scoreCheckBox = box;
				scoreLabel = text;
				Type = type;
				ScoreTypeValue = val;
			}
		};
		
		/// <summary>
		/// This class just encapsulates some of the info need for each die.
		/// </summary>
		private class Die
		{
			public PictureBox dieImage;
			public CheckBox dieCheckBox;
			/// <summary>
			/// -1 means not rolled yet, which UpdateDieImages shows as image 0; 0 to 5 stand for
			/// faces one to six.
			/// </summary>
			int val = -1;
			public int DieValue 
			{
				get 
				{
					return val;
				}
				set 
				{
					val = value;
				}
			}
			
			/// <summary>
			/// Held dice are skipped when the roll button builds animation frames, so their values
			/// carry over to the next roll.
			/// </summary>
			public bool DieChecked
			{
				get 
				{
					return dieCheckBox.Checked;
				}
				set
				{
					dieCheckBox.Checked = value;
				}
			}
			
			public Die(PictureBox picture, CheckBox check)
			{
				dieImage = picture;
				dieCheckBox = check;
			}
		};

		public YahtzeeForm(Form parent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// overall game stuf
			parentForm = parent;
			timerRunningWhenDeactivated = false;
			// NOT_SET matches neither branch guard in SetupBoardForScreenLayout, so the first call
			// always lays out the board.
			screenMode = Utility.ScreenMode.NOT_SET;
			// InitControls must run before layout and BeginGame, since both iterate diceList and
			// scoreList, which it creates.
			InitControls();
			SetupBoardForScreenLayout();
			BeginGame();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(YahtzeeForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.startItem = new System.Windows.Forms.MenuItem();
			this.highScoresItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.onesCheckbox = new System.Windows.Forms.CheckBox();
			this.twosCheckbox = new System.Windows.Forms.CheckBox();
			this.threesCheckbox = new System.Windows.Forms.CheckBox();
			this.foursCheckbox = new System.Windows.Forms.CheckBox();
			this.fivesCheckbox = new System.Windows.Forms.CheckBox();
			this.sixesCheckbox = new System.Windows.Forms.CheckBox();
			this.threeOAKCheckbox = new System.Windows.Forms.CheckBox();
			this.fourOAKCheckbox = new System.Windows.Forms.CheckBox();
			this.fullHouseCheckbox = new System.Windows.Forms.CheckBox();
			this.smallStrCheckbox = new System.Windows.Forms.CheckBox();
			this.largeStrCheckbox = new System.Windows.Forms.CheckBox();
			this.chanceCheckbox = new System.Windows.Forms.CheckBox();
			this.yahtzeeCheckbox = new System.Windows.Forms.CheckBox();
			this.rollButton = new System.Windows.Forms.Button();
			this.onesScore = new System.Windows.Forms.Label();
			this.twosScore = new System.Windows.Forms.Label();
			this.threesScore = new System.Windows.Forms.Label();
			this.foursScore = new System.Windows.Forms.Label();
			this.fivesScore = new System.Windows.Forms.Label();
			this.sixesScore = new System.Windows.Forms.Label();
			this.threeOAKScore = new System.Windows.Forms.Label();
			this.fourOAKScore = new System.Windows.Forms.Label();
			this.fullHouseScore = new System.Windows.Forms.Label();
			this.smallStrScore = new System.Windows.Forms.Label();
			this.largeStrScore = new System.Windows.Forms.Label();
			this.chanceScore = new System.Windows.Forms.Label();
			this.yahtzeeScore = new System.Windows.Forms.Label();
			this.die1 = new System.Windows.Forms.PictureBox();
			this.dieImageList = new System.Windows.Forms.ImageList();
			this.die2 = new System.Windows.Forms.PictureBox();
			this.die3 = new System.Windows.Forms.PictureBox();
			this.die4 = new System.Windows.Forms.PictureBox();
			this.die5 = new System.Windows.Forms.PictureBox();
			this.die1CheckBox = new System.Windows.Forms.CheckBox();
			this.die2CheckBox = new System.Windows.Forms.CheckBox();
			this.die3CheckBox = new System.Windows.Forms.CheckBox();
			this.die4CheckBox = new System.Windows.Forms.CheckBox();
			this.die5CheckBox = new System.Windows.Forms.CheckBox();
			this.labelTotal = new System.Windows.Forms.Label();
			this.upperScore = new System.Windows.Forms.Label();
			this.labelOverallTotal = new System.Windows.Forms.Label();
			this.overallScore = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.upperBonus = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.animationTimer = new System.Windows.Forms.Timer();
			this.undoItem = new System.Windows.Forms.MenuItem();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.startItem);
			this.menuItem1.MenuItems.Add(this.highScoresItem);
			this.menuItem1.MenuItems.Add(this.undoItem);
			this.menuItem1.MenuItems.Add(this.exitItem);
			this.menuItem1.MenuItems.Add(this.menuItem3);
			this.menuItem1.MenuItems.Add(this.helpItem);
			this.menuItem1.MenuItems.Add(this.aboutItem);
			this.menuItem1.Text = "Game";
			this.menuItem1.Popup += new System.EventHandler(this.menuItem1_Popup);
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
			// onesCheckbox
			// 
			this.onesCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.onesCheckbox.Location = new System.Drawing.Point(4, 2);
			this.onesCheckbox.Size = new System.Drawing.Size(62, 20);
			this.onesCheckbox.Text = "Ones";
			// 
			// twosCheckbox
			// 
			this.twosCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.twosCheckbox.Location = new System.Drawing.Point(4, 20);
			this.twosCheckbox.Size = new System.Drawing.Size(62, 20);
			this.twosCheckbox.Text = "Twos";
			// 
			// threesCheckbox
			// 
			this.threesCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.threesCheckbox.Location = new System.Drawing.Point(4, 38);
			this.threesCheckbox.Size = new System.Drawing.Size(62, 20);
			this.threesCheckbox.Text = "Threes";
			// 
			// foursCheckbox
			// 
			this.foursCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.foursCheckbox.Location = new System.Drawing.Point(4, 56);
			this.foursCheckbox.Size = new System.Drawing.Size(62, 20);
			this.foursCheckbox.Text = "Fours";
			// 
			// fivesCheckbox
			// 
			this.fivesCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.fivesCheckbox.Location = new System.Drawing.Point(4, 74);
			this.fivesCheckbox.Size = new System.Drawing.Size(62, 20);
			this.fivesCheckbox.Text = "Fives";
			// 
			// sixesCheckbox
			// 
			this.sixesCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.sixesCheckbox.Location = new System.Drawing.Point(4, 92);
			this.sixesCheckbox.Size = new System.Drawing.Size(62, 20);
			this.sixesCheckbox.Text = "Sixes";
			// 
			// threeOAKCheckbox
			// 
			this.threeOAKCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.threeOAKCheckbox.Location = new System.Drawing.Point(110, 2);
			this.threeOAKCheckbox.Size = new System.Drawing.Size(90, 20);
			this.threeOAKCheckbox.Text = "3 of a Kind";
			// 
			// fourOAKCheckbox
			// 
			this.fourOAKCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.fourOAKCheckbox.Location = new System.Drawing.Point(110, 20);
			this.fourOAKCheckbox.Size = new System.Drawing.Size(90, 20);
			this.fourOAKCheckbox.Text = "4 of a Kind";
			// 
			// fullHouseCheckbox
			// 
			this.fullHouseCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.fullHouseCheckbox.Location = new System.Drawing.Point(110, 38);
			this.fullHouseCheckbox.Size = new System.Drawing.Size(90, 20);
			this.fullHouseCheckbox.Text = "Full House";
			// 
			// smallStrCheckbox
			// 
			this.smallStrCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.smallStrCheckbox.Location = new System.Drawing.Point(110, 56);
			this.smallStrCheckbox.Size = new System.Drawing.Size(90, 20);
			this.smallStrCheckbox.Text = "Small Str.";
			// 
			// largeStrCheckbox
			// 
			this.largeStrCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.largeStrCheckbox.Location = new System.Drawing.Point(110, 74);
			this.largeStrCheckbox.Size = new System.Drawing.Size(90, 20);
			this.largeStrCheckbox.Text = "Large Str.";
			// 
			// chanceCheckbox
			// 
			this.chanceCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.chanceCheckbox.Location = new System.Drawing.Point(110, 92);
			this.chanceCheckbox.Size = new System.Drawing.Size(90, 20);
			this.chanceCheckbox.Text = "Chance";
			// 
			// yahtzeeCheckbox
			// 
			this.yahtzeeCheckbox.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.yahtzeeCheckbox.Location = new System.Drawing.Point(110, 110);
			this.yahtzeeCheckbox.Size = new System.Drawing.Size(90, 20);
			this.yahtzeeCheckbox.Text = "Yacht Z";
			// 
			// rollButton
			// 
			this.rollButton.Font = new System.Drawing.Font("Comic Sans MS", 11.25F, System.Drawing.FontStyle.Bold);
			this.rollButton.Location = new System.Drawing.Point(240, 144);
			this.rollButton.Size = new System.Drawing.Size(70, 40);
			this.rollButton.Text = "Roll";
			this.rollButton.Click += new System.EventHandler(this.rollButton_Click);
			// 
			// onesScore
			// 
			this.onesScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.onesScore.Location = new System.Drawing.Point(75, 5);
			this.onesScore.Size = new System.Drawing.Size(24, 20);
			this.onesScore.Text = "88";
			// 
			// twosScore
			// 
			this.twosScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.twosScore.Location = new System.Drawing.Point(75, 23);
			this.twosScore.Size = new System.Drawing.Size(24, 20);
			this.twosScore.Text = "88";
			// 
			// threesScore
			// 
			this.threesScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.threesScore.Location = new System.Drawing.Point(75, 41);
			this.threesScore.Size = new System.Drawing.Size(24, 20);
			this.threesScore.Text = "88";
			// 
			// foursScore
			// 
			this.foursScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.foursScore.Location = new System.Drawing.Point(75, 60);
			this.foursScore.Size = new System.Drawing.Size(24, 20);
			this.foursScore.Text = "88";
			// 
			// fivesScore
			// 
			this.fivesScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.fivesScore.Location = new System.Drawing.Point(75, 77);
			this.fivesScore.Size = new System.Drawing.Size(24, 20);
			this.fivesScore.Text = "88";
			// 
			// sixesScore
			// 
			this.sixesScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.sixesScore.Location = new System.Drawing.Point(75, 94);
			this.sixesScore.Size = new System.Drawing.Size(24, 20);
			this.sixesScore.Text = "88";
			// 
			// threeOAKScore
			// 
			this.threeOAKScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.threeOAKScore.Location = new System.Drawing.Point(202, 4);
			this.threeOAKScore.Size = new System.Drawing.Size(24, 20);
			this.threeOAKScore.Text = "88";
			// 
			// fourOAKScore
			// 
			this.fourOAKScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.fourOAKScore.Location = new System.Drawing.Point(202, 22);
			this.fourOAKScore.Size = new System.Drawing.Size(24, 20);
			this.fourOAKScore.Text = "88";
			// 
			// fullHouseScore
			// 
			this.fullHouseScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.fullHouseScore.Location = new System.Drawing.Point(202, 40);
			this.fullHouseScore.Size = new System.Drawing.Size(24, 20);
			this.fullHouseScore.Text = "88";
			// 
			// smallStrScore
			// 
			this.smallStrScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.smallStrScore.Location = new System.Drawing.Point(202, 58);
			this.smallStrScore.Size = new System.Drawing.Size(24, 20);
			this.smallStrScore.Text = "88";
			// 
			// largeStrScore
			// 
			this.largeStrScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.largeStrScore.Location = new System.Drawing.Point(202, 76);
			this.largeStrScore.Size = new System.Drawing.Size(24, 20);
			this.largeStrScore.Text = "88";
			// 
			// chanceScore
			// 
			this.chanceScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.chanceScore.Location = new System.Drawing.Point(202, 94);
			this.chanceScore.Size = new System.Drawing.Size(24, 20);
			this.chanceScore.Text = "88";
			// 
			// yahtzeeScore
			// 
			this.yahtzeeScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.yahtzeeScore.Location = new System.Drawing.Point(202, 112);
			this.yahtzeeScore.Size = new System.Drawing.Size(24, 20);
			this.yahtzeeScore.Text = "88";
			// 
			// die1
			// 
			this.die1.Image = ((System.Drawing.Image)(resources.GetObject("die1.Image")));
			this.die1.Location = new System.Drawing.Point(6, 154);
			this.die1.Size = new System.Drawing.Size(32, 32);
			// 
			// dieImageList
			// 
			this.dieImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.dieImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.dieImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.dieImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.dieImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.dieImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
			this.dieImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
			this.dieImageList.ImageSize = new System.Drawing.Size(32, 32);
			// 
			// die2
			// 
			this.die2.Image = ((System.Drawing.Image)(resources.GetObject("die2.Image")));
			this.die2.Location = new System.Drawing.Point(46, 154);
			this.die2.Size = new System.Drawing.Size(32, 32);
			// 
			// die3
			// 
			this.die3.Image = ((System.Drawing.Image)(resources.GetObject("die3.Image")));
			this.die3.Location = new System.Drawing.Point(86, 154);
			this.die3.Size = new System.Drawing.Size(32, 32);
			// 
			// die4
			// 
			this.die4.Image = ((System.Drawing.Image)(resources.GetObject("die4.Image")));
			this.die4.Location = new System.Drawing.Point(126, 154);
			this.die4.Size = new System.Drawing.Size(32, 32);
			// 
			// die5
			// 
			this.die5.Image = ((System.Drawing.Image)(resources.GetObject("die5.Image")));
			this.die5.Location = new System.Drawing.Point(166, 154);
			this.die5.Size = new System.Drawing.Size(32, 32);
			// 
			// die1CheckBox
			// 
			this.die1CheckBox.Location = new System.Drawing.Point(14, 136);
			this.die1CheckBox.Size = new System.Drawing.Size(16, 16);
			// 
			// die2CheckBox
			// 
			this.die2CheckBox.Location = new System.Drawing.Point(54, 136);
			this.die2CheckBox.Size = new System.Drawing.Size(16, 16);
			// 
			// die3CheckBox
			// 
			this.die3CheckBox.Location = new System.Drawing.Point(94, 136);
			this.die3CheckBox.Size = new System.Drawing.Size(16, 16);
			// 
			// die4CheckBox
			// 
			this.die4CheckBox.Location = new System.Drawing.Point(134, 136);
			this.die4CheckBox.Size = new System.Drawing.Size(16, 16);
			// 
			// die5CheckBox
			// 
			this.die5CheckBox.Location = new System.Drawing.Point(174, 136);
			this.die5CheckBox.Size = new System.Drawing.Size(16, 16);
			// 
			// labelTotal
			// 
			this.labelTotal.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.labelTotal.Location = new System.Drawing.Point(231, 80);
			this.labelTotal.Size = new System.Drawing.Size(84, 16);
			this.labelTotal.Text = "Upper Total";
			// 
			// upperScore
			// 
			this.upperScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.upperScore.Location = new System.Drawing.Point(253, 24);
			this.upperScore.Size = new System.Drawing.Size(32, 16);
			this.upperScore.Text = "888";
			// 
			// labelOverallTotal
			// 
			this.labelOverallTotal.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.labelOverallTotal.Location = new System.Drawing.Point(231, 8);
			this.labelOverallTotal.Size = new System.Drawing.Size(76, 16);
			this.labelOverallTotal.Text = "Overall Total";
			// 
			// overallScore
			// 
			this.overallScore.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.overallScore.Location = new System.Drawing.Point(253, 96);
			this.overallScore.Size = new System.Drawing.Size(32, 16);
			this.overallScore.Text = "888";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(100, 6);
			this.pictureBox1.Size = new System.Drawing.Size(8, 112);
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(0, 130);
			this.pictureBox3.Size = new System.Drawing.Size(230, 6);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(231, 43);
			this.label1.Size = new System.Drawing.Size(82, 16);
			this.label1.Text = "Upper Bonus";
			// 
			// upperBonus
			// 
			this.upperBonus.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.upperBonus.Location = new System.Drawing.Point(253, 59);
			this.upperBonus.Size = new System.Drawing.Size(32, 16);
			this.upperBonus.Text = "888";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(224, 8);
			this.pictureBox2.Size = new System.Drawing.Size(8, 112);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Comic Sans MS", 8.25F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(2, 112);
			this.label2.Size = new System.Drawing.Size(86, 14);
			this.label2.Text = "(63+ for bonus)";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(203, 136);
			this.label14.Size = new System.Drawing.Size(30, 20);
			this.label14.Text = "Hold";
			// 
			// animationTimer
			// 
			this.animationTimer.Interval = 50;
			this.animationTimer.Tick += new System.EventHandler(this.animationTimer_Tick);
			// 
			// undoItem
			// 
			this.undoItem.Text = "Undo Selection";
			this.undoItem.Click += new System.EventHandler(this.undoItem_Click);
			// 
			// YahtzeeForm
			// 
			this.ClientSize = new System.Drawing.Size(319, 191);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.die1CheckBox);
			this.Controls.Add(this.die1);
			this.Controls.Add(this.onesScore);
			this.Controls.Add(this.rollButton);
			this.Controls.Add(this.onesCheckbox);
			this.Controls.Add(this.twosCheckbox);
			this.Controls.Add(this.threesCheckbox);
			this.Controls.Add(this.foursCheckbox);
			this.Controls.Add(this.fivesCheckbox);
			this.Controls.Add(this.sixesCheckbox);
			this.Controls.Add(this.twosScore);
			this.Controls.Add(this.threesScore);
			this.Controls.Add(this.foursScore);
			this.Controls.Add(this.fivesScore);
			this.Controls.Add(this.sixesScore);
			this.Controls.Add(this.threeOAKScore);
			this.Controls.Add(this.fourOAKScore);
			this.Controls.Add(this.fullHouseScore);
			this.Controls.Add(this.smallStrScore);
			this.Controls.Add(this.largeStrScore);
			this.Controls.Add(this.chanceScore);
			this.Controls.Add(this.yahtzeeScore);
			this.Controls.Add(this.die2);
			this.Controls.Add(this.die3);
			this.Controls.Add(this.die4);
			this.Controls.Add(this.die5);
			this.Controls.Add(this.die2CheckBox);
			this.Controls.Add(this.die3CheckBox);
			this.Controls.Add(this.die4CheckBox);
			this.Controls.Add(this.die5CheckBox);
			this.Controls.Add(this.upperScore);
			this.Controls.Add(this.overallScore);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.upperBonus);
			this.Controls.Add(this.labelTotal);
			this.Controls.Add(this.labelOverallTotal);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.threeOAKCheckbox);
			this.Controls.Add(this.fourOAKCheckbox);
			this.Controls.Add(this.fullHouseCheckbox);
			this.Controls.Add(this.smallStrCheckbox);
			this.Controls.Add(this.largeStrCheckbox);
			this.Controls.Add(this.chanceCheckbox);
			this.Controls.Add(this.yahtzeeCheckbox);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.pictureBox2);
			this.Menu = this.mainMenu1;
			this.Text = GAME_NAME;
			this.Resize += new System.EventHandler(this.YahtzeeForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.YahtzeeForm_Closing);
			this.Activated += new System.EventHandler(this.YahtzeeForm_Activated);
			this.Deactivate += new System.EventHandler(this.YahtzeeForm_Deactivate);
		}
		#endregion

		#region Initializers
		/// <summary>
		/// Binds each die image and score box to shared click handlers and builds the lists that
		/// tie every control to its game data.
		/// </summary>
		private void InitControls() {
			
			// do die stuff
			die1.Click += new EventHandler(die_Click);
			die2.Click += new EventHandler(die_Click);
			die3.Click += new EventHandler(die_Click);
			die4.Click += new EventHandler(die_Click);
			die5.Click += new EventHandler(die_Click);
			diceList = new ArrayList(NUM_DICE);
			diceList.Add( new Die( die1, die1CheckBox ) );
			diceList.Add( new Die( die2, die2CheckBox ) );
			diceList.Add( new Die( die3, die3CheckBox ) );
			diceList.Add( new Die( die4, die4CheckBox ) );
			diceList.Add( new Die( die5, die5CheckBox ) );
			
			// create high score manager
			highScoreMgr = new HighScoreMgr(true, GAME_NAME, "{0}", 
				"Yacht Z High Scores" );

			// do score checkbox content
			onesCheckbox.Click += new EventHandler(checkBox_Click);
			twosCheckbox.Click += new EventHandler(checkBox_Click);
			threesCheckbox.Click += new EventHandler(checkBox_Click);
			foursCheckbox.Click += new EventHandler(checkBox_Click);
			fivesCheckbox.Click += new EventHandler(checkBox_Click);
			sixesCheckbox.Click += new EventHandler(checkBox_Click);
			threeOAKCheckbox.Click += new EventHandler(checkBox_Click);
			fourOAKCheckbox.Click += new EventHandler(checkBox_Click);
			fullHouseCheckbox.Click += new EventHandler(checkBox_Click);
			smallStrCheckbox.Click += new EventHandler(checkBox_Click);
			largeStrCheckbox.Click += new EventHandler(checkBox_Click);
			chanceCheckbox.Click += new EventHandler(checkBox_Click);
			yahtzeeCheckbox.Click += new EventHandler(checkBox_Click);
			// Order matters: the six upper boxes take indices 0 to 5, and GetScoreTypeFromCheckBox
			// returns positions in this list.
			scoreList = new ArrayList(13);
			scoreList.Add( new Score( onesCheckbox,
				onesScore, Score.ScoreType.SCORE_NUMBER, 1 ) );
			scoreList.Add( new Score( twosCheckbox,
				twosScore, Score.ScoreType.SCORE_NUMBER, 2 ) );
			scoreList.Add( new Score( threesCheckbox,
				threesScore, Score.ScoreType.SCORE_NUMBER, 3 ) );
			scoreList.Add( new Score( foursCheckbox,
				foursScore, Score.ScoreType.SCORE_NUMBER, 4 ) );
			scoreList.Add( new Score( fivesCheckbox,
				fivesScore, Score.ScoreType.SCORE_NUMBER, 5 ) );
			scoreList.Add( new Score( sixesCheckbox,
				sixesScore, Score.ScoreType.SCORE_NUMBER, 6 ) );
			scoreList.Add( new Score( threeOAKCheckbox,
				threeOAKScore, Score.ScoreType.SCORE_3OFAKIND, -1 ) );
			scoreList.Add( new Score( fourOAKCheckbox,
				fourOAKScore, Score.ScoreType.SCORE_4OFAKIND, -1 ) );
			scoreList.Add( new Score( fullHouseCheckbox,
				fullHouseScore, Score.ScoreType.SCORE_FULLHOUSE, -1 ) );
			scoreList.Add( new Score( smallStrCheckbox,
				smallStrScore, Score.ScoreType.SCORE_SMALL_STRAIGHT, -1 ) );
			scoreList.Add( new Score( largeStrCheckbox,
				largeStrScore, Score.ScoreType.SCORE_LARGE_STRAIGHT, -1 ) );
			scoreList.Add( new Score( chanceCheckbox,
				chanceScore, Score.ScoreType.SCORE_CHANCE, -1 ) );
			scoreList.Add( new Score( yahtzeeCheckbox,
				yahtzeeScore, Score.ScoreType.SCORE_YAHTZEE, -1 ) );

			// these are for the animation of dice
			animationList = new ArrayList();
			// The five animation lists are made once and reused; ResetAnimationLists empties them
			// at the start of each roll.
			for(int i = 0; i < NUM_DICE; i++ ) {
				ArrayList newList = new ArrayList();
				animationList.Add(newList);
			}
		}

		/// <summary>
		/// Repositions every control for the current orientation, doing work only when the
		/// orientation differs from the last one applied, so repeated Resize events cost nothing.
		/// </summary>
		private void SetupBoardForScreenLayout() {
			System.Resources.ResourceManager resources = new
				System.Resources.ResourceManager(typeof(YahtzeeForm));
			if( Utility.GetIsPortraitMode() && 
				screenMode != Utility.ScreenMode.PORTRAIT ) {
				onesCheckbox.Bounds = new Rectangle( 5, 2, 62, 20 );
				twosCheckbox.Bounds = new Rectangle( 5, 20, 62, 20 );
				threesCheckbox.Bounds = new Rectangle( 5, 38, 62, 20 );
				foursCheckbox.Bounds = new Rectangle( 5, 56, 62, 20 );
				fivesCheckbox.Bounds = new Rectangle( 5, 74, 62, 20 );
				sixesCheckbox.Bounds = new Rectangle( 5, 92, 62, 20 );
				threeOAKCheckbox.Bounds = new Rectangle( 114, 2, 90, 20 );
				fourOAKCheckbox.Location = new Point( 114, 20 );
				fullHouseCheckbox.Location = new Point( 114, 38 );
				smallStrCheckbox.Location = new Point( 114, 56 );
				largeStrCheckbox.Location = new Point( 114, 74 );
				chanceCheckbox.Location = new Point( 114, 92 );
				yahtzeeCheckbox.Location = new Point( 114, 110 );
				rollButton.Font = new Font("Comic Sans MS", 12F,
					System.Drawing.FontStyle.Bold);
				rollButton.Location = new Point( 151, 152 );
				rollButton.Size = new Size( 72, 40 );
				onesScore.Bounds = new Rectangle( 71, 3, 32, 20 );
				twosScore.Bounds = new Rectangle( 71, 21, 32, 20 );
				threesScore.Bounds = new Rectangle( 71, 39, 32, 20 );
				foursScore.Bounds = new Rectangle( 71, 58, 32, 20 );
				fivesScore.Bounds = new Rectangle( 71, 75, 32, 20 );
				sixesScore.Bounds = new Rectangle( 71, 94, 32, 20 );
				threeOAKScore.Bounds = new Rectangle( 208, 4, 32, 20 );
				fourOAKScore.Bounds = new Rectangle( 208, 22, 32, 20 );
				fullHouseScore.Bounds = new Rectangle( 208, 40, 32, 20 );
				smallStrScore.Bounds = new Rectangle( 208, 57, 32, 20 );
				largeStrScore.Bounds = new Rectangle( 208, 75, 32, 20 );
				chanceScore.Bounds = new Rectangle( 208, 93, 32, 20 );
				yahtzeeScore.Bounds = new Rectangle( 208, 111, 32, 20 );

				// Reloading the design-time die images is undone a moment later by
				// UpdateDieImages, which puts back the faces for the current values.
				die1.Image = ((System.Drawing.Image)(resources.GetObject(
					"die1.Image")));
				die1.Location = new Point( 45, 232 );
				die1.Size = new Size( 32, 32 );
				die2.Image = ((System.Drawing.Image)(resources.GetObject(
					"die2.Image")));
				die2.Location = new Point( 85, 232 );
				die3.Image = ((System.Drawing.Image)(resources.GetObject(
					"die3.Image")));
				die3.Location = new Point( 125, 232 );
				die4.Image = ((System.Drawing.Image)(resources.GetObject(
					"die4.Image")));
				die4.Location = new Point( 165, 232 );
				die5.Image = ((System.Drawing.Image)(resources.GetObject(
					"die5.Image")));
				die5.Location = new Point( 205, 232 );
				die1CheckBox.Bounds = new Rectangle( 55, 211, 16, 20 );
				die2CheckBox.Bounds = new Rectangle( 95, 211, 16, 20 );
				die3CheckBox.Bounds = new Rectangle( 135, 211, 16, 20 );
				die4CheckBox.Bounds = new Rectangle( 174, 211, 16, 20 );
				die5CheckBox.Bounds = new Rectangle( 214, 211, 16, 20 );
				label14.Bounds = new Rectangle( 6, 215, 32, 20 );

				labelTotal.Bounds = new Rectangle( 8, 140, 84, 20 );
				upperScore.Bounds = new Rectangle( 96, 139, 32, 20 );
				labelOverallTotal.Bounds = new Rectangle( 8, 184, 84, 20 );
				overallScore.Bounds = new Rectangle( 96, 184, 32, 20 );
				pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject(
					"pictureBox1.Image")));
				pictureBox1.Bounds = new Rectangle( 101, 5, 8, 126 );
				pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject(
					"pictureBox3.Image")));
				pictureBox2.Bounds = new Rectangle( 5, 132, 230, 6 );
				pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject(
					"pictureBox3.Image")));
				pictureBox3.Bounds = new Rectangle( 6, 205, 230, 6 );
				label1.Font = new System.Drawing.Font("Comic Sans MS", 9F,
					System.Drawing.FontStyle.Bold);
				label1.Bounds = new Rectangle( 8, 158, 84, 20 );
				upperBonus.Bounds = new Rectangle( 96, 158, 32, 20 );

				label2.Font = new Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular );
				label2.Bounds = new Rectangle( 0, 114, 94, 20 );

				UpdateDieImages();
				// Recording the mode here is what stops the next Resize in the same orientation
				// from laying the board out again.
				screenMode = Utility.ScreenMode.PORTRAIT;
			} else if( ! Utility.GetIsPortraitMode() &&
				screenMode != Utility.ScreenMode.LANDSCAPE ) {
				onesCheckbox.Bounds = new Rectangle( 4, 2, 62, 20 );
				twosCheckbox.Bounds = new Rectangle( 4, 20, 62, 20 );
				threesCheckbox.Bounds = new Rectangle( 4, 38, 62, 20 );
				foursCheckbox.Bounds = new Rectangle( 4, 56, 62, 20 );
				fivesCheckbox.Bounds = new Rectangle( 4, 74, 62, 20 );
				sixesCheckbox.Bounds = new Rectangle( 4, 92, 62, 20 );
				threeOAKCheckbox.Bounds = new Rectangle( 110, 2, 90, 20 );
				fourOAKCheckbox.Location = new Point( 110, 20 );
				fullHouseCheckbox.Location = new Point( 110, 38 );
				smallStrCheckbox.Location = new Point( 110, 56 );
				largeStrCheckbox.Location = new Point( 110, 74 );
				chanceCheckbox.Location = new Point( 110, 92 );
				yahtzeeCheckbox.Location = new Point( 110, 110 );
				rollButton.Font = new Font("Comic Sans MS", 11.25F,
					System.Drawing.FontStyle.Bold);
				rollButton.Bounds = new Rectangle( 240, 144, 70, 40 );
				onesScore.Bounds = new Rectangle( 75, 5, 24, 20 );
				twosScore.Bounds = new Rectangle( 75, 23, 24, 20 );
				threesScore.Bounds = new Rectangle( 75, 41, 24, 20 );
				foursScore.Bounds = new Rectangle( 75, 60, 24, 20 );
				fivesScore.Bounds = new Rectangle( 75, 77, 24, 20 );
				sixesScore.Bounds = new Rectangle( 75, 94, 24, 20 );
				threeOAKScore.Bounds = new Rectangle( 202, 4, 24, 20 );
				fourOAKScore.Bounds = new Rectangle( 202, 22, 24, 20 );
				fullHouseScore.Bounds = new Rectangle( 202, 40, 24, 20 );
				smallStrScore.Bounds = new Rectangle( 202, 58, 24, 20 );
				largeStrScore.Bounds = new Rectangle( 202, 76, 24, 20 );
				chanceScore.Bounds = new Rectangle( 202, 94, 24, 20 );
				yahtzeeScore.Bounds = new Rectangle( 202, 112, 24, 20 );

				die1.Image = ((System.Drawing.Image)(resources.GetObject(
					"die1.Image")));
				die1.Bounds = new Rectangle( 6, 154, 32, 32 );
				die2.Image = ((System.Drawing.Image)(resources.GetObject(
					"die2.Image")));
				die2.Bounds = new Rectangle( 46, 154, 32, 32 );
				die3.Image = ((System.Drawing.Image)(resources.GetObject(
					"die3.Image")));
				die3.Bounds = new Rectangle( 86, 154, 32, 32 );
				die4.Image = ((System.Drawing.Image)(resources.GetObject(
					"die4.Image")));
				die4.Bounds = new Rectangle( 126, 154, 32, 32 );
				die5.Image = ((System.Drawing.Image)(resources.GetObject(
					"die5.Image")));
				die5.Bounds = new Rectangle( 166, 154, 32, 32 );
				die1CheckBox.Bounds = new Rectangle( 14, 136, 16, 16 );
				die2CheckBox.Bounds = new Rectangle( 54, 136, 16, 16 );
				die3CheckBox.Bounds = new Rectangle( 94, 136, 16, 16 );
				die4CheckBox.Bounds = new Rectangle( 134, 136, 16, 16 );
				die5CheckBox.Bounds = new Rectangle( 174, 136, 16, 16 );

				labelTotal.Bounds = new Rectangle( 231, 8, 84, 16 );
				upperScore.Bounds = new Rectangle( 253, 24, 32, 16 );
				labelOverallTotal.Bounds = new Rectangle( 231, 80, 84, 16 );
				overallScore.Bounds = new Rectangle( 253, 96, 32, 16 );
				pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject(
					"pictureBox1.Image")));
				pictureBox1.Bounds = new Rectangle( 100, 6, 8, 112 );
				pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject(
					"pictureBox3.Image")));
				pictureBox3.Bounds = new Rectangle( 0, 130, 230, 6 );
				label1.Font = new System.Drawing.Font("Comic Sans MS", 9F,
					System.Drawing.FontStyle.Bold);
				label1.Bounds = new Rectangle( 231, 43, 82, 16 );
				upperBonus.Bounds = new Rectangle( 253, 59, 32, 16 );
				pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject(
					"pictureBox2.Image")));
				pictureBox2.Bounds = new Rectangle( 224, 8, 8, 112 );
				label2.Font = new Font("Comic Sans MS", 8.25F, System.Drawing.FontStyle.Regular );
				label2.Bounds = new Rectangle( 2, 112, 86, 14 );
				label14.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
				label14.Bounds = new Rectangle( 203, 136, 30, 20 );

				UpdateDieImages();
				screenMode = Utility.ScreenMode.LANDSCAPE;
			}
		}
		#endregion

		#region Re-initializers

		/// <summary>
		/// Resets every total, flag and undo field for a fresh game; it is called from the
		/// constructor and from the new game menu item.
		/// </summary>
		private void BeginGame() {
			yahtzeeCount = 0;
			gameOver = false;
			evaluatedUpperBonus = false;
			upperTotal = 0;
			overallTotal = 0;
			lastSelectedScore = -1;
			rollCountWhenSelectionWasMade = -1;
			lastPointsAwarded = -1;
			awardedYahtzeeBonus = false;
			upperBonus.Text = String.Format( "{0}", 0 );

			// Clears holds and sets every die to -1 so the board shows unrolled dice until the
			// first roll.
			ResetDice( false );
			SetupForNextTurn();
			UpdateScoreText();
			DisableUndoSelection();
			animationTimer.Enabled = false;

			// Re-enabling every score box matters because GameIsOver treats a game as finished
			// once no box is enabled.
			foreach( Score curr in scoreList ) {
				curr.scoreCheckBox.Enabled = true;
				curr.scoreCheckBox.Checked = false;
				curr.scoreLabel.Text = String.Empty;
			}
		}
		
		/// <summary>
		/// With disableOnly set, only the hold boxes are disabled and the dice keep their values,
		/// which is how the final roll stays visible at game end.
		/// </summary>
		private void ResetDice( bool disableOnly ) {
			foreach( Die curr in diceList ) {
				curr.dieCheckBox.Enabled = false;
				if( ! disableOnly ) {
					curr.DieChecked = false;
					curr.DieValue = -1;
				}
			}
			UpdateDieImages();
		}
		/// <summary>
		/// Resets rollCount to zero and disables holding until the first roll of the new turn has
		/// finished animating.
		/// </summary>
		private void SetupForNextTurn() {
			rollButton.Enabled = true;
			rollCount = 0;
			EnableDiceCheckBoxes( false );
			UpdateRollButtonText();
		}
		private void EnableDiceCheckBoxes( bool enabled ) {
			foreach( Die curr in diceList ) {
				curr.dieCheckBox.Enabled = enabled;
			}
		}
		/// <summary>
		/// Image index is value + 1, so -1 (unrolled) shows image 0 and a rolled six (value 5)
		/// shows image 6.
		/// </summary>
		private void UpdateDieImages() {
			foreach( Die curr in diceList ) {
				curr.dieImage.Image = 
					dieImageList.Images[ curr.DieValue + 1 ];
			}
		}
		private void UpdateRollButtonText() {
			rollButton.Text = String.Format( "Roll ({0})", rollCount );
		}
		private void UpdateScoreText() {
			upperScore.Text = upperTotal.ToString();
			overallScore.Text = overallTotal.ToString();
		}
	
		/// <summary>
		/// Returns true when all score checkboxes have been checked.  Also
		/// sets gameOver to true when that's the case.
		/// </summary>
		private bool GameIsOver() {
			// The local shadows the field; the field is set only when no score box is still
			// enabled.
			bool gameOver = true;
			for( int i = 0; i < scoreList.Count; i++ ) {
				if( ((Score)scoreList[i]).scoreCheckBox.Enabled ) {
					gameOver = false;
					break;
				}
			}
			if( gameOver ) {
				this.gameOver = true;
				rollButton.Enabled = false;
			}
			return gameOver;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// A finished game restarts without asking; otherwise any answer but No restarts.
		/// </summary>
		private void startItem_Click(object sender, System.EventArgs e) {
			if( gameOver || 
				MessageBox.Show( "Are you sure you want to start a new game?", 
				GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1 ) != DialogResult.No ) {
				BeginGame();
			}
		}
		
		private void exitItem_Click(object sender, System.EventArgs e) {
			this.Close();
		}
		
		/// <summary>
		/// Resumes a roll animation that Deactivate paused, then clears the flag so a later
		/// activation does not restart an idle timer.
		/// </summary>
		private void YahtzeeForm_Activated(object sender, System.EventArgs e) {
			if( timerRunningWhenDeactivated )
				animationTimer.Enabled = true;
			timerRunningWhenDeactivated = false;
		}
		
		private void YahtzeeForm_Deactivate(object sender, System.EventArgs e) {
			timerRunningWhenDeactivated = false;
			if( animationTimer.Enabled ) {
				timerRunningWhenDeactivated = true;
				animationTimer.Enabled = false;
			}
		}
		
		private void aboutItem_Click(object sender, System.EventArgs e) {
			AboutForm newForm = new AboutForm( );
			Dialogs.ShowDialog( newForm, this );
		}
		
		/// <summary>
		/// Scores the clicked box from the current dice, applies bonuses, stores the undo snapshot,
		/// and then either ends the game or starts the next turn.
		/// </summary>
		private void checkBox_Click(object sender, System.EventArgs e) {
			if( gameOver )
				return;

			CheckBox box = (CheckBox)sender;
			// A click before the first roll or during animation is rejected, and clearing Checked
			// reverts the tick the click just made.
			if( rollCount == 0 || animationTimer.Enabled ) {	// sanity checking
				box.Checked = false;
				return;
			} // end sanity checking
			
			// disable checkbox once it's clicked
			box.Enabled = false;
			// The disabled box marks the category as used; GameIsOver and BeginGame both rely on
			// Enabled, not on Checked.
			int scoreIndex = GetScoreTypeFromCheckBox( box );
			int pointsForTurn = GetPointValueForTurn( scoreIndex );
			Score scoreObj = (Score)(scoreList[scoreIndex]);
			scoreObj.ScoreLabel.Text = pointsForTurn.ToString();
			overallTotal += pointsForTurn;
			// These six values are everything undoItem_Click reverses; each selection overwrites
			// them, so only the latest choice can be taken back.
			lastPointsAwarded = pointsForTurn; // used for undo
			lastSelectedScore = scoreIndex; // used for undo
			rollCountWhenSelectionWasMade = rollCount; // used for undo
			awardedYahtzeeBonus = false; // used for undo
			justAwardedUpperBonus = false; // used for undo
			prevEvaluatedUpperBonusState = evaluatedUpperBonus; // used for undo
			
			// Only the six upper boxes feed upperTotal and the bonus check; comparing the box
			// identity picks them out.
			if( scoreObj.scoreCheckBox == onesCheckbox || 
				scoreObj.scoreCheckBox == twosCheckbox || 
				scoreObj.scoreCheckBox == threesCheckbox || 
				scoreObj.scoreCheckBox == foursCheckbox || 
				scoreObj.scoreCheckBox == fivesCheckbox || 
				scoreObj.scoreCheckBox == sixesCheckbox ) {
				// The score label for this box was set above, so the label sum read inside
				// CheckForUpperBonus already includes this turn.
				upperTotal += pointsForTurn;
				CheckForUpperBonus();
			}
			
			// check for bonus yahtzee before updating total score or incrementing yahtzee count
			if( CheckForYahtzeeBonus( scoreObj.Type ) ) {
				// The bonus adds on top of the chosen box's own points; for example, five sixes
				// put in Chance score 30 plus 100.
				overallTotal += BONUS_YAHTZEE_VALUE;
				awardedYahtzeeBonus = true; // used for undo
			}

			UpdateScoreText();
			if( GameIsOver() ) {
				DisableUndoSelection();
				// At game end the hold boxes are disabled but the final dice stay on screen;
				// ReportScoreTotal's result is stored back into the parent form's HighScoreName.
				ResetDice( true );
				(parentForm as MainForm).HighScoreName = highScoreMgr.ReportScoreTotal( 
					overallTotal, "You got a high score!", 
					(parentForm as MainForm).HighScoreName, this );
			} else {	// setup for next turn
				SetupForNextTurn();
				EnableUndoSelection();
			}
		}
		
		/// <summary>
		/// Grants the bonus only when this selection is not the five-of-a-kind box itself, a
		/// five-of-a-kind was already scored, and the dice are again five of a kind. If that box
		/// was scored as zero, yahtzeeCount stays 0 and no bonus is ever given.
		/// </summary>
		private bool CheckForYahtzeeBonus( Score.ScoreType type ) {
			bool gotBonus = false;
			if( type != Score.ScoreType.SCORE_YAHTZEE ) {
				if( yahtzeeCount > 0 ) {	// first check if yahtzee is possible for this game
					if( GetXOfAKind( 5, false ) != -1 ) {
						gotBonus = true;
						yahtzeeCount++;
					}
				}
			}
			return gotBonus;
		}
		
		/// <summary>
		/// Sums the upper score labels rather than upperTotal, treating empty labels as zero, and
		/// awards the bonus at most once per game. It returns true on the call that settles the
		/// bonus, either way.
		/// </summary>
		private bool CheckForUpperBonus() {
			if( ! evaluatedUpperBonus ) {	// made this check to improve performance
				int total = 0;
				if( onesScore.Text != String.Empty ) {
					total += Convert.ToInt32( onesScore.Text );
				}
				if( twosScore.Text != String.Empty ) {
					total += Convert.ToInt32( twosScore.Text );
				}
				if( threesScore.Text != String.Empty ) {
					total += Convert.ToInt32( threesScore.Text );
				}
				if( foursScore.Text != String.Empty ) {
					total += Convert.ToInt32( foursScore.Text );
				}
				if( fivesScore.Text != String.Empty ) {
					total += Convert.ToInt32( fivesScore.Text );
				}
				if( sixesScore.Text != String.Empty ) {
					total += Convert.ToInt32( sixesScore.Text );
				}
				// For example, labels 3, 8, 9, 12, 15 and 18 sum to 65, so 35 is added to the
				// overall total right away.
				if( total >= UPPERBONUS_REQ ) {
					overallTotal += UPPERBONUS_VALUE;
					upperBonus.Text = String.Format( "{0}", UPPERBONUS_VALUE );
					evaluatedUpperBonus = true;
					justAwardedUpperBonus = true;
					return true;	// just mustered the 63+ points needed
				} else if( onesCheckbox.Checked && 
					twosCheckbox.Checked && 
					threesCheckbox.Checked && 
					foursCheckbox.Checked && 
					fivesCheckbox.Checked && 
					sixesCheckbox.Checked ) {	// all upper score items are checked
					evaluatedUpperBonus = true;	// but not enuff pts for the bonus
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Only process clicks on the images if the form is in the correct
		/// state (player may or may not be able to choose a die to lock)
		/// </summary>
		private void die_Click(object sender, System.EventArgs e) {
			// Clicking a die image toggles its hold box, but only while that box is enabled, which
			// is after a finished roll and before the last one.
			if( ! gameOver  && ! animationTimer.Enabled ) {
				PictureBox clickedDie = (PictureBox)sender;
				int index = GetDieFromPictureBox( clickedDie );
				Die dieInfo = (Die)(diceList[index]);
				if( dieInfo.dieCheckBox.Enabled )
					dieInfo.dieCheckBox.Checked = ! dieInfo.dieCheckBox.Checked;
			}
		}

		/// <summary>
		/// This is where evaluated checkboxes or stored dice are set,
		/// and where checks are done for max rolls + animation is started
		/// </summary>
		private void rollButton_Click(object sender, System.EventArgs e) {
			// A new time-seeded Random is made per click and shared by all dice in this roll.
			Random rand = new Random();
			// The first roll of a turn clears holds left over from the last turn and blanks every
			// die before animating.
			if( rollCount == 0 )
				ResetDice( false );
			int numFrames = START_ANI_FRAMES;
			ResetAnimationLists();
			for( int dieIndex = 0; dieIndex < diceList.Count; dieIndex++ ) {
				Die thisDie = (Die)diceList[dieIndex];
				if( ! thisDie.DieChecked ) {
					// numFrames rises after each unheld die, so with three dice unheld they get 5,
					// 6 and 7 frames and stop in turn.
					BuildDieAnimationValues( dieIndex, numFrames++, rand );
				}
			}
			rollButton.Enabled = false;
			animationTimer.Enabled = true;
			// The first frame shows after 50 ms; animationTimer_Tick then slows later frames to
			// ANIMATION_LENGTH.
			animationTimer.Interval = 50;
			// Rolling closes the undo window, since the dice the last selection was scored from
			// are about to change.
			DisableUndoSelection();
		}
		
		/// <summary>
		/// Fills the die's animation list with numFrames values. Each shown value differs from the
		/// one before it, and the last random frame also differs from the final value, so the die
		/// visibly changes at every tick. The loop counter advances only when a value is accepted,
		/// so rejected draws are simply drawn again.
		/// </summary>
		private void BuildDieAnimationValues( int dieIndex, int numFrames, 
			Random randValue ) {
			Die thisDie = (Die)(diceList[dieIndex]);
			int lastVal = thisDie.DieValue;
			int rndVal;
			int stopValue = randValue.Next( MAX_DIEVALUE );
			ArrayList animationData = (ArrayList)(animationList[dieIndex]);
			for( int i = 0; i < numFrames - 1; ) {
				rndVal = randValue.Next( MAX_DIEVALUE );
				if( i < numFrames - 2 ) {
					if( rndVal == lastVal )
						continue;
					animationData.Add( rndVal );
					lastVal = rndVal;
				} else {
					// The frame just before the stop value must not equal it, or the final change
					// would not show.
					if( rndVal == lastVal || rndVal == stopValue )
						continue;
					animationData.Add( rndVal );
					lastVal = rndVal;
				}
				i++;
			}
			// The stop value is always the last entry, so it is the value the die keeps when its
			// list runs out; with numFrames 5 the list holds 4 random frames and then this.
			animationData.Add( stopValue );
		}
		
		/// <summary>
		/// This goes through the animationList and clears each of the
		/// ArrayLists within it.  It is done at the beginning of
		/// rollButton_Click.
		/// </summary>
		private void ResetAnimationLists( ) {
			for( int i = 0; i < NUM_DICE; i++ ) {
				ArrayList curr = (ArrayList)(animationList[i]);
				curr.Clear();
			}
		}
		
		/// <summary>
		/// Runs once per roll after every list is empty; only here does rollCount advance, so
		/// scoring stays blocked until the animation ends.
		/// </summary>
		private void OnRollAnimationComplete() {
			UpdateDieImages();
			rollCount++;
			// After the third roll the player can only pick a score box; before it, holding and
			// rolling again are allowed.
			if( rollCount >= MAX_ROLLS ) {
				rollButton.Enabled = false;
				EnableDiceCheckBoxes( false );
			} else {
				rollButton.Enabled = true;
				EnableDiceCheckBoxes( true );
			}
			UpdateRollButtonText();
		}
		
		/// <summary>
		/// Each tick moves the first pending value of every die into DieValue and removes it. The
		/// roll is done once no list has entries left, and the last values are drawn by
		/// OnRollAnimationComplete.
		/// </summary>
		private void animationTimer_Tick(object sender, System.EventArgs e) {
			bool done = true;
			for( int i = 0; i < NUM_DICE; i++ ) {
				ArrayList list = (ArrayList)(animationList[i]);
				if( list.Count > 0 ) {
					((Die)(diceList[i])).DieValue = (int)list[0];
					list.RemoveAt(0);
					if( list.Count > 0 )
						done = false;
				}
			}
			if( done ) {
				animationTimer.Enabled = false;
				OnRollAnimationComplete();
			} else {
				// The first tick ran at 50 ms; from here on frames come every ANIMATION_LENGTH ms.
				animationTimer.Interval = ANIMATION_LENGTH;
				UpdateDieImages();
			}
		}

		#endregion

		#region My Stuff
		/// <summary>
		/// This examines all dice to determine number of points to award
		/// player, all the while it does this it is also checking for 
		/// special cases (like yahtzee bonus and 3 or 4 of a kind)
		/// </summary>
		private int GetPointValueForTurn( int scoreIndex ) {
			// Scores the box at scoreIndex from the current die values only; held state plays no
			// part. Only the five-of-a-kind branch changes state, by raising yahtzeeCount.
			int retVal = 0;
			
			int numDiceMatchingValue = 0;
			Score temp = (Score)scoreList[scoreIndex];
			switch( temp.Type ) {
				case Score.ScoreType.SCORE_NUMBER:
					// For example, Fours with dice 4,4,2,4,1 finds three dice of value 3
					// (zero-based), giving 3 × 4 = 12.
					numDiceMatchingValue = 
						GetNumDiceWithValue( temp.ScoreTypeValue - 1 );
					retVal = numDiceMatchingValue * temp.ScoreTypeValue;
					break;
				case Score.ScoreType.SCORE_3OFAKIND:
					// Counts of at least three qualify, so four or five alike also score the sum
					// of all dice here.
					if( GetXOfAKind( 3, false ) != -1 )
						retVal = GetValueOfAllDice();
					break;
				case Score.ScoreType.SCORE_4OFAKIND:
					if( GetXOfAKind( 4, false ) != -1 )
						retVal = GetValueOfAllDice();
					break;
				case Score.ScoreType.SCORE_FULLHOUSE:
					// Exact counts are needed, so 2,2,2,5,5 scores 25 while 2,2,2,2,5 scores 0.
					if( GetXOfAKind( 3, true ) != -1 && GetXOfAKind( 2, true ) != -1 )
						retVal = 25;
					// Five alike has no exact 3 or 2, so this second test also lets it score the
					// full house.
					if( retVal == 0 && GetXOfAKind( 5, true ) != -1 )
						retVal = 25;
					break;
				case Score.ScoreType.SCORE_CHANCE:
					retVal = GetValueOfAllDice();
					break;
				case Score.ScoreType.SCORE_YAHTZEE:
					// The first five-of-a-kind scores 50; yahtzeeCount is raised so later ones in
					// other boxes earn the bonus.
					if( GetXOfAKind( 5, false ) != -1 ) {
						retVal = yahtzeeCount == 0 ? 
							50 : BONUS_YAHTZEE_VALUE;
						yahtzeeCount++;
					}
					break;
				case Score.ScoreType.SCORE_SMALL_STRAIGHT:
					// For example, 1,2,3,4,6 holds four faces in a row and scores 30.
					if( GetXInARow( 4 ) )
						retVal = 30;
					break;
				case Score.ScoreType.SCORE_LARGE_STRAIGHT:
					if( GetXInARow( 5 ) )
						retVal = 40;
					break;
			}

			return retVal;
		}
		
		/// <summary>
		/// Returns number of dice matching value passed in.  For the
		/// case of the upper area of the score, num would be zero-based
		/// (e.g. if num = 0, number of 1's would be returned).
		/// </summary>
		private int GetNumDiceWithValue( int num ) {
			// Takes a zero-based value, so 0 counts ones.
			int numMatchingDice = 0;
			for( int i = 0; i < NUM_DICE; i++ ) {
				if( ((Die)(diceList[i])).DieValue == num )
					numMatchingDice++;
			}
			return numMatchingDice;
		}
		
		/// <summary>
		/// Gets the value of all die combined (used by 3 or 4 of a kind
		/// and chance).
		/// </summary>
		private int GetValueOfAllDice() {
			// Adds one to each stored value, so dice 3,3,3,5,6 total 20.
			int total = 0;
			foreach( Die curr in diceList ) {
				total += curr.DieValue + 1;
			}
			return total;
		}

		/// <summary>
		/// This returns the index into the scoreList array that contains
		/// the checkbox passed in.  I did this instead of a hashtable
		/// because of the abbreviation that the score picture boxes had
		/// in their label butt (e.g. "Larg Str" instead of "Large Straight").
		/// Also, this returns the zero-based index, which when used to
		/// add points, is fine (watchout if the array gets used for
		/// something else).
		/// </summary>
		/// <param name="box">The score checkbox to look up.</param>
		private int GetScoreTypeFromCheckBox( CheckBox box ) {
			// Linear search over the thirteen entries; a box not found falls back to index 0, the
			// Ones entry.
			int retVal = -1;
			for( int i = 0; i < scoreList.Count; i++ ) {
				if( ((Score)scoreList[i]).scoreCheckBox == box ) {
					retVal = i;
					break;
				}
			}
			// do a sanity check
			if( retVal == -1 ) {
				retVal = 0;
			}
			return retVal;
		}
		
		/// <summary>
		/// Returns the index from the diceList that contains the
		/// PictureBox passed in.
		/// </summary>
		private int GetDieFromPictureBox( PictureBox box ) {
			// Same search for die images; an image not found maps to die 0.
			int retVal = -1;
			for( int i = 0; i < diceList.Count; i++ ) {
				if( ((Die)diceList[i]).dieImage == box ) {
					retVal = i;
					break;
				}
			}
			if( retVal == -1 ) {
				retVal = 0;
			}
			return retVal;
		}
		
		/// <summary>
		/// To match X of a kind, num is the number of dice that must show the same value.
		/// This works for yahtzee, 3 of a kind, and 4 of a kind (last) parts of the score.
		/// It returns -1 if no match, otherwise the zero-based position of the numeric
		/// value that was X of a kind.
		/// </summary>
		private int GetXOfAKind( int num, bool exactAmount ) {
			// Scans faces from one upward and returns the first face that matches, so with
			// exactAmount false, three fives and two sixes return 4 for num 3.
			int match = -1;
			int keep = 0;
			for( int i = 0; i < MAX_DIEVALUE; i++ ) {
				keep = GetNumDiceWithValue( i );
				if( exactAmount && keep == num ) {
					match = i;
					break;
				} else if( ! exactAmount && keep >= num ) {
					match = i;
					break;
				}
			}
			return match;
		}
		
		// 0 = one, 1 = two, 2 = three, 3 = four, 4 = five, 5 = six
		private bool GetXInARow( int num ) {
			// Sets one bit per distinct face and then looks for num set bits in a row. For
			// example, dice 1,2,3,4,6 give bits 0 to 3 plus 5, and the run reaches 4 at bit 3.
			int sum = 0;
			bool gotMatch = false;
			int index;

			for( index = 0; index < diceList.Count; index++ ) {
				sum |= 1 << ((Die)diceList[index]).DieValue; // set bit for each die
			}
			
			int running = 0;
			for( int i = 0; i < MAX_DIEVALUE; i++ ) {
				int bitpos = 1 << i;
				if( ( bitpos & sum ) == bitpos ) {	// this number had a match
					running++;
					if( running >= num ) {
						gotMatch = true;
						break;
					}
				} else {
					running = 0;
					// A gap resets the run. This early stop only fires once the faces left after
					// the gap are too few for a run of num, so it never drops a match.
					if( MAX_DIEVALUE - i + 1 < num ) // if there are enough bits left for
						break;			// match, keep trying, otherwise give up
				}
			}
			return gotMatch;
		}
		
		/// <summary>
		/// This is used in debugging to view the value of the dice at any given time.
		/// </summary>
		public String DebugBuildDieValuesString() {
			// Builds one digit per die in face terms, for example "13356"; an unrolled die shows
			// as 0.
			String temp = String.Empty;
			int num;
			foreach( Die curr in diceList ) {
				num = curr.DieValue + 1;
				temp += num.ToString();
			}
			return temp;
		}
		#endregion

		private void highScoresItem_Click(object sender, System.EventArgs e) {
			highScoreMgr.ViewHighScoreList( this );
		}

		private void helpItem_Click(object sender, System.EventArgs e) {
			Utility.ShowHelp( HELP_ANCHOR );
		}

		private void YahtzeeForm_Resize(object sender, System.EventArgs e) {
			SetupBoardForScreenLayout();
		}

		/// <summary>
		/// Returns false only when the player answers No.
		/// </summary>
		private bool ExitGame() {
			if( MessageBox.Show( "Are you sure you want to close this game?", 
				GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1 ) == DialogResult.No ) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Close from the menu also comes through here, so every way of closing asks for
		/// confirmation first.
		/// </summary>
		private void YahtzeeForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if( ! ExitGame() ) {
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Takes back the last score selection on the dice still showing. It restores the roll
		/// count, removes the points and any upper or five-of-a-kind bonus that selection caused,
		/// and reopens the box.
		/// </summary>
		private void undoItem_Click(object sender, System.EventArgs e) {
			if( ! undoEnabled || lastSelectedScore == -1 )
				return;
			Score lastScore = (Score)scoreList[ lastSelectedScore ];
			// If the selection came after the third roll, rolling and holding stay off and only
			// another box can be picked.
			rollButton.Enabled = rollCountWhenSelectionWasMade < MAX_ROLLS;
			EnableDiceCheckBoxes( rollCountWhenSelectionWasMade < MAX_ROLLS );
			// SetupForNextTurn had set rollCount to zero; restoring it lets checkBox_Click accept
			// a new pick from the same dice.
			rollCount = rollCountWhenSelectionWasMade; 
			overallTotal -= lastPointsAwarded;
			if( justAwardedUpperBonus ) {
				overallTotal -= UPPERBONUS_VALUE;
				upperBonus.Text = String.Empty;
				justAwardedUpperBonus = false;
			}
			// Restoring the earlier flag lets the bonus be checked again if a different upper box
			// is picked.
			evaluatedUpperBonus = prevEvaluatedUpperBonusState; // reevaluate upper bonus
			
			if( lastScore.Type == Score.ScoreType.SCORE_NUMBER ) {
				upperTotal -= lastPointsAwarded;
			}
			if( lastScore.Type == Score.ScoreType.SCORE_YAHTZEE && lastPointsAwarded > 0 ) {
				yahtzeeCount--;
			}
			// A bonus taken with this selection also raised yahtzeeCount, so both are wound back
			// together.
			if( awardedYahtzeeBonus ) {
				overallTotal -= BONUS_YAHTZEE_VALUE;
				yahtzeeCount--;
			}
			// Checked and Enabled are both reset because the game-over test reads Enabled and the
			// next pick needs an unticked box.
			lastScore.scoreCheckBox.Checked = false;
			lastScore.scoreCheckBox.Enabled = true;
			lastScore.ScoreLabel.Text = "";
			UpdateRollButtonText();
			UpdateScoreText();
			DisableUndoSelection();
		}

		/// <summary>
		/// Clearing justAwardedUpperBonus here means a bonus is only taken back when undo follows
		/// the selection that earned it.
		/// </summary>
		private void DisableUndoSelection() {
			undoEnabled = false;
			justAwardedUpperBonus = false;
		}
		private void EnableUndoSelection() {
			undoEnabled = true;
		}

		/// <summary>
		/// Keeps the undo menu item's state in step with undoEnabled each time the Game menu opens.
		/// </summary>
		private void menuItem1_Popup(object sender, System.EventArgs e) {
			undoItem.Enabled = undoEnabled;
		}
	}
}
