/*
 * Runs a Rush Hour sliding-block puzzle on a Windows CE form. Puzzle layouts, and their grouping
 * into five skill levels, are read from an embedded binary resource, and the chosen layout becomes
 * draggable vehicle controls placed on a 6-by-6 Grid. Mouse events on those controls move a
 * vehicle one cell at a time along its axis when the Grid reports the next cell open, and driving
 * the last escape car off the right edge wins. Wins are kept as bit flags, 31 puzzles per registry
 * value, next to the last puzzle shown and the puzzle count. BeginGame must run whenever the
 * current layout changes, because it clears the old vehicles and rebuilds the board.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Text;
using Microsoft.WindowsCE.Forms;

namespace ZalraNix.RushHour
{
	/// <summary>
	/// Owns all game state: the loaded layouts and levels, the vehicles of the puzzle in play, the
	/// occupancy Grid and the win bit masks.
	/// </summary>
	public class RushHourForm : Form
	{
		private const string GAME_NAME = "Rush Hour";
		private const string KEYNAME = "RushHour";
		/// <summary>
		/// Registry value holding the zero-based index of the puzzle last shown, so the next launch
		/// reopens it.
		/// </summary>
		private const string VALUENAME = "LastPuzzle";
		/// <summary>
		/// Registry value holding how many layouts existed when progress was last saved; a mismatch
		/// makes ReadProgressData discard stored progress.
		/// </summary>
		private const string PUZZLECOUNT = "PuzzleCount";
		private const string TEXTLAYOUT_FILE = "ZalraNix.RushHour.Layouts.txt";
		private const string BINARY_LAYOUT_FILE = "ZalraNix.RushHour.layouts.bin";
		/// <summary>
		/// Number of puzzles whose win flags share one registry value, one bit each. With 31, the
		/// highest bit offset is 30, so every mask and every stored value stays within a positive
		/// Int32 for the Convert.ToInt32 call in GetWonLayout.
		/// </summary>
		private const int PROGRESSVALUE_SIZE = 31;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem gameItem;
		private System.Windows.Forms.MenuItem aboutItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem startGameItem;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.PictureBox gridPictBox;
		private System.Windows.Forms.Label winLabel;
		private System.Windows.Forms.Label difficultyLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label puzzleLabel;
		private System.Windows.Forms.Button prevButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem beginnerItem;
		private System.Windows.Forms.MenuItem intermediateItem;
		private System.Windows.Forms.MenuItem advancedItem;
		private System.Windows.Forms.MenuItem expertItem;
		private System.Windows.Forms.MenuItem grandMasterItem;
		private System.Windows.Forms.MenuItem goToPuzzleItem;
		private System.Windows.Forms.CheckBox completedBox;
		private System.Windows.Forms.MenuItem resetItem;
		private System.Windows.Forms.MenuItem helpItem;

		/// <summary>
		/// The order of steps matters. levelNameList must be filled before LoadVehicleLayouts,
		/// which names each Level from it. levelList must exist before GetLevelFromLayout is
		/// called. completionList, grid and the vehicle list must be ready before BeginGame reads
		/// them.
		/// </summary>
		public RushHourForm(System.Windows.Forms.Form parent)
		{
			InitializeComponent();
			parentForm = parent;
			this.winLabel.Visible = false;
			this.layoutList = new ArrayList();
			this.levelList = new ArrayList();
			this.levelNameList = new ArrayList();
			this.completionList = new ArrayList();
			levelNameList.Add("Beginner");
			levelNameList.Add("Intermediate");
			levelNameList.Add("Advanced");
			levelNameList.Add("Expert");
			levelNameList.Add("Grand Master");
			LoadVehicleLayouts();
			// 0 is passed as the fallback when no puzzle index has been stored yet; the value must
			// fall inside some level's range, or GetLevelFromLayout cannot find one.
			currentLayout = Utility.ReadIntFromRegistry(KEYNAME, VALUENAME, 0);
			this.curSkillLevel = GetLevelFromLayout(currentLayout).skillLevel;
			this.grid = new Grid();
			this.currentGameVehicleList = new ArrayList();
			ReadProgressData();
			BeginGame();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RushHourForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.gameItem = new System.Windows.Forms.MenuItem();
			this.resetItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.beginnerItem = new System.Windows.Forms.MenuItem();
			this.intermediateItem = new System.Windows.Forms.MenuItem();
			this.advancedItem = new System.Windows.Forms.MenuItem();
			this.expertItem = new System.Windows.Forms.MenuItem();
			this.grandMasterItem = new System.Windows.Forms.MenuItem();
			this.goToPuzzleItem = new System.Windows.Forms.MenuItem();
			this.startGameItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.aboutItem = new System.Windows.Forms.MenuItem();
			this.gridPictBox = new System.Windows.Forms.PictureBox();
			this.winLabel = new System.Windows.Forms.Label();
			this.difficultyLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.puzzleLabel = new System.Windows.Forms.Label();
			this.prevButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.completedBox = new System.Windows.Forms.CheckBox();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.gameItem);
			// 
			// gameItem
			// 
			this.gameItem.MenuItems.Add(this.resetItem);
			this.gameItem.MenuItems.Add(this.menuItem2);
			this.gameItem.MenuItems.Add(this.goToPuzzleItem);
			this.gameItem.MenuItems.Add(this.startGameItem);
			this.gameItem.MenuItems.Add(this.exitItem);
			this.gameItem.MenuItems.Add(this.menuItem1);
			this.gameItem.MenuItems.Add(this.helpItem);
			this.gameItem.MenuItems.Add(this.aboutItem);
			this.gameItem.Text = "Game";
			this.gameItem.Popup += new System.EventHandler(this.gameItem_Popup);
			// 
			// resetItem
			// 
			this.resetItem.Text = "Reset Rush Hour Progress";
			this.resetItem.Click += new System.EventHandler(this.resetItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.beginnerItem);
			this.menuItem2.MenuItems.Add(this.intermediateItem);
			this.menuItem2.MenuItems.Add(this.advancedItem);
			this.menuItem2.MenuItems.Add(this.expertItem);
			this.menuItem2.MenuItems.Add(this.grandMasterItem);
			this.menuItem2.Text = "Go to Level";
			// 
			// beginnerItem
			// 
			this.beginnerItem.Text = "Beginner";
			this.beginnerItem.Click += new System.EventHandler(this.OnChangeLevel);
			// 
			// intermediateItem
			// 
			this.intermediateItem.Text = "Intermediate";
			this.intermediateItem.Click += new System.EventHandler(this.OnChangeLevel);
			// 
			// advancedItem
			// 
			this.advancedItem.Text = "Advanced";
			this.advancedItem.Click += new System.EventHandler(this.OnChangeLevel);
			// 
			// expertItem
			// 
			this.expertItem.Text = "Expert";
			this.expertItem.Click += new System.EventHandler(this.OnChangeLevel);
			// 
			// grandMasterItem
			// 
			this.grandMasterItem.Text = "Grand Master";
			this.grandMasterItem.Click += new System.EventHandler(this.OnChangeLevel);
			// 
			// goToPuzzleItem
			// 
			this.goToPuzzleItem.Text = "Go to Puzzle...";
			this.goToPuzzleItem.Click += new System.EventHandler(this.goToPuzzleItem_Click);
			// 
			// startGameItem
			// 
			this.startGameItem.Text = "Restart Puzzle";
			this.startGameItem.Click += new System.EventHandler(this.startGameItem_Click);
			// 
			// exitItem
			// 
			this.exitItem.Text = "Close Game";
			this.exitItem.Click += new System.EventHandler(this.exitItem_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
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
			// gridPictBox
			// 
			this.gridPictBox.Image = ((System.Drawing.Image)(resources.GetObject("gridPictBox.Image")));
			this.gridPictBox.Location = new System.Drawing.Point(4, 24);
			this.gridPictBox.Size = new System.Drawing.Size(234, 210);
			// 
			// winLabel
			// 
			this.winLabel.Font = new System.Drawing.Font("Comic Sans MS", 20.25F, System.Drawing.FontStyle.Bold);
			this.winLabel.Location = new System.Drawing.Point(16, 78);
			this.winLabel.Size = new System.Drawing.Size(208, 40);
			this.winLabel.Text = "You Win!!";
			this.winLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// difficultyLabel
			// 
			this.difficultyLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.difficultyLabel.Location = new System.Drawing.Point(7, 4);
			this.difficultyLabel.Size = new System.Drawing.Size(95, 20);
			this.difficultyLabel.Text = "Intermediate";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(99, 4);
			this.label3.Size = new System.Drawing.Size(52, 20);
			this.label3.Text = "Puzzle:";
			// 
			// puzzleLabel
			// 
			this.puzzleLabel.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.puzzleLabel.Location = new System.Drawing.Point(150, 4);
			this.puzzleLabel.Size = new System.Drawing.Size(24, 20);
			this.puzzleLabel.Text = "33";
			// 
			// prevButton
			// 
			this.prevButton.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.prevButton.Location = new System.Drawing.Point(8, 241);
			this.prevButton.Size = new System.Drawing.Size(104, 20);
			this.prevButton.Text = "Previous Puzzle";
			this.prevButton.Click += new System.EventHandler(this.prevButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
			this.nextButton.Location = new System.Drawing.Point(128, 241);
			this.nextButton.Size = new System.Drawing.Size(104, 20);
			this.nextButton.Text = "Next Puzzle";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// completedBox
			// 
			this.completedBox.Enabled = false;
			this.completedBox.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.completedBox.Location = new System.Drawing.Point(185, 4);
			this.completedBox.Size = new System.Drawing.Size(54, 20);
			this.completedBox.Text = "Won";
			// 
			// RushHourForm
			// 
			this.Controls.Add(this.prevButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.puzzleLabel);
			this.Controls.Add(this.difficultyLabel);
			this.Controls.Add(this.winLabel);
			this.Controls.Add(this.gridPictBox);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.completedBox);
			this.Menu = this.mainMenu1;
			this.Text = GAME_NAME;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.RushHourForm_Closing);
		}

		/// <summary>
		/// Rebuilds the board for currentLayout. It disposes the previous puzzle's vehicle
		/// controls, resets the drag and win flags, clears the Grid, then adds one vehicle per
		/// VehicleInfo in the layout.
		/// </summary>
		private void BeginGame()
		{
			foreach (Vehicle vehicle in this.currentGameVehicleList)
			{
				this.Controls.Remove(vehicle.vehicleControl);
				vehicle.vehicleControl.Dispose();
			}
			// Saving here means every puzzle change, restart or first start records the puzzle to
			// reopen next time.
			Utility.WriteIntToRegistry(KEYNAME, VALUENAME, currentLayout);
			this.movedACar = false;
			this.gameOver = false;
			this.winLabel.Visible = false;
			this.curVehicle = null;
			this.currentGameVehicleList.Clear();
			// The Grid must be emptied before AddVehicle places the new cars, or cells from the
			// previous puzzle would still block moves.
			this.grid.Reset();
			UpdatePrevNextButtons();
			LayoutInst layout = (LayoutInst)(layoutList[currentLayout]);
			for (int i = 0; i < layout.vehicleList.Count; i++)
			{
				VehicleInfo info = (VehicleInfo)(layout.vehicleList[i]);
				AddVehicle(info.type, info.vehicleColor, info.GetStart(), info.GetEnd(),info.escapeCar);
			}
			// currentLayout is zero-based; the label shows it one-based, so index 0 reads "1".
			puzzleLabel.Text = string.Format("{0}", currentLayout + 1);
			difficultyLabel.Text = this.GetLevelFromLayout(currentLayout).levelName;
			this.completedBox.Checked = GetWonLayout(currentLayout);
		}
		///<summary>
		///Load the car/truck layout data.
		/// </summary>
		private void LoadVehicleLayouts() 
		{
			LoadBinaryVehicleLayoutFile();
		}
		/// <summary>
		/// Fills completionList with one UInt32 bit mask per group of 31 puzzles. The count is
		/// rounded up: 100 layouts give 100 / 31 = 3 with remainder 7, so 4 values named Progress1
		/// to Progress4.
		/// </summary>
		private void ReadProgressData()
		{
			int oldPuzzleCount = Utility.ReadIntFromRegistry(KEYNAME, PUZZLECOUNT, 0);
			int numValues = layoutList.Count / PROGRESSVALUE_SIZE;
			if ((layoutList.Count % PROGRESSVALUE_SIZE) > 0)
			{
				numValues++;
			}
			// Stored masks are trusted only when the layout count matches the saved count, because
			// bit positions would no longer line up with puzzles otherwise. On a mismatch every
			// puzzle starts unwon. The zeros reach the registry only on the next
			// WriteProgressData.
			if (oldPuzzleCount == layoutList.Count)
			{
				for (int i = 0; i < numValues; i++)
				{
					string valuename = string.Format("Progress{0}", i + 1);
					this.completionList.Add(Utility.ReadUIntFromRegistry(KEYNAME,valuename,0));
				}
			}
			else
			{
				// Need to initialize the progress for all the puzzles 
				for (int i = 0; i < numValues; i++)
				{
					this.completionList.Add(0u);
				}
			}
			Utility.WriteIntToRegistry(KEYNAME,PUZZLECOUNT,layoutList.Count);
		}
		/// <summary>
		/// Writes each mask in completionList back as Progress1 to ProgressN, using the same
		/// rounded-up count as ReadProgressData so the names match.
		/// </summary>
		private void WriteProgressData()
		{
			int numValues = layoutList.Count / PROGRESSVALUE_SIZE;
			if ((layoutList.Count % PROGRESSVALUE_SIZE) > 0)
			{
				numValues++;
			}
			for (int i = 0; i < numValues; i++)
			{
				string valuename = string.Format("Progress{0}", i + 1);
				Utility.WriteUIntToRegistry(KEYNAME,valuename,Convert.ToUInt32(this.completionList[i]));
			}
		}
		/// <summary>
		/// Locates a puzzle's win bit. For layout 40: ndx = 40 / 31 = 1 and bitOffset = 40 % 31 =
		/// 9, so the result is bit 9 (mask 512) of the second value, Progress2.
		/// </summary>
		private bool GetWonLayout(int layout)
		{
			int ndx = layout / PROGRESSVALUE_SIZE;
			int bitOffset = layout % PROGRESSVALUE_SIZE;
			int mask = (1 << bitOffset);
			if ((Convert.ToInt32(this.completionList[ndx]) & mask) == mask)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Zeros every mask, saves them all, then refreshes the Won box for the puzzle on screen.
		/// </summary>
		private void ResetAllProgress()
		{
			for (int i = 0; i < this.completionList.Count;i++)
			{
				this.completionList[i] = 0u;
			}
			WriteProgressData();
			UpdateWonPuzzleCheckbox();
		}
		private void UpdateWonPuzzleCheckbox()
		{
			this.completedBox.Checked = GetWonLayout(currentLayout);		
		}
		/// <summary>
		/// Finds the Level whose inclusive firstLayout to lastLayout range holds the index,
		/// searching in list order. If no range matches, index stays -1 and the final indexing
		/// throws, so callers must pass an index covered by the loaded levels.
		/// </summary>
		private Level GetLevelFromLayout(int layout)
		{
			int index = -1;
			for (int i = 0; i < this.levelList.Count; i++)
			{
				Level l = (Level)(this.levelList[i]);
				if (layout >= l.firstLayout && layout <= l.lastLayout)
				{
					index = i;
					break;
				}
			}
			return (Level)(this.levelList[index]);
		}
		/// <summary>
		/// Previous is disabled on the first puzzle and Next on the last, so the buttons never
		/// produce an index outside layoutList.
		/// </summary>
		private void UpdatePrevNextButtons()
		{
			this.prevButton.Enabled = (currentLayout > 0);
			this.nextButton.Enabled = (currentLayout < (layoutList.Count - 1));
		}
		/// <summary>
		/// Counts escape cars still on the board. An escape car leaving the right edge is removed
		/// from the list, so this reaches 1 when the last one is being driven out.
		/// </summary>
		private int GetNumEscapeCars()
		{
			int count = 0;
			foreach (Vehicle vehicle in this.currentGameVehicleList)
			{
				if (vehicle.IsEscapeCar == true)
				{
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// Stored as single bytes in the binary layout resource, so the numeric order of these
		/// members must match the file; COLORTYPE_INVALID marks text the parser did not recognise.
		/// </summary>
		public enum ColorType
		{
			COLORTYPE_INVALID = -1,
			COLORTYPE_BLUE,
			COLORTYPE_LAVENDER,
			COLORTYPE_ORANGE,
			COLORTYPE_PINK,
			COLORTYPE_PURPLE,
			COLORTYPE_LIGHTYELLOW,
			COLORTYPE_RED,
			COLORTYPE_LIGHTGREEN,
			COLORTYPE_LIGHTBLUE,
			COLORTYPE_TAN,
			COLORTYPE_GREEN,
			COLORTYPE_OLIVE,
			COLORTYPE_GRAY,
			COLORTYPE_BROWN,
			COLORTYPE_YELLOW,
			COLORTYPE_COUNT
		}
		/// <summary>
		/// Numeric values double as indexes into levelList in GetFirstLayoutForLevel and match the
		/// skill byte in the binary resource.
		/// </summary>
		public enum SkillLevel
		{
			BEGINNER = 0,
			INTERMEDIATE = 1,
			ADVANCED = 2,
			EXPERT = 3,
			GRANDMASTER = 4,
			COUNT = 5
		}
		/// <summary>
		/// Reads the resource format also written by buildDataItem_Click: one byte of layout count,
		/// then five levels of three bytes each (first layout, last layout, skill), then for each
		/// layout a vehicle-count byte followed by seven fields per vehicle.
		/// </summary>
		private void LoadBinaryVehicleLayoutFile()
		{
			Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
			Stream fs = asm.GetManifestResourceStream(BINARY_LAYOUT_FILE);
			BinaryReader reader = new BinaryReader(fs,Encoding.Default);
			if (reader != null)
			{
				// A single byte, so the resource can describe at most 255 layouts.
				byte numLayouts = reader.ReadByte();
				this.layoutList.Clear();
				this.levelList.Clear();
				// Exactly five levels are read, matching the five names in levelNameList.
				for (int i = 0; i < 5; i++)
				{
					Level level = new Level(i,levelNameList[i].ToString());
					level.firstLayout = Convert.ToInt32(reader.ReadByte());
					level.lastLayout = Convert.ToInt32(reader.ReadByte());
					level.skillLevel = (SkillLevel)Convert.ToInt32(reader.ReadByte());

					this.levelList.Add(level);
				}
				for (int layoutIndex = 0; layoutIndex < numLayouts; layoutIndex++)
				{
					int numVehicles = reader.ReadByte();
					LayoutInst layout = new LayoutInst();
					for (int vehicleIndex = 0; vehicleIndex < numVehicles; vehicleIndex++)
					{
						VehicleInfo info = new VehicleInfo();
						info.startX = Convert.ToInt32(reader.ReadByte());
						info.startY = Convert.ToInt32(reader.ReadByte());
						info.endX = Convert.ToInt32(reader.ReadByte());
						info.endY = Convert.ToInt32(reader.ReadByte());
						info.vehicleColor = (ColorType)Convert.ToInt32(reader.ReadByte());
						// The stored boolean is true for a car and false for a truck.
						info.type = (reader.ReadBoolean() == true ? Vehicle.Type.CAR : Vehicle.Type.TRUCK);
						info.escapeCar = reader.ReadBoolean();
						layout.vehicleList.Add(info);
						info = null;
					}
					layoutList.Add(layout);
					layout = null;
				}
				reader.Close();
			}
			fs.Close();
		}

		/// <summary>
		/// Parses the plain-text layout format. Lines are trimmed and upper-cased. BEGINNEWLEVEL
		/// starts a level and closes the previous one, ENDLAYOUT commits the vehicles gathered so
		/// far as one layout, lines starting with ";" are skipped, and CAR or TRUCK lines give
		/// comma-separated colour, start X, start Y, end X, end Y and TRUE or FALSE.
		/// </summary>
		private void LoadTextVehicleLayoutFile()
		{
			Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
			Stream fs = asm.GetManifestResourceStream(TEXTLAYOUT_FILE);
			StreamReader reader = new StreamReader(fs);
			LayoutInst layout = new LayoutInst();
			VehicleInfo vehicleInfo = new VehicleInfo();
			string separators = " ,\t";
			char[] delimiters = separators.ToCharArray();
			// Each field is found by skipping forward to the first letter or digit after the
			// previous comma, so spaces and tabs around values are ignored.
			string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";
			char[] letterdelimiters = letters.ToCharArray();
			int index = -1;
			int start = 0;
			int letterIdx;
			string line;
			int levelIdx = -1;
			
			line = reader.ReadLine();
			while (line != null)
			{ 
				line = line.Trim();
				line = line.ToUpper();
				start = 0;
				if (line != string.Empty)
				{
					if (line.StartsWith("BEGINNEWLEVEL") == true)
					{
						// When a new level begins, the previous level ends at the last layout
						// committed so far.
						if (levelIdx >= 0)
						{
							((Level)levelList[levelList.Count - 1]).lastLayout = layoutList.Count - 1;
						}
						levelIdx++;
						Level level = new Level(levelIdx,levelNameList[levelIdx].ToString());
						level.firstLayout = layoutList.Count;
						this.levelList.Add(level);
					}
					else if (line == "ENDLAYOUT")
					{
						this.layoutList.Add(layout);
						layout = null;
						layout = new LayoutInst();
					}
					else if (line.StartsWith(";") == false) // comment line
					{
						line = line.TrimStart(delimiters);
						// The offsets after the keyword skip the word and one following character.
						// Lines starting with neither keyword are skipped without being added.
						if (line.Substring(0,5) == "TRUCK")
						{
							vehicleInfo.type = Vehicle.Type.TRUCK;
							start = 6;
						}
						else if (line.Substring(0,3) == "CAR")
						{
							vehicleInfo.type = Vehicle.Type.CAR;
							start = 4;
						}
						else
						{
							line = reader.ReadLine();
							continue;
						}
						index = line.IndexOf(",",start);
						letterIdx = line.IndexOfAny(letterdelimiters,start);
						// Traced on "CAR RED, 2, 3, 3, 3, TRUE": start is 4, the first comma
						// follows RED, and the colour is RED. The coordinates then become 1, 2, 2,
						// 2 after GetCoordinateFromText subtracts one, and the escape flag becomes
						// true.
						vehicleInfo.vehicleColor = GetColorFromText(line.Substring(letterIdx,index-letterIdx));
						start = index + 1;
						index = line.IndexOf(",",start);
						letterIdx = line.IndexOfAny(letterdelimiters,start);
						vehicleInfo.startX = GetCoordinateFromText(line.Substring(letterIdx,index-letterIdx));
						start = index + 1;
						index = line.IndexOf(",",start);
						letterIdx = line.IndexOfAny(letterdelimiters,start);
						vehicleInfo.startY = GetCoordinateFromText(line.Substring(letterIdx,index-letterIdx));
						start = index + 1;
						index = line.IndexOf(",",start);
						letterIdx = line.IndexOfAny(letterdelimiters,start);
						vehicleInfo.endX = GetCoordinateFromText(line.Substring(letterIdx,index-letterIdx));
						start = index + 1;
						index = line.IndexOf(",",start);
						letterIdx = line.IndexOfAny(letterdelimiters,start);
						vehicleInfo.endY = GetCoordinateFromText(line.Substring(letterIdx,index-letterIdx));
						start = index + 1;
						letterIdx = line.IndexOfAny(letterdelimiters,start);
						// The remainder of the line must be exactly TRUE or FALSE; any other
						// ending drops the whole vehicle line.
						if (line.Substring(letterIdx) == "TRUE")
						{
							vehicleInfo.escapeCar = true;
						}
						else if (line.Substring(letterIdx) == "FALSE")
						{
							vehicleInfo.escapeCar = false;
						}
						else
						{
							line = reader.ReadLine();
							continue;
						}
						layout.vehicleList.Add(vehicleInfo);
						vehicleInfo = null;
						vehicleInfo = new VehicleInfo();
					}
				}
				line = reader.ReadLine();
			}
			((Level)levelList[levelList.Count - 1]).lastLayout = layoutList.Count - 1;
		}

		///<summary>
		///Gets the integer conversion of the text. 
		/// </summary>
		/// <returns>The integer conversion of the text</returns>
		/// <param name="text">The text to convert to an integer</param>
		/// 
		private int GetCoordinateFromText(string text)
		{
			try
			{
				return (Convert.ToInt32(text) - 1);
			}
			catch
			{
				return -1;
			}
	
		}
		
		///<summary>
		///Gets the vehicle color from the text. 
		/// </summary>
		/// <returns>The Color ID assoicated with the text.</returns>
		/// <param name="text">The text to convert to a Color ID.</param>
		private ColorType GetColorFromText(string text)
		{
			ColorType color = ColorType.COLORTYPE_INVALID;


			switch (text)
			{
				case "BLUE":
					color = ColorType.COLORTYPE_BLUE;
					break;
				case "LAVENDER":
					color = ColorType.COLORTYPE_LAVENDER;
					break;
				case "ORANGE":
					color = ColorType.COLORTYPE_ORANGE;
					break;
				case "PINK":
					color = ColorType.COLORTYPE_PINK;
					break;
				case "PURPLE":
					color = ColorType.COLORTYPE_PURPLE;
					break;
				case "LIGHTYELLOW":
					color = ColorType.COLORTYPE_LIGHTYELLOW;
					break;
				case "RED":
					color = ColorType.COLORTYPE_RED;
					break;
				case "LIGHTGREEN":
					color = ColorType.COLORTYPE_LIGHTGREEN;
					break;
				case "LIGHTBLUE":
					color = ColorType.COLORTYPE_LIGHTBLUE;
					break;
				case "TAN":
					color = ColorType.COLORTYPE_TAN;
					break;
				case "GREEN":
					color = ColorType.COLORTYPE_GREEN;
					break;
				case "OLIVE":
					color = ColorType.COLORTYPE_OLIVE;
					break;
				case "GRAY":
					color = ColorType.COLORTYPE_GRAY;
					break;
				case "BROWN":
					color = ColorType.COLORTYPE_BROWN;
					break;
				case "YELLOW":
					color = ColorType.COLORTYPE_YELLOW;
					break;
			}
			return color;
			
		}
		///<summary>
		///Adds a vehicle to the form and board. 
		/// </summary>
		/// <param name="type">The type of vehicle (car or truck)</param>
		/// <param name="color">The vehicles color ID.</param>
		/// <param name="start">The vehicles starting coordinate.</param>
		/// <param name="end">The vehicles ending coordinate.</param>
		/// <param name="isEscapeCar">Is this an escape car?</param>
		/// 
		private void AddVehicle(Vehicle.Type type, ColorType color, Point start, Point end, bool isEscapeCar)
		{
			Vehicle vehicle = new Vehicle(type,start,end, isEscapeCar);
			vehicle.vehicleControl = new VehicleControl(type, vehicle.orientation,color,GetScreenPtFromGridPt(vehicle.startPt));
			vehicle.vehicleControl.MouseDown += new MouseEventHandler(this.OnCar_MouseDown);
			vehicle.vehicleControl.MouseUp += new MouseEventHandler(this.OnCar_MouseUp);
			vehicle.vehicleControl.MouseMove += new MouseEventHandler(this.OnCar_MouseMove);			
			this.Controls.Add(vehicle.vehicleControl);
			vehicle.vehicleControl.BringToFront();
			this.currentGameVehicleList.Add(vehicle);
			grid.PlaceCar(vehicle.startPt,vehicle.endPt);
		}

		///<summary>
		///Handles the vehicle control MouseDown event 
		/// </summary>
		///
		private void OnCar_MouseDown(object sender, MouseEventArgs	e)
		{
			this.curVehicle = GetVehicleFromControl((VehicleControl)sender);
			dragStartPt.X = e.X;
			dragStartPt.Y = e.Y;
		}
		///<summary>
		///Handles the vehicle control MouseUp event 
		/// </summary>
		///
		private void OnCar_MouseUp(object sender, MouseEventArgs e)
		{
			this.curVehicle = null;
			this.dragStartPt = Point.Empty;
		}
		///<summary>
		///Handles the vehicle control MouseMove event 
		/// </summary>
		private void OnCar_MouseMove(object sender, MouseEventArgs e)
		{
			if (this.gameOver == true)
			{
				return;
			}
			if (this.curVehicle == null)
			{
				return;
			}
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			Point ptDrag = new Point(e.X, e.Y);
			if (curVehicle.orientation == Vehicle.Orientation.EAST_WEST)
			{
				// A drag counts as leftward when the pointer leaves the control's left side or
				// travels more than one grid cell left of the press point; the other three
				// directions follow the same pattern.
				bool dragLeft = (ptDrag.X < 0 || (dragStartPt.X > ptDrag.X) && (dragStartPt.X - ptDrag.X) > Constants.GRID_SIZE);
				bool dragRight = (ptDrag.X > curVehicle.pixelWidth || (dragStartPt.X < ptDrag.X) && (ptDrag.X - dragStartPt.X) > Constants.GRID_SIZE);
				// Cells run from 0 to 5, so a move is tried only when the neighbouring cell exists
				// and the Grid reports it open.
				if (curVehicle.startPt.X > 0)
				{
					if (dragLeft && grid.IsOpen(curVehicle.startPt.X - 1, curVehicle.startPt.Y) == true)
					{
						MoveVehicleLeft(curVehicle);
						curVehicle.vehicleControl.Location = GetScreenPtFromGridPt(curVehicle.startPt);
						return;
					}
				}
				if (curVehicle.endPt.X < 5)
				{
					if (dragRight && grid.IsOpen(curVehicle.endPt.X + 1, curVehicle.startPt.Y))
					{
						MoveVehicleRight(curVehicle, false);
						curVehicle.vehicleControl.Location = GetScreenPtFromGridPt(curVehicle.startPt);
						return;
					}
				}
				// An escape car already at the right edge leaves the board when dragged right. If
				// it is the only escape car left the puzzle is won; otherwise it is taken off so
				// the remaining one must still be driven out.
				if (this.curVehicle.IsEscapeCar && curVehicle.endPt.X == 5)
				{
					if (dragRight)
					{
						if ((GetNumEscapeCars() == 1))
						{
							// gameOver is set before MoveVehicleRight so that call skips placing
							// the car back on the Grid beyond the right edge.
							this.gameOver = true;
							this.winLabel.Visible = true;
							this.winLabel.BringToFront();
							MoveVehicleRight(curVehicle,true);
							curVehicle.vehicleControl.Location = GetScreenPtFromGridPt(curVehicle.startPt);
							int ndx = this.currentLayout/PROGRESSVALUE_SIZE;
							int bitOffset = this.currentLayout % PROGRESSVALUE_SIZE;
							int mask = (1 << bitOffset);
							UInt32 curProgress = Convert.ToUInt32(this.completionList[ndx]);
							// The bit is added only when clear, which here equals a bitwise OR, so
							// winning a puzzle again leaves the mask unchanged.
							if ((curProgress & mask) != mask)
							{
								curProgress += (UInt32)mask;
							}
							this.completionList[ndx] = curProgress;
							this.WriteProgressData();
							UpdateWonPuzzleCheckbox();
							return;
						}
						else
						{
							// Removing the car from the form, the Grid and the vehicle list frees
							// its cells and lowers the GetNumEscapeCars count for the next escape
							// car.
							this.Controls.Remove(curVehicle.vehicleControl);
							grid.RemoveCar(curVehicle.startPt,curVehicle.endPt);
							this.currentGameVehicleList.Remove(curVehicle);
							this.curVehicle = null;
							return;
						}
					}
				}
			}
			else
			{
				// Vertical vehicles use the same one-cell rule along Y, with the bottom edge at
				// row 5; they never leave the board.
				bool dragUp = (ptDrag.Y < 0 || (dragStartPt.Y > ptDrag.Y) && (dragStartPt.Y - ptDrag.Y) > Constants.GRID_SIZE);
				bool dragDown = (ptDrag.Y > curVehicle.pixelHeight || (ptDrag.Y > dragStartPt.Y) && (ptDrag.Y - dragStartPt.Y > Constants.GRID_SIZE));

				if (curVehicle.startPt.Y > 0)
				{
					if (dragUp && grid.IsOpen(curVehicle.startPt.X, curVehicle.startPt.Y - 1))
					{
						MoveVehicleUp(curVehicle);
						curVehicle.vehicleControl.Location = GetScreenPtFromGridPt(curVehicle.startPt);
						return;
					}
				}
				if (curVehicle.endPt.Y < 5)
				{
					if (dragDown && grid.IsOpen(curVehicle.startPt.X, curVehicle.endPt.Y + 1))
					{
						MoveVehicleDown(curVehicle);
						curVehicle.vehicleControl.Location = GetScreenPtFromGridPt(curVehicle.startPt);
					}
				}
			}
		}
		///<summary>
		///Given a VehicleControl, finds the matching vehicle object. 
		/// </summary>
		/// <param name="control">The vehicle control to get the vehicle from.</param>
		/// <returns>The corresponding Vehicle instance.</returns>
		private Vehicle GetVehicleFromControl(VehicleControl control)
		{
			Vehicle vehicle = null;
			for (int i = 0; i < this.currentGameVehicleList.Count; i++)
			{
				if (((Vehicle)currentGameVehicleList[i]).vehicleControl == control)
				{
					vehicle = (Vehicle)currentGameVehicleList[i];
					break;
				}
			}
			return vehicle;
		}

		/// <summary>
		/// Maps a cell to the pixel position of its vehicle control. Each cell is GRID_SIZE pixels,
		/// offset by the board picture's location plus one pixel, so cell (0, 0) lands at (5, 25)
		/// with the board at (4, 24).
		/// </summary>
		private Point GetScreenPtFromGridPt(Point gridPoint) 
		{
			Point pt = new Point();
			pt.X = gridPoint.X * Constants.GRID_SIZE + gridPictBox.Location.X + 1;
			pt.Y = gridPoint.Y * Constants.GRID_SIZE + gridPictBox.Location.Y + 1;
			return pt;
		}
		/// <summary>
		/// Goes the other way, from a pixel position back to a cell, adding 0.5 so a position near
		/// a cell's corner rounds to that cell.
		/// </summary>
		private Point GetGridPtFromScreenPt(Point screenPoint) 
		{
			Point pt = new Point();
			pt.X = Convert.ToInt32((screenPoint.X - gridPictBox.Location.X) / Constants.GRID_SIZE + 0.5f);
			pt.Y = Convert.ToInt32((screenPoint.Y - gridPictBox.Location.Y) / Constants.GRID_SIZE + 0.5f);
			return pt;
		}

		private void aboutItem_Click(object sender, System.EventArgs e)
		{
			AboutForm dlg = new AboutForm();
			Dialogs.ShowDialog(dlg, this);
		}

		/// <summary>
		/// Restarting rebuilds the same layout from its stored data only after the player answers
		/// Yes.
		/// </summary>
		private void startGameItem_Click(object sender, System.EventArgs e)
		{
			string msg = "Are you sure you want to restart this puzzle?";
			if (MessageBox.Show(msg, GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
			{
				return;
			}
			BeginGame();
		}

		private void exitItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Each move clears the vehicle's current cells, shifts both ends by one and marks the new
		/// cells. movedACar is set so ChangeCurrentLayout asks before discarding the puzzle.
		/// </summary>
		public void MoveVehicleLeft(Vehicle vehicle)
		{
			this.movedACar = true;
			grid.RemoveCar(vehicle.startPt,vehicle.endPt);
			vehicle.startPt.X -= 1;
			vehicle.endPt.X -=1;
			grid.PlaceCar(vehicle.startPt,vehicle.endPt);
		}
		/// <summary>
		/// While gameOver is true the shifted car is not placed, so an escape car leaving the board
		/// frees its cells instead of occupying a column past the edge.
		/// </summary>
		public void MoveVehicleRight(Vehicle vehicle,bool isEscapeCar)
		{
			this.movedACar = true;
			grid.RemoveCar(vehicle.startPt,vehicle.endPt);
			vehicle.startPt.X += 1;
			vehicle.endPt.X += 1;
			if (this.gameOver == false)
			{
				grid.PlaceCar(vehicle.startPt,vehicle.endPt);
			}
		}
		public void MoveVehicleUp(Vehicle vehicle)
		{
			this.movedACar = true;
			grid.RemoveCar(vehicle.startPt,vehicle.endPt);
			vehicle.startPt.Y -= 1;
			vehicle.endPt.Y -=1;
			grid.PlaceCar(vehicle.startPt,vehicle.endPt);
		}
		public void MoveVehicleDown(Vehicle vehicle)
		{
			this.movedACar = true;
			grid.RemoveCar(vehicle.startPt,vehicle.endPt);
			vehicle.startPt.Y += 1;
			vehicle.endPt.Y +=1;
			grid.PlaceCar(vehicle.startPt,vehicle.endPt);
		}

		private void prevButton_Click(object sender, System.EventArgs e)
		{
			ChangeCurrentLayout(currentLayout - 1);
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			ChangeCurrentLayout(currentLayout + 1);
		}

		/// <summary>
		/// Ticks the level entry matching the current puzzle each time the Game menu opens.
		/// </summary>
		private void gameItem_Popup(object sender, System.EventArgs e)
		{
			this.beginnerItem.Checked = (curSkillLevel == SkillLevel.BEGINNER);
			this.intermediateItem.Checked = (curSkillLevel == SkillLevel.INTERMEDIATE);
			this.advancedItem.Checked = (curSkillLevel == SkillLevel.ADVANCED);
			this.expertItem.Checked = (curSkillLevel == SkillLevel.EXPERT);
			this.grandMasterItem.Checked = (curSkillLevel == SkillLevel.GRANDMASTER);
		}

		/// <summary>
		/// Choosing the level already in play does nothing; any other level jumps to that level's
		/// first puzzle.
		/// </summary>
		private void OnChangeLevel(object sender,System.EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			if(menuItem == this.beginnerItem && curSkillLevel != SkillLevel.BEGINNER)
			{
				curSkillLevel = SkillLevel.BEGINNER;
				ChangeCurrentLayout(GetFirstLayoutForLevel(curSkillLevel));	
			}
			else if (menuItem == this.intermediateItem && curSkillLevel != SkillLevel.INTERMEDIATE)
			{
				curSkillLevel = SkillLevel.INTERMEDIATE;
				ChangeCurrentLayout(GetFirstLayoutForLevel(curSkillLevel));	
			}
			else if (menuItem == this.advancedItem && curSkillLevel != SkillLevel.ADVANCED)
			{
				curSkillLevel = SkillLevel.ADVANCED;
				ChangeCurrentLayout(GetFirstLayoutForLevel(curSkillLevel));	
			}
			else if (menuItem == this.expertItem && curSkillLevel != SkillLevel.EXPERT)
			{
				curSkillLevel = SkillLevel.EXPERT;
				ChangeCurrentLayout(GetFirstLayoutForLevel(curSkillLevel));	
			}
			else if (menuItem == this.grandMasterItem && curSkillLevel != SkillLevel.GRANDMASTER)
			{
				curSkillLevel = SkillLevel.GRANDMASTER;
				ChangeCurrentLayout(GetFirstLayoutForLevel(curSkillLevel));	
			}
		}
		/// <summary>
		/// Indexes levelList by the enum value, relying on levels being stored in skill order, as
		/// both loaders create them.
		/// </summary>
		private int GetFirstLayoutForLevel(SkillLevel level)
		{
			return ((Level)levelList[(int)level]).firstLayout;
		}
		/// <summary>
		/// Asks only when cars have moved on a puzzle not yet won. On No, curSkillLevel is restored
		/// from the current puzzle, because OnChangeLevel has already changed it before calling
		/// here.
		/// </summary>
		private void ChangeCurrentLayout(int puzzle)
		{
			if (this.movedACar == true && this.gameOver == false)
			{
				string msg = "Are you sure you want to lose your progress on the current puzzle?";
				if (MessageBox.Show(msg, GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					this.curSkillLevel = GetLevelFromLayout(currentLayout).skillLevel;
					return;
				}
			}
			currentLayout = puzzle;
			this.curSkillLevel = GetLevelFromLayout(currentLayout).skillLevel;
			BeginGame();
		}

		/// <summary>
		/// The dialog's bound is the number of puzzles, and the number it returns is treated as
		/// one-based, so one is subtracted before changing puzzle.
		/// </summary>
		private void goToPuzzleItem_Click(object sender, System.EventArgs e)
		{
			GoToPuzzleForm dlg = new GoToPuzzleForm();			
			dlg.MaxValue = (UInt32)layoutList.Count;
			dlg.SelectedPuzzle = (UInt32)currentLayout;
			if (Dialogs.ShowDialog(dlg, this) == DialogResult.OK)
			{
				ChangeCurrentLayout(Convert.ToInt32(dlg.SelectedPuzzle - 1));
			}
		}

		/// <summary>
		/// Clears the win flags of every puzzle, not only the one on screen, after a Yes answer.
		/// </summary>
		private void resetItem_Click(object sender, System.EventArgs e)
		{
			string msg = "This option will reset your progress for ALL Rush Hour puzzles, NOT just the current one.\n\nAre you sure you want to reset the progress for ALL Rush Hour puzzles?";
			if (MessageBox.Show(msg , GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				return;
			}
			ResetAllProgress();
		}

        /// <summary>
        /// Writes the in-memory layouts and levels to \layouts.bin in the byte format
        /// LoadBinaryVehicleLayoutFile reads. An existing file is deleted first because
        /// FileMode.CreateNew throws when the file exists. Convert.ToByte throws OverflowException
        /// for counts or level bounds above 255.
        /// </summary>
        private void buildDataItem_Click(object sender, System.EventArgs e)
        {
            if (System.IO.File.Exists(@"\layouts.bin"))
                System.IO.File.Delete(@"\layouts.bin");

            System.IO.FileStream fileStream = new System.IO.FileStream(@"\layouts.bin", System.IO.FileMode.CreateNew);
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fileStream, System.Text.Encoding.Default);

            writer.Write(Convert.ToByte(this.layoutList.Count));
            foreach (Level level in this.levelList)
            {
                writer.Write(Convert.ToByte(level.firstLayout));
                writer.Write(Convert.ToByte(level.lastLayout));
                writer.Write(Convert.ToByte((int)level.skillLevel));      
            }


            foreach (LayoutInst layout in this.layoutList)
            {
                writer.Write(Convert.ToByte(layout.vehicleList.Count));
                foreach (VehicleInfo info in layout.vehicleList)
                {
                    writer.Write( (byte)info.startX);
                    writer.Write( (byte)info.startY);
                    writer.Write( (byte)info.endX);
                    writer.Write( (byte)info.endY);
                    writer.Write( (byte)info.vehicleColor);
                    writer.Write( info.type == Vehicle.Type.CAR );
                    writer.Write( info.escapeCar );
                }
            }
            writer.Close();
            fileStream.Close();
        }

		private void helpItem_Click(object sender, EventArgs e)
		{
			string text = "Rush Hour is a one player game and the goal is " +
				"to get the red escape car off the right side of the board, just " +
				"follow the arrow.\n\nEach car can only move forward or backward in the direction it is facing.  " +
                "Move cars and trucks out of the way to let the car escape.  \n\nNote: Some advanced puzzles have 2 red cars on the escape row.  " +
                "For those puzzles, both red cars must escape to win.";
			HelpForm dlg = new HelpForm(GAME_NAME,text);
			Dialogs.ShowDialog(dlg, this);
		}
		/// <summary>
		/// Returns true only when the player confirms closing.
		/// </summary>
		private bool ExitGame()
		{
			string msg = "Are you sure you want to close this game?";
			if (MessageBox.Show(msg, GAME_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Every close request, including Close Game, which calls Close, passes through this
		/// confirmation; answering No cancels the close.
		/// </summary>
		private void RushHourForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!ExitGame())
			{
				e.Cancel = true;
			}
		}
		/// <summary>
		/// The vehicle being dragged, or null when no press is active on a vehicle.
		/// </summary>
		private Vehicle curVehicle = null;
		private Grid grid = null;
		private ArrayList currentGameVehicleList = null;
		private ArrayList layoutList = null;
		private ArrayList levelList = null;
		private ArrayList levelNameList = null;
		/// <summary>
		/// Holds boxed UInt32 win masks, one per 31 puzzles, indexed as in GetWonLayout.
		/// </summary>
		private ArrayList completionList = null;
		/// <summary>
		/// Press position relative to the pressed vehicle control; reset to Point.Empty on release.
		/// </summary>
		private Point dragStartPt;
		/// <summary>
		/// Zero-based index into layoutList of the puzzle in play.
		/// </summary>
		private int currentLayout;
		/// <summary>
		/// Set by any vehicle move and cleared by BeginGame; used to decide whether changing puzzle
		/// needs confirmation.
		/// </summary>
		private bool movedACar;
		/// <summary>
		/// Set when the last escape car leaves; blocks further drags until BeginGame clears it.
		/// </summary>
		private bool gameOver;
		private SkillLevel curSkillLevel;
		private Form parentForm;

	}
}
