/*
 * Launcher window that lists the bundled games and opens the chosen one as a dialog. At
 * construction the form is sized to the screen's working area, and the last high-score name and
 * the player filter are read from the registry. The radio buttons are set from that filter, and
 * gameList is built and copied into the list view. The radio buttons share one handler, which
 * refills the list from gameList and writes the filter back. Activating an item maps its text back
 * to a game form, so the display-name constants are also the lookup keys.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using ZalraNix.Yahtzee;
using ZalraNix.Scramble;
using ZalraNix.RushHour;
using ZalraNix.Hangman;
using ZalraNix.TicTacToe;
using ZalraNix.Boxes;
using ZalraNix.MineSweeper;
using ZalraNix.Concentration;
using ZalraNix.Checkers;
using ZalraNix.Boggle;
using ZalraNix.ConnectFour;
using ZalraNix.Simon;
using ZalraNix.Othello;
using ZalraNix.Freecell;

namespace ZalraNix
{
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Registry subkey under the base path that holds this form's values, such as the last
		/// high-score name.
		/// </summary>
		const string KEYNAME = "MainForm";

		/// <summary>
		/// Registry value for the player filter, stored under the base key itself (empty subkey): 0
		/// means one-player games, 1 means two-player games, and anything else means all games.
		/// </summary>
		const string NUM_PLAYER_GAME_SETTING = "NumPlayerSetting";
		
		/// <summary>
		/// Help file name, opened by Utility.ShowHelp with an optional #anchor.
		/// </summary>
		public const string HELP_FILE = "ZalraNix.htm";

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem gameMenu;
		private System.Windows.Forms.MenuItem aboutItem;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.RadioButton onePlayer;
		private System.Windows.Forms.RadioButton twoPlayer;
		private System.Windows.Forms.RadioButton allGames;
		
		/// <summary>
		/// FillListView and listView_ItemActivate both compare item text against these names, so
		/// renaming one changes both what is shown and what is matched.
		/// </summary>
		const string GAME_BOGGLE = "Word Hunt";
		const string GAME_BOXES = "Boxes";
		const string GAME_CHECKERS = "Checkers";
		const string GAME_CONNECTFOUR = "Four-in-a-Row";
		const string GAME_FREECELL = "Freecell";
		const string GAME_HANGMAN = "Hangman";
		const string GAME_MEMORY = "Memory";
		const string GAME_MINESWEEPER = "Mine Sweeper";
		const string GAME_OTHELLO = "Reversi";
		const string GAME_RUSHHOUR = "Rush Hour";
		const string GAME_SCRAMBLE = "Scramble";
		const string GAME_SIMON = "Simon Says";
		const string GAME_TICTACTOE = "Tic Tac Toe";
		const string GAME_YAHTZEE = "Yacht Z";
		
		/// <summary>
		/// GameEntry objects in image-list order, built once by BuildGameList and filtered into the
		/// list view.
		/// </summary>
		ArrayList gameList;

		/// <summary>
		/// Name last entered for high scores; it is read at startup and written back by the
		/// HighScoreName setter.
		/// </summary>
		private string highScoreName;
		const string lastHighScoreNameRegKey = "LastUsedName";

		/// <summary>
		/// One launcher entry: its display name, its index into imageList1, and whether it counts
		/// as a one-player game for the filter.
		/// </summary>
		public class GameEntry
		{
			public string gameName;
			public int imageListIndex;
			public bool onePlayerGame;

			public GameEntry(string name, int index, bool onePlayer)
			{
				gameName = name;
				imageListIndex = index;
				onePlayerGame = onePlayer;
			}
		}

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Resize += new System.EventHandler(this.MainForm_Resize);

			// As on the device, the window fills the screen's working area; the device's title bar
			// lies outside it, so the window takes no border of its own.
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.Bounds = Screen.PrimaryScreen.WorkingArea;

			// Sizes the list and places the radio buttons from the working area, so it must run
			// after InitializeComponent has created the controls.
			SetupBoardForScreenLayout();

			// "MyName" is used whenever the key or value cannot be read.
			highScoreName = Utility.ReadStringFromRegistry(KEYNAME, lastHighScoreNameRegKey, "MyName");

			// The default of 2 shows all games on first run.
			int numPlayer = Utility.ReadIntFromRegistry("", NUM_PLAYER_GAME_SETTING, 2);

			// Checking a button fires NumPlayerCheckedChanged, which is wired in
			// InitializeComponent, before gameList exists; FillListView's null check makes that
			// call do nothing, and the handler stores the same value.
			onePlayer.Checked = false;
			twoPlayer.Checked = false;
			allGames.Checked = false;

			if (numPlayer == 0)
			{
				onePlayer.Checked = true;
			}
			else if (numPlayer == 1)
			{
				twoPlayer.Checked = true;
			}
			else
			{
				allGames.Checked = true;
			}

			// Writing the value back creates the registry entry even when the default was used; an
			// out-of-range value is stored unchanged.
			Utility.WriteIntToRegistry("", NUM_PLAYER_GAME_SETTING, numPlayer);

			// BuildGameList must come first, because FillListView returns without doing anything
			// while gameList is null.
			BuildGameList();
			FillListView();

			//	To get single clicks instead
			listView.Activation = System.Windows.Forms.ItemActivation.OneClick;
		}

		/// <summary>
		/// The post-increment hands out indexes 0 to 13 in insertion order, so the order of these
		/// adds must match the order in which the 14 images are added to imageList1.
		/// </summary>
		private void BuildGameList()
		{
			gameList = new ArrayList();

			int imageList = 0;
			gameList.Add(new GameEntry(GAME_BOXES, imageList++, false));
			gameList.Add(new GameEntry(GAME_CHECKERS, imageList++, false));
			gameList.Add(new GameEntry(GAME_CONNECTFOUR, imageList++, false));
			gameList.Add(new GameEntry(GAME_FREECELL, imageList++, true));
			gameList.Add(new GameEntry(GAME_HANGMAN, imageList++, true));
			gameList.Add(new GameEntry(GAME_MEMORY, imageList++, true));
			gameList.Add(new GameEntry(GAME_MINESWEEPER, imageList++, true));
			gameList.Add(new GameEntry(GAME_OTHELLO, imageList++, false));
			gameList.Add(new GameEntry(GAME_RUSHHOUR, imageList++, true));
			gameList.Add(new GameEntry(GAME_SCRAMBLE, imageList++, true));
			gameList.Add(new GameEntry(GAME_SIMON, imageList++, true));
			gameList.Add(new GameEntry(GAME_TICTACTOE, imageList++, false));
			gameList.Add(new GameEntry(GAME_BOGGLE, imageList++, true));
			gameList.Add(new GameEntry(GAME_YAHTZEE, imageList++, true));
		}

		/// <summary>
		/// Rebuilds the items from gameList under the current radio selection. "1 Player" keeps
		/// only one-player games, "2 Player" keeps only the rest, and "All Games" keeps both. Rush
		/// Hour is dropped whenever Utility.GetRushHourEnabled returns false.
		/// </summary>
		private void FillListView()
		{
			if (gameList == null)
				return;

			listView.Items.Clear();

			for (int i = 0; i < gameList.Count; ++i)
			{
				GameEntry game = (GameEntry) gameList[i];

				if (game.onePlayerGame && twoPlayer.Checked)
					continue;

				if (!game.onePlayerGame && onePlayer.Checked)
					continue;

				if ((game.gameName.CompareTo(GAME_RUSHHOUR) == 0) && !Utility.GetRushHourEnabled())
					continue;

				ListViewItem item1 = new ListViewItem(game.gameName);
				item1.ImageIndex = game.imageListIndex;
				listView.Items.Add(item1);
			}
		}
		
		/// <summary>
		/// Entry point; Application.Run returns once this form closes.
		/// </summary>
		static void Main() 
		{
			Application.Run(new MainForm());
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.gameMenu = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.listView = new System.Windows.Forms.ListView();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.onePlayer = new System.Windows.Forms.RadioButton();
			this.twoPlayer = new System.Windows.Forms.RadioButton();
			this.allGames = new System.Windows.Forms.RadioButton();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.gameMenu);
			// 
			// gameMenu
			// 
			this.gameMenu.MenuItems.Add(this.aboutItem);
			this.gameMenu.MenuItems.Add(this.exitItem);
			this.gameMenu.Text = "Game";
			// 
			// aboutItem
			// 
			this.aboutItem.Text = "About ZalraNix...";
			this.aboutItem.Click += new System.EventHandler(this.aboutItem_Click);
			// 
			// exitItem
			// 
			this.exitItem.Text = "Exit";
			exitItem.Click += new EventHandler(exitItem_Click);
			// 
			// listView
			// 
			listView.LargeImageList = imageList1;
			listView.Size = new System.Drawing.Size(240, 240);
			listView.ItemActivate += new EventHandler(listView_ItemActivate);
			// 
			// imageList1
			// 
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource1")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource2")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource3")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource4")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource5")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource6")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource7")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource8")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource9")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource10")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource11")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource12")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource13")));
			this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
			// 
			// onePlayer
			// 
			onePlayer.Font = new Font("Comic Sans MS", 9, FontStyle.Bold);
			onePlayer.Location = new System.Drawing.Point(3, 243);
			onePlayer.Size = new System.Drawing.Size(71, 20);
			onePlayer.Text = "1 Player";
			onePlayer.CheckedChanged += new EventHandler(NumPlayerCheckedChanged);
			// 
			// twoPlayer
			// 
			twoPlayer.Font = new Font("Comic Sans MS", 9, FontStyle.Bold);
			twoPlayer.Location = new System.Drawing.Point(77, 243);
			twoPlayer.Size = new System.Drawing.Size(76, 20);
			twoPlayer.Text = "2 Player";
			twoPlayer.CheckedChanged += new EventHandler(NumPlayerCheckedChanged);
			// 
			// allGames
			// 
			allGames.Font = new Font("Comic Sans MS", 9, FontStyle.Bold);
			allGames.Location = new System.Drawing.Point(154, 243);
			allGames.Size = new System.Drawing.Size(80, 20);
			allGames.Text = "All Games";
			allGames.CheckedChanged += new EventHandler(NumPlayerCheckedChanged);
			// 
			// MainForm
			// 
			this.Controls.Add(listView);
			this.Controls.Add(allGames);
			this.Controls.Add(twoPlayer);
			this.Controls.Add(onePlayer);
			this.Menu = this.mainMenu;
			this.Text = "ZalraNix";
		}
		#endregion
        
		/// <summary>
		/// Example: with a 20-pixel radio height and a working area 294 high, sizeForHighScores is
		/// 30. The buttons then sit at y = 294 - 20 - 30 = 244 and the list is 294 - 20 - 35 = 239
		/// high, leaving 5 pixels between them. Layout follows the screen working area, not the
		/// form's current size.
		/// </summary>
		private void SetupBoardForScreenLayout()
		{
			Rectangle rect = Screen.PrimaryScreen.WorkingArea;

			int y = onePlayer.Height;
			int sizeForHighScores = (int) (y * 1.5f);
			int yBottom = rect.Height - 20 - sizeForHighScores;

			listView.Bounds = new Rectangle(0, 0, rect.Width - 1, rect.Height - 20 - (int) (y * 1.75f));
			onePlayer.Location = new Point(1, yBottom);
			twoPlayer.Location = new Point(75, yBottom);
			allGames.Location = new Point(153, yBottom);
		}

		/// <summary>
		/// Maps the activated item's text to a new game form, passing this form in, and shows it
		/// through Dialogs.ShowDialog; text that matches no constant opens nothing.
		/// </summary>
		private void listView_ItemActivate(object sender, EventArgs e)
		{
			ListViewItem item = listView.FocusedItem;

			Form game = null;

			if (item.Text == GAME_HANGMAN)
			{
				game = new HangmanForm(this);
			}
			else if (item.Text == GAME_TICTACTOE)
			{
				game = new TicTacToeForm(this);
			}
			else if (item.Text == GAME_YAHTZEE)
			{
				game = new YahtzeeForm(this);
			}
			else if (item.Text == GAME_SCRAMBLE)
			{
				game = new ScrambleForm(this);
			}
			else if (item.Text == GAME_RUSHHOUR)
			{
				game = new RushHourForm(this);
			}
			else if (item.Text == GAME_BOXES)
			{
				game = new BoxesForm(this);
			}
			else if (item.Text == GAME_MINESWEEPER)
			{
				game = new MineSweeperForm(this);
			}
			else if (item.Text == GAME_MEMORY)
			{
				game = new ConcentrationForm(this);
			}
			else if (item.Text == GAME_CHECKERS)
			{
				game = new CheckersForm(this);
			}
			else if (item.Text == GAME_BOGGLE)
			{
				game = new BoggleForm(this);
			}
			else if (item.Text == GAME_CONNECTFOUR)
			{
				game = new ConnectFourForm(this);
			}
			else if (item.Text == GAME_SIMON)
			{
				game = new SimonForm(this);
			}
			else if (item.Text == GAME_OTHELLO)
			{
				game = new OthelloForm(this);
			}
			else if (item.Text == GAME_FREECELL)
			{
				game = new FreecellForm(this);
			}

			if (game != null)
			{
				Dialogs.ShowDialog(game, this);
			}

			listView.LargeImageList = listView.LargeImageList;
		}

		private void exitItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void aboutItem_Click(object sender, EventArgs e)
		{
			AboutForm aboutForm = new AboutForm();
			
			Dialogs.ShowDialog(aboutForm, this);
		}

		/// <summary>
		/// Reapplies the layout, which reads the screen's working area rather than the new form
		/// size.
		/// </summary>
		private void MainForm_Resize(object sender, EventArgs e)
		{
			SetupBoardForScreenLayout();
		}

		/// <summary>
		/// Linear search that returns the index of the first item whose text matches exactly, or -1
		/// if none does.
		/// </summary>
		private int FindListViewItem(ListView listView, string text)
		{
			for (int i = 0; i < listView.Items.Count; ++i)
			{
				if (listView.Items[i].Text == text)
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Shared by all three radio buttons, so it can run both for the button being cleared and
		/// for the one being set; refilling and storing give the same result either way. The
		/// selection maps to 0, 1 or 2, as in the constructor.
		/// </summary>
		private void NumPlayerCheckedChanged(object sender, EventArgs e)
		{
			FillListView();

			int numPlayers = 0;
			if (onePlayer.Checked)
			{
				numPlayers = 0;
			}
			else if (twoPlayer.Checked)
			{
				numPlayers = 1;
			}
			else
			{
				numPlayers = 2;
			}

			Utility.WriteIntToRegistry("", NUM_PLAYER_GAME_SETTING, numPlayers);
		}

		/// <summary>
		/// The setter saves each new name at once under this form's registry key, and that is the
		/// value read back at the next startup.
		/// </summary>
		public string HighScoreName
		{
			get
			{
				return highScoreName;
			}

			set
			{
				highScoreName = value;
				Utility.WriteStringToRegistry(KEYNAME, lastHighScoreNameRegKey, highScoreName);
			}
		}

		/// <summary>
		/// Returns the registry value name, not the stored name.
		/// </summary>
		public string HighScoreNameRegKey
		{
			get
			{
				return lastHighScoreNameRegKey;
			}
		}
	}
}
