/*
 * Runs one hangman game on a Windows CE form. The constructor lays out the board, builds the
 * ordered lists of cover panels and letter labels, loads three embedded word lists, restores the
 * saved word length from the registry and starts a game. Each typed letter a–z goes through
 * FindLetterMatch, then either to RevealLettersInWord, which detects a win, or to
 * RevealHangmanBodyPart and the wrong-guess count, which detects a loss. BeginGame resets the
 * shared game state (currentWord, currentWordProgress, usedLetters, numWrongLetters, gameOver).
 * The used-letter label's text also serves as the "has the player guessed yet" test before a game
 * is reported as resigned.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace ZalraNix.Hangman
{
	public class HangmanForm : Form
	{
		/// <summary>
		/// Panels laid over the hangman picture, in the order they are uncovered: the first wrong
		/// guess hides element 0 (gallowsBox3) and the eighth hides element 7 (rightFootBox).
		/// </summary>
		private System.Collections.ArrayList coverBoxList = null;

		private MenuItem exitItem;
		private MenuItem startGameItem;

		private enum WordLength { SHORT, MEDIUM, LONG };
		
		private System.Windows.Forms.Label usedLetterList;
		private const string GAME_NAME = "Hangman";
		private const string HELP_ANCHOR = "hangman";

		private MainMenu mainMenu;
		/// <summary>
		/// Selects which word list GetWordList returns; it is persisted as an int under
		/// KEYNAME/VALUENAME so the choice survives restarts.
		/// </summary>
		private WordLength wordLength;

		private const string KEYNAME = GAME_NAME;
		private const string VALUENAME = "WordLength";

		/// <summary>
		/// True once the word is solved or the guesses run out; while true, key presses are ignored
		/// and a tap on the form or picture starts a new game.
		/// </summary>
		private bool gameOver;
		/// <summary>
		/// Count of wrong guesses in the current game; it doubles as the index of the next cover
		/// panel to hide, because RevealHangmanBodyPart runs before the increment.
		/// </summary>
		private int numWrongLetters;

		/// <summary>
		/// Distinct letters guessed so far, stored as chars in the order they were typed;
		/// UpdateStatusInfo renders them.
		/// </summary>
		private ArrayList usedLetters = null;
		private string currentWord;

		/// <summary>
		/// Label i shows character i of currentWord; only the first currentWord.Length labels are
		/// visible during a game.
		/// </summary>
		private ArrayList letterPlaceholders = null;
		private const int MAX_WRONG_LETTERS = 8;
		/// <summary>
		/// Upper bound used by LoadWordList: a word is kept only if its length is below this value,
		/// so kept words have 2 to 8 letters.
		/// </summary>
		private const int MAX_LETTERS = 9;
		
		/// <summary>
		/// One boxed char per letter of currentWord, either '?' while hidden or the revealed
		/// letter; RevealLettersInWord treats "no '?' left" as a win.
		/// </summary>
		private ArrayList currentWordProgress = null;

		private int wordListIndex;

		private System.Windows.Forms.Label letter1;
		private System.Windows.Forms.Label letter2;
		private System.Windows.Forms.Label letter3;
		private System.Windows.Forms.Label letter4;
		private System.Windows.Forms.Label letter5;
		private System.Windows.Forms.Label letter6;
		private System.Windows.Forms.Label letter7;
		private System.Windows.Forms.Label letter8;
		private System.Windows.Forms.Label letter9;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel rightFootBox;
		private System.Windows.Forms.Panel leftFootBox;
		private System.Windows.Forms.Panel rightArmBox;
		private System.Windows.Forms.Panel leftArmBox;
		private System.Windows.Forms.Panel headBox;
		private System.Windows.Forms.Panel gallowsBox1;
		private System.Windows.Forms.Panel gallowsBox2;
		private System.Windows.Forms.Panel gallowsBox3;

		private MenuItem hangmanMenu;
		private MenuItem menuItem1;
		private MenuItem shortItem;
		private MenuItem mediumItem;
		private MenuItem longItem;
		private MenuItem menuItem2;
		private MenuItem aboutItem;
		private MenuItem helpItem;

		private Form parentForm;

		private ArrayList shortWordList = null;
		private ArrayList mediumWordList = null;
		private ArrayList longWordList = null;

		private System.Windows.Forms.Label statusLabel;

		private InputPanel inputPanel;
		/// <summary>
		/// Orientation the board was last laid out for; SetupBoardForScreenLayout compares against
		/// it so a Resize that keeps the same orientation does not reapply the layout.
		/// </summary>
		private Utility.ScreenMode screenMode;

		private MenuItem highScoresItem;
		private StreaksHighScoreMgr streaksHighScoreMgr;

		public HangmanForm(Form parent)
		{
			parentForm = parent;
			InitializeComponent();

			// NOT_SET matches neither branch's guard, so the first SetupBoardForScreenLayout call
			// always applies a full layout.
			screenMode = Utility.ScreenMode.NOT_SET;

			this.Activated += new EventHandler(HangmanForm_Activated);
			this.Deactivate += new EventHandler(HangmanForm_Deactivate);

			streaksHighScoreMgr = new StreaksHighScoreMgr(GAME_NAME);

			// Order matters: InitArrayData must create the lists before LoadWordLists fills them,
			// and wordLength must be read before BeginGame, because GetWordList depends on it.
			SetupBoardForScreenLayout();
			InitArrayData();
			LoadWordLists();

			// If the registry value is absent, the default MEDIUM is used.
			wordLength = (WordLength) Utility.ReadIntFromRegistry(KEYNAME, VALUENAME, (int)WordLength.MEDIUM);

			BeginGame();
		}

		private void InitArrayData()
		{
			coverBoxList = new ArrayList();
			usedLetters = new ArrayList();
			letterPlaceholders = new ArrayList();
			currentWordProgress = new ArrayList();
			shortWordList = new ArrayList();
			mediumWordList = new ArrayList();
			longWordList = new ArrayList();

			// Insertion order sets the reveal order for wrong guesses, from gallows pieces to
			// head, arms and feet.
			coverBoxList.Add(this.gallowsBox3);
			coverBoxList.Add(this.gallowsBox2);
			coverBoxList.Add(this.gallowsBox1);
			coverBoxList.Add(this.headBox);
			coverBoxList.Add(this.leftArmBox);
			coverBoxList.Add(this.rightArmBox);
			coverBoxList.Add(this.leftFootBox);
			coverBoxList.Add(this.rightFootBox);

			// Insertion order maps label positions left to right onto word character indices.
			letterPlaceholders.Add(this.letter1);
			letterPlaceholders.Add(this.letter2);
			letterPlaceholders.Add(this.letter3);
			letterPlaceholders.Add(this.letter4);
			letterPlaceholders.Add(this.letter5);
			letterPlaceholders.Add(this.letter6);
			letterPlaceholders.Add(this.letter7);
			letterPlaceholders.Add(this.letter8);
			letterPlaceholders.Add(this.letter9);
		}

		private void LoadWordLists()
		{
			this.LoadWordList("ZalraNix.Hangman.ShortWords.txt", shortWordList);
			this.LoadWordList("ZalraNix.Hangman.MediumWords.txt", mediumWordList);
			this.LoadWordList("ZalraNix.Hangman.LongWords.txt", longWordList);

			wordListIndex = 0;
		}

		/// <summary>
		/// Reads an embedded resource line by line into list, trimming each line. For example, "
		/// apple " is kept as "apple", while "a" (length 1) and "elephants" (length 9) are dropped.
		/// </summary>
		private void LoadWordList(string path, ArrayList list)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			Stream resourceStream = assembly.GetManifestResourceStream(path);
			StreamReader reader = new StreamReader(resourceStream);

			string word = reader.ReadLine();
			while (word != null)
			{
				word = word.Trim();

				if (word.Length > 1 && word.Length < MAX_LETTERS)
				{
					list.Add(word);
				}

				word = reader.ReadLine();
			}
			reader.Close();
		}

		protected override void Dispose( bool disposing )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HangmanForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.hangmanMenu = new System.Windows.Forms.MenuItem();
			this.startGameItem = new System.Windows.Forms.MenuItem();
			this.highScoresItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.shortItem = new System.Windows.Forms.MenuItem();
			this.mediumItem = new System.Windows.Forms.MenuItem();
			this.longItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.usedLetterList = new System.Windows.Forms.Label();
			this.letter1 = new System.Windows.Forms.Label();
			this.letter2 = new System.Windows.Forms.Label();
			this.letter3 = new System.Windows.Forms.Label();
			this.letter4 = new System.Windows.Forms.Label();
			this.letter5 = new System.Windows.Forms.Label();
			this.letter6 = new System.Windows.Forms.Label();
			this.letter7 = new System.Windows.Forms.Label();
			this.letter8 = new System.Windows.Forms.Label();
			this.letter9 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.rightFootBox = new System.Windows.Forms.Panel();
			this.leftFootBox = new System.Windows.Forms.Panel();
			this.rightArmBox = new System.Windows.Forms.Panel();
			this.leftArmBox = new System.Windows.Forms.Panel();
			this.headBox = new System.Windows.Forms.Panel();
			this.gallowsBox1 = new System.Windows.Forms.Panel();
			this.gallowsBox2 = new System.Windows.Forms.Panel();
			this.gallowsBox3 = new System.Windows.Forms.Panel();
			this.statusLabel = new System.Windows.Forms.Label();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.hangmanMenu);
			// 
			// hangmanMenu
			// 
			this.hangmanMenu.MenuItems.Add(this.startGameItem);
			this.hangmanMenu.MenuItems.Add(this.highScoresItem);
			this.hangmanMenu.MenuItems.Add(this.menuItem1);
			this.hangmanMenu.MenuItems.Add(this.exitItem);
			this.hangmanMenu.MenuItems.Add(this.menuItem2);
			this.hangmanMenu.MenuItems.Add(this.helpItem);
			this.hangmanMenu.MenuItems.Add(this.aboutItem);
			this.hangmanMenu.Text = "Game";
			this.hangmanMenu.Popup += new EventHandler(this.hangmanMenu_Popup);
			// 
			// startGameItem
			// 
			this.startGameItem.Text = "Start New Game";
			this.startGameItem.Click += new EventHandler(this.startGameItem_Click);
			// 
			// highScoresItem
			// 
			this.highScoresItem.Text = "View Stats...";
			this.highScoresItem.Click += new EventHandler(this.highScoresItem_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.shortItem);
			this.menuItem1.MenuItems.Add(this.mediumItem);
			this.menuItem1.MenuItems.Add(this.longItem);
			this.menuItem1.Text = "Word Length";
			// 
			// shortItem
			// 
			this.shortItem.Checked = true;
			this.shortItem.Text = "Short";
			this.shortItem.Click += new EventHandler(this.shortItem_Click);
			// 
			// mediumItem
			// 
			this.mediumItem.Checked = true;
			this.mediumItem.Text = "Medium";
			this.mediumItem.Click += new EventHandler(this.mediumItem_Click);
			// 
			// longItem
			// 
			this.longItem.Checked = true;
			this.longItem.Text = "Long";
			this.longItem.Click += new EventHandler(this.longItem_Click);
			// 
			// exitItem
			// 
			this.exitItem.Text = "Close Game";
			this.exitItem.Click += new EventHandler(this.exitItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "-";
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
			// usedLetterList
			// 
			this.usedLetterList.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
			this.usedLetterList.Location = new System.Drawing.Point(1, 152);
			this.usedLetterList.Size = new System.Drawing.Size(240, 24);
			// 
			// letter1
			// 
			this.letter1.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.letter1.Location = new System.Drawing.Point(8, 120);
			this.letter1.Size = new System.Drawing.Size(20, 20);
			this.letter1.Text = "W";
			// 
			// letter2
			// 
			this.letter2.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.letter2.Location = new System.Drawing.Point(32, 120);
			this.letter2.Size = new System.Drawing.Size(20, 20);
			this.letter2.Text = "W";
			// 
			// letter3
			// 
			this.letter3.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.letter3.Location = new System.Drawing.Point(56, 120);
			this.letter3.Size = new System.Drawing.Size(20, 20);
			this.letter3.Text = "W";
			// 
			// letter4
			// 
			this.letter4.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.letter4.Location = new System.Drawing.Point(80, 120);
			this.letter4.Size = new System.Drawing.Size(20, 20);
			this.letter4.Text = "W";
			// 
			// letter5
			// 
			this.letter5.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.letter5.Location = new System.Drawing.Point(104, 120);
			this.letter5.Size = new System.Drawing.Size(20, 20);
			this.letter5.Text = "W";
			// 
			// letter6
			// 
			this.letter6.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.letter6.Location = new System.Drawing.Point(128, 120);
			this.letter6.Size = new System.Drawing.Size(20, 20);
			this.letter6.Text = "W";
			// 
			// letter7
			// 
			this.letter7.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.letter7.Location = new System.Drawing.Point(152, 120);
			this.letter7.Size = new System.Drawing.Size(20, 20);
			this.letter7.Text = "W";
			// 
			// letter8
			// 
			this.letter8.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.letter8.Location = new System.Drawing.Point(176, 120);
			this.letter8.Size = new System.Drawing.Size(20, 20);
			this.letter8.Text = "W";
			// 
			// letter9
			// 
			this.letter9.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.letter9.Location = new System.Drawing.Point(200, 120);
			this.letter9.Size = new System.Drawing.Size(20, 20);
			this.letter9.Text = "W";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(37, 5);
			this.pictureBox1.Size = new System.Drawing.Size(160, 100);
			this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
			// 
			// rightFootBox
			// 
			this.rightFootBox.Location = new System.Drawing.Point(71, 71);
			this.rightFootBox.Size = new System.Drawing.Size(20, 24);
			// 
			// leftFootBox
			// 
			this.leftFootBox.Location = new System.Drawing.Point(53, 61);
			this.leftFootBox.Size = new System.Drawing.Size(24, 34);
			// 
			// rightArmBox
			// 
			this.rightArmBox.Location = new System.Drawing.Point(73, 43);
			this.rightArmBox.Size = new System.Drawing.Size(24, 16);
			// 
			// leftArmBox
			// 
			this.leftArmBox.Location = new System.Drawing.Point(37, 41);
			this.leftArmBox.Size = new System.Drawing.Size(40, 23);
			// 
			// headBox
			// 
			this.headBox.Location = new System.Drawing.Point(53, 19);
			this.headBox.Size = new System.Drawing.Size(33, 26);
			// 
			// gallowsBox1
			// 
			this.gallowsBox1.Location = new System.Drawing.Point(54, 5);
			this.gallowsBox1.Size = new System.Drawing.Size(118, 16);
			// 
			// gallowsBox2
			// 
			this.gallowsBox2.Location = new System.Drawing.Point(165, 5);
			this.gallowsBox2.Size = new System.Drawing.Size(32, 83);
			// 
			// gallowsBox3
			// 
			this.gallowsBox3.Location = new System.Drawing.Point(101, 85);
			this.gallowsBox3.Size = new System.Drawing.Size(100, 20);
			// 
			// statusLabel
			// 
			this.statusLabel.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
			this.statusLabel.Location = new System.Drawing.Point(2,176);
			this.statusLabel.Size = new System.Drawing.Size(234, 22);
			this.statusLabel.Text = "Put text here";
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// HangmanForm
			// 
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.gallowsBox3);
			this.Controls.Add(this.gallowsBox2);
			this.Controls.Add(this.gallowsBox1);
			this.Controls.Add(this.headBox);
			this.Controls.Add(this.leftArmBox);
			this.Controls.Add(this.rightArmBox);
			this.Controls.Add(this.leftFootBox);
			this.Controls.Add(this.rightFootBox);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.letter9);
			this.Controls.Add(this.letter8);
			this.Controls.Add(this.letter7);
			this.Controls.Add(this.letter6);
			this.Controls.Add(this.letter5);
			this.Controls.Add(this.letter4);
			this.Controls.Add(this.letter3);
			this.Controls.Add(this.letter2);
			this.Controls.Add(this.letter1);
			this.Controls.Add(this.usedLetterList);
			this.Menu = this.mainMenu;
			this.Text = GAME_NAME;
			this.Resize += new EventHandler(this.HangmanForm_Resize);
			this.Closing += new CancelEventHandler(this.HangmanForm_Closing);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HangmanForm_KeyPress);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HangmanForm_MouseUp);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Picks a random word from the current list, expecting that list to be non-empty. It then
		/// resets the per-game state, shows one '?' label per letter, hides the unused labels and
		/// covers the whole hangman image again. For a 3-letter word, labels 1–3 show "?" and
		/// labels 4–9 are hidden.
		/// </summary>
		private void BeginGame()
		{
			Random randomObject = new Random();
			// Random.Next(n) yields 0..n-1, so the index is always within the chosen list.
			wordListIndex = randomObject.Next(GetWordList().Count);
			currentWord = (string)GetWordList()[wordListIndex];

			gameOver = false;
			numWrongLetters = 0;
			
			statusLabel.Text = "Click a letter to begin";
			statusLabel.ForeColor = Color.Black;
			usedLetterList.Text = string.Empty;

			currentWord.ToUpper();
			usedLetters.Clear();

			currentWordProgress.Clear();
			for (int index = 0; index < currentWord.Length; index++)
				currentWordProgress.Add('?');

			for (int index = 0; index < this.letterPlaceholders.Count; index++)
			{
				if (index < currentWord.Length)
				{
					((Label)letterPlaceholders[index]).Show();
					((Label)letterPlaceholders[index]).Text = ((char)(currentWordProgress[index])).ToString();
				}
				else
					((Label)letterPlaceholders[index]).Hide();
			}

			HideHangmanImage();
		}

		/// <summary>
		/// Returns true if the letter was already guessed, without recording it again, so a
		/// repeated letter never counts as a wrong guess. Otherwise it records the letter in
		/// usedLetters and returns whether currentWord contains it. The comparison is
		/// case-sensitive against the stored word.
		/// </summary>
		private bool FindLetterMatch(char letter)
		{
			int index;
			for (index = 0; index < usedLetters.Count; index++)
			{
				if ((char)(usedLetters[index]) == letter)
					return true;
			}

			int matchIndex = currentWord.IndexOf(letter, 0);       
			usedLetters.Add(letter);

			if (matchIndex != -1)     // Character found
				return true;

			return false;
		}

		private void HideHangmanImage()
		{
			for (int index = 0; index < coverBoxList.Count; index++)
				((Panel)coverBoxList[index]).Show();
		}

		/// <summary>
		/// Hides the cover panel at index numWrongLetters. The caller increments the count
		/// afterwards, so wrong guesses 1 through 8 uncover panels 0 through 7. The return value is
		/// not used by the caller.
		/// </summary>
		private bool RevealHangmanBodyPart()
		{
			if (numWrongLetters >= 0 && numWrongLetters <= coverBoxList.Count)
				((Panel)coverBoxList[numWrongLetters]).Hide();

			return false;
		}

		/// <summary>
		/// Rebuilds the used-letter label from scratch as a comma-separated list; guesses 'e', 't',
		/// 'a' produce "e, t, a". A non-empty result is what ExitGame and AllowChangeWordLength
		/// take to mean a game is under way.
		/// </summary>
		private void UpdateStatusInfo()
		{
			usedLetterList.Text = string.Empty;

			for (int index = 0; index < usedLetters.Count; index++)
			{
				this.usedLetterList.Text += usedLetters[index];

				if (index+1 < usedLetters.Count)
					this.usedLetterList.Text += ", ";
			}
		}

		private void startGameItem_Click(object sender, System.EventArgs e)
		{
			// Confirmation is asked only while a game is in progress; after a win or loss the new
			// game starts at once.
			if ((gameOver == false) && (DialogResult.No == MessageBox.Show("Are you sure you want to start a new game?", GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)))
				return;

			BeginGame();	
		}

		private void exitItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Called from the Closing handler; returning false cancels the close. The prompt wording
		/// and the recorded loss depend on whether a game is in progress and at least one letter
		/// has been guessed.
		/// </summary>
		private bool ExitGame()
		{
			String msg;
			if ((gameOver == false) && (this.usedLetterList.Text != String.Empty))
			{
				msg = "Are you sure you want to resign the current game?";
			}
			else
			{
				msg = "Are you sure you want to close this game?";
			}

			if (DialogResult.No == MessageBox.Show(msg, GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
				return false;

			// An abandoned game with at least one guess is reported as a loss so it affects the
			// streak; a game with no guesses is not reported.
			if ((gameOver == false) && (this.usedLetterList.Text != String.Empty))
			{
				streaksHighScoreMgr.ReportGameResult(false);
			}

			return true;
		}

		/// <summary>
		/// Handles one typed character: it is lower-cased and ignored unless it is a–z. A hit may
		/// complete the word; a miss uncovers one panel, and the eighth miss ends the game as a
		/// loss and shows the full word.
		/// </summary>
		private void HangmanForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (gameOver == false)
			{
				string goodChars = "abcdefghijklmnopqrstuvwxyz";
				string keyStr = e.KeyChar.ToString();
				
				keyStr = keyStr.ToLower();

				char letter = keyStr[0];

				if (goodChars.IndexOf(letter, 0) != -1)
				{
					// Hides the "Click a letter to begin" prompt on the first valid key; the label
					// is reused later for the win or lose message.
					if (statusLabel.Visible == true)
						statusLabel.Hide();

					if (FindLetterMatch(letter))
					{
						// Also runs for a repeated guess, since FindLetterMatch returns true for
						// those; it then reveals nothing new.
						if (RevealLettersInWord(letter))
						{
							streaksHighScoreMgr.ReportGameResult(true);
							gameOver = true;
							statusLabel.Text = "YOU WIN!!";
							statusLabel.ForeColor = Color.Blue;
							statusLabel.Show();
						}
					}
					else      // Not found
					{
						RevealHangmanBodyPart();

						// Trace: after the 8th miss the count becomes 8, which meets
						// MAX_WRONG_LETTERS, and by then all eight cover panels have been hidden.
						numWrongLetters++;
						if (numWrongLetters >= MAX_WRONG_LETTERS)
						{
							streaksHighScoreMgr.ReportGameResult(false);
							gameOver = true;
							RevealAllLetters();
							statusLabel.Text = "YOU LOSE!";
							statusLabel.ForeColor = Color.Red;
							statusLabel.Show();
						}
					}
					// Runs after every valid letter, whether it hit or missed, so the used-letter
					// label stays in step with usedLetters.
					UpdateStatusInfo();
				}
			}
		}

		/// <summary>
		/// Copies every character of currentWord into currentWordProgress and onto its label, so
		/// the player sees the answer after a loss.
		/// </summary>
		private void RevealAllLetters()
		{

			for (int index = 0; index < currentWord.Length; index++)
			{
				currentWordProgress[index] = currentWord[index];
				((Label)letterPlaceholders[index]).Text = currentWord[index].ToString();
			}
		}

		/// <summary>
		/// Fills in every position matching the letter and, in the same pass, checks whether any
		/// '?' remains. For "cat" with nothing revealed, guessing 'a' gives ?, a, ? and returns
		/// false; later guesses 'c' and 't' leave no '?' and return true.
		/// </summary>
		private bool RevealLettersInWord(char letter)
		{
			bool win = true;

			for (int index = 0; index < currentWord.Length; index++)
			{
				if (currentWord[index] == letter)
				{
					currentWordProgress[index] = letter;
					((Label)letterPlaceholders[index]).Text = letter.ToString();
				}
				if ((char)(currentWordProgress[index]) == '?')
					win = false;
			}

			return win;
		}

		/// <summary>
		/// Recomputes the check marks each time the menu opens, so only the current word length is
		/// checked. Any value other than SHORT or LONG shows Medium as checked.
		/// </summary>
		private void hangmanMenu_Popup(object sender, System.EventArgs e)
		{
			shortItem.Checked = false;
			mediumItem.Checked = false;
			longItem.Checked = false;

			switch (wordLength)
			{
				case WordLength.SHORT:				shortItem.Checked = true;		break;
				case WordLength.MEDIUM:
				default:							mediumItem.Checked = true;		break;
				case WordLength.LONG:				longItem.Checked = true;		break;
			}
		}

		/// <summary>
		/// The three word-length handlers share one pattern: check with AllowChangeWordLength,
		/// store and persist the new length, then start a game from the new list.
		/// </summary>
		private void shortItem_Click(object sender, System.EventArgs e)
		{
			if (AllowChangeWordLength(WordLength.SHORT))
			{
				wordLength = WordLength.SHORT;
				Utility.WriteIntToRegistry(KEYNAME, VALUENAME, (int) wordLength);
				BeginGame();
			}
		}

		private void mediumItem_Click(object sender, System.EventArgs e)
		{
			if (AllowChangeWordLength(WordLength.MEDIUM))
			{
				wordLength = WordLength.MEDIUM;
				Utility.WriteIntToRegistry(KEYNAME, VALUENAME, (int) wordLength);
				BeginGame();
			}

		}

		private void longItem_Click(object sender, System.EventArgs e)
		{
			if (AllowChangeWordLength(WordLength.LONG))
			{
				wordLength = WordLength.LONG;
				Utility.WriteIntToRegistry(KEYNAME, VALUENAME, (int) wordLength);
				BeginGame();
			}
		}

		/// <summary>
		/// Returns false when the level is unchanged, so no restart happens. Returns true without
		/// asking when the game is over or no letter has been guessed. Otherwise it asks,
		/// defaulting to No, and records a loss before allowing the change.
		/// </summary>
		private bool AllowChangeWordLength(WordLength newLevel)
		{
			if (newLevel == wordLength)
				return false;

			if (gameOver || (usedLetterList.Text == String.Empty))
				return true;

			String msgText = "Are you sure you want to resign this game to change word length?";
			DialogResult result = MessageBox.Show(msgText,
				"ZalraNix",
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2);
			
			if (DialogResult.Yes == result)
			{
				streaksHighScoreMgr.ReportGameResult(false);
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Maps wordLength to its list; any value outside the three cases gets the long list.
		/// </summary>
		private ArrayList GetWordList()
		{
			switch (wordLength)
			{
				case WordLength.SHORT:		return shortWordList;
				case WordLength.MEDIUM:		return mediumWordList;
				case WordLength.LONG:		return longWordList;
			}

			return longWordList;
		}

		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutForm = new AboutForm();
			Dialogs.ShowDialog(aboutForm, this);	
		}

		/// <summary>
		/// The soft input panel is enabled only while this form is active and is turned off when
		/// focus leaves, through the handler below.
		/// </summary>
		private void HangmanForm_Activated(object sender, EventArgs e)
		{
			this.inputPanel.Enabled = true;
		}

		private void HangmanForm_Deactivate(object sender, EventArgs e)
		{
			this.inputPanel.Enabled = false;
		}

		private void helpItem_Click(object sender, EventArgs e)
		{
			Utility.ShowHelp(HELP_ANCHOR);
		}

		private void HangmanForm_Resize(object sender, EventArgs e)
		{
			SetupBoardForScreenLayout();
		}

		/// <summary>
		/// Moves and resizes every game control for the current orientation, once per orientation
		/// change. Each cover panel is shifted by the same offsets as the picture so it stays over
		/// its part of the image. In landscape the picture moves from (37,5) to (-3,0), and the
		/// letters, used-letter list and status move to its right.
		/// </summary>
		private void SetupBoardForScreenLayout()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HangmanForm));

			if (Utility.GetIsPortraitMode() && (this.screenMode != Utility.ScreenMode.PORTRAIT))
			{
				int imageXOffs = 0;
				int imageYOffs = 2;

				this.usedLetterList.Font	= new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
				this.usedLetterList.Location= new System.Drawing.Point(1, 138);
				this.usedLetterList.Size	= new System.Drawing.Size(240, 48);

				this.letter1.Font			= new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
				this.letter1.Location		= new System.Drawing.Point(8, 110);
				this.letter1.Size			= new System.Drawing.Size(20, 20);

				this.letter2.Font			= new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
				this.letter2.Location		= new System.Drawing.Point(32, 110);
				this.letter2.Size			= new System.Drawing.Size(20, 20);

				this.letter3.Font			= new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
				this.letter3.Location		= new System.Drawing.Point(56, 110);
				this.letter3.Size			= new System.Drawing.Size(20, 20);

				this.letter4.Font			= new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
				this.letter4.Location		= new System.Drawing.Point(80, 110);
				this.letter4.Size			= new System.Drawing.Size(20, 20);

				this.letter5.Font			= new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
				this.letter5.Location		= new System.Drawing.Point(104, 110);
				this.letter5.Size			= new System.Drawing.Size(20, 20);

				this.letter6.Font			= new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
				this.letter6.Location		= new System.Drawing.Point(128, 110);
				this.letter6.Size			= new System.Drawing.Size(20, 20);

				this.letter7.Font			= new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
				this.letter7.Location		= new System.Drawing.Point(152, 110);
				this.letter7.Size			= new System.Drawing.Size(20, 20);

				this.letter8.Font			= new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
				this.letter8.Location		= new System.Drawing.Point(176, 110);
				this.letter8.Size			= new System.Drawing.Size(20, 20);

				this.letter9.Font			= new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
				this.letter9.Location		= new System.Drawing.Point(200, 110);
				this.letter9.Size			=new System.Drawing.Size(20, 20);

				this.pictureBox1.Image		= ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
				this.pictureBox1.Location	= new System.Drawing.Point(37 - (imageXOffs), 5 - imageYOffs);
				this.pictureBox1.Size		= new System.Drawing.Size(160, 100);

				this.rightFootBox.Location	= new System.Drawing.Point(71 - (imageXOffs), 71 - imageYOffs);
				this.rightFootBox.Size		= new System.Drawing.Size(20, 24);
				
				this.leftFootBox.Location	= new System.Drawing.Point(53 - (imageXOffs), 61 - imageYOffs);
				this.leftFootBox.Size		= new System.Drawing.Size(24, 34);

				this.rightArmBox.Location	= new System.Drawing.Point(73 - (imageXOffs), 43 - imageYOffs);
				this.rightArmBox.Size		= new System.Drawing.Size(24, 16);
				
				this.leftArmBox.Location	= new System.Drawing.Point(37 - (imageXOffs), 41 - imageYOffs);
				this.leftArmBox.Size		= new System.Drawing.Size(40, 23);

				this.headBox.Location		= new System.Drawing.Point(53 - (imageXOffs), 19 - imageYOffs);
				this.headBox.Size			= new System.Drawing.Size(33, 26);

				this.gallowsBox1.Location	= new System.Drawing.Point(54 - (imageXOffs), 5 - imageYOffs);
				this.gallowsBox1.Size		= new System.Drawing.Size(118, 16);

				this.gallowsBox2.Location	= new System.Drawing.Point(165 - (imageXOffs), 5 - imageYOffs);
				this.gallowsBox2.Size		= new System.Drawing.Size(32, 83);

				this.gallowsBox3.Location	= new System.Drawing.Point(101 - (imageXOffs), 85 - imageYOffs);
				this.gallowsBox3.Size		= new System.Drawing.Size(100, 20);

				this.statusLabel.Font		= new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold);
				this.statusLabel.Location	= new System.Drawing.Point(2, 168);
				this.statusLabel.Size		= new System.Drawing.Size(234, 22);
				this.statusLabel.TextAlign	= System.Drawing.ContentAlignment.TopCenter;

				this.screenMode = Utility.ScreenMode.PORTRAIT;
			}
			else if ((false == Utility.GetIsPortraitMode()) && (this.screenMode != Utility.ScreenMode.LANDSCAPE))
			{
				int imageXOffs = 40;
				int imageYOffs = 5;
				
				this.usedLetterList.Font	= new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular);
				this.usedLetterList.Location= new System.Drawing.Point(165,40);
				this.usedLetterList.Size	= new System.Drawing.Size(140, 48);
				
				this.letter1.Font			= new System.Drawing.Font("Comic Sans MS", 11F, System.Drawing.FontStyle.Bold);
				this.letter1.Location		= new System.Drawing.Point(165, 10);
				this.letter1.Size			= new System.Drawing.Size(14, 20);
				
				this.letter2.Font			= new System.Drawing.Font("Comic Sans MS", 11F, System.Drawing.FontStyle.Bold);
				this.letter2.Location		= new System.Drawing.Point(180, 10);
				this.letter2.Size			= new System.Drawing.Size(14, 20);

				this.letter3.Font			= new System.Drawing.Font("Comic Sans MS", 11F, System.Drawing.FontStyle.Bold);
				this.letter3.Location		= new System.Drawing.Point(195, 10);
				this.letter3.Size			= new System.Drawing.Size(14, 20);

				this.letter4.Font			= new System.Drawing.Font("Comic Sans MS", 11F, System.Drawing.FontStyle.Bold);
				this.letter4.Location		= new System.Drawing.Point(210, 10);
				this.letter4.Size			= new System.Drawing.Size(14, 20);

				this.letter5.Font			= new System.Drawing.Font("Comic Sans MS", 11F, System.Drawing.FontStyle.Bold);
				this.letter5.Location		= new System.Drawing.Point(225, 10);
				this.letter5.Size			= new System.Drawing.Size(14, 20);

				this.letter6.Font			= new System.Drawing.Font("Comic Sans MS", 11F, System.Drawing.FontStyle.Bold);
				this.letter6.Location		= new System.Drawing.Point(240, 10);
				this.letter6.Size			= new System.Drawing.Size(14, 20);

				this.letter7.Font			= new System.Drawing.Font("Comic Sans MS", 11F, System.Drawing.FontStyle.Bold);
				this.letter7.Location		= new System.Drawing.Point(255, 10);
				this.letter7.Size			= new System.Drawing.Size(14, 20);

				this.letter8.Font			= new System.Drawing.Font("Comic Sans MS", 11F, System.Drawing.FontStyle.Bold);
				this.letter8.Location		= new System.Drawing.Point(270, 10);
				this.letter8.Size			= new System.Drawing.Size(14, 20);

				this.letter9.Font			= new System.Drawing.Font("Comic Sans MS", 11F, System.Drawing.FontStyle.Bold);
				this.letter9.Location		= new System.Drawing.Point(285, 10);
				this.letter9.Size			=new System.Drawing.Size(14, 20);
				
				this.pictureBox1.Image		= ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
				this.pictureBox1.Location	= new System.Drawing.Point(37 - (imageXOffs), 5 - imageYOffs);
				this.pictureBox1.Size		= new System.Drawing.Size(160, 100);

				this.rightFootBox.Location	= new System.Drawing.Point(71 - (imageXOffs), 71 - imageYOffs);
				this.rightFootBox.Size		= new System.Drawing.Size(20, 24);
				
				this.leftFootBox.Location	= new System.Drawing.Point(53 - (imageXOffs), 61 - imageYOffs);
				this.leftFootBox.Size		= new System.Drawing.Size(24, 34);

				this.rightArmBox.Location	= new System.Drawing.Point(73 - (imageXOffs), 43 - imageYOffs);
				this.rightArmBox.Size		= new System.Drawing.Size(24, 16);
				
				this.leftArmBox.Location	= new System.Drawing.Point(37 - (imageXOffs), 41 - imageYOffs);
				this.leftArmBox.Size		= new System.Drawing.Size(40, 23);

				this.headBox.Location		= new System.Drawing.Point(53 - (imageXOffs), 19 - imageYOffs);
				this.headBox.Size			= new System.Drawing.Size(33, 26);

				this.gallowsBox1.Location	= new System.Drawing.Point(54 - (imageXOffs), 5 - imageYOffs);
				this.gallowsBox1.Size		= new System.Drawing.Size(118, 16);

				this.gallowsBox2.Location	= new System.Drawing.Point(165 - (imageXOffs), 5 - imageYOffs);
				this.gallowsBox2.Size		= new System.Drawing.Size(32, 83);

				this.gallowsBox3.Location	= new System.Drawing.Point(101 - (imageXOffs), 85 - imageYOffs);
				this.gallowsBox3.Size		= new System.Drawing.Size(100, 20);

				this.statusLabel.Font		= new System.Drawing.Font("Comic Sans MS", 10.75F, System.Drawing.FontStyle.Bold);
				this.statusLabel.Location	= new System.Drawing.Point(165, 84);
				this.statusLabel.Size		= new System.Drawing.Size(160, 22);
				this.statusLabel.TextAlign	= System.Drawing.ContentAlignment.TopLeft;

				this.screenMode = Utility.ScreenMode.LANDSCAPE;
			}
		}

		/// <summary>
		/// After a win or loss, a tap on the form or on the picture (handler below) starts a new
		/// game without confirmation; during play taps do nothing.
		/// </summary>
		private void HangmanForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.gameOver == true)
			{
				BeginGame();
			}
		}

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			if (this.gameOver == true)
			{
				BeginGame();
			}
		}

		/// <summary>
		/// Cancels the close when the player declines the ExitGame prompt.
		/// </summary>
		private void HangmanForm_Closing(object sender, CancelEventArgs e)
		{
			if (!ExitGame())
				e.Cancel = true;
		}

		/// <summary>
		/// The streak manager renders its own stats view, with this form passed as owner.
		/// </summary>
		private void highScoresItem_Click(object sender, EventArgs e)
		{
			this.streaksHighScoreMgr.ViewStreaksHighScoreList(this);
		}

		#endregion
	}
}
