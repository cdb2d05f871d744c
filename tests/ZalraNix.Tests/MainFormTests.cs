/*
 * Checks MainForm's game list. The one- and two-player radio buttons filter the ListView, and the
 * choice is saved so that a new MainForm opens with it. Activating an item opens the form named
 * for it in GameForms. Items are read by reflection and compared as sorted lists of names.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace ZalraNix.Tests
{
	public class MainFormTests : TestBase
	{
		/// <summary>
		/// Both arrays are kept in alphabetical order because Listed sorts the names it returns and
		/// Assert.Equal compares in order.
		/// </summary>
		private static readonly string[] OnePlayerGames = { "Freecell", "Hangman", "Memory", "Mine Sweeper", "Scramble", "Simon Says", "Word Hunt", "Yacht Z" };
		private static readonly string[] TwoPlayerGames = { "Boxes", "Checkers", "Four-in-a-Row", "Reversi", "Tic Tac Toe" };

		/// <summary>
		/// Maps each item's text to the type name of the form it should open.
		/// </summary>
		private static readonly Dictionary<string, string> GameForms = new Dictionary<string, string>
		{
			{ "Boxes", "BoxesForm" }, { "Checkers", "CheckersForm" }, { "Four-in-a-Row", "ConnectFourForm" },
			{ "Freecell", "FreecellForm" }, { "Hangman", "HangmanForm" }, { "Memory", "ConcentrationForm" },
			{ "Mine Sweeper", "MineSweeperForm" }, { "Reversi", "OthelloForm" }, { "Scramble", "ScrambleForm" },
			{ "Simon Says", "SimonForm" }, { "Tic Tac Toe", "TicTacToeForm" }, { "Word Hunt", "BoggleForm" },
			{ "Yacht Z", "YahtzeeForm" }
		};

		private List<string> Listed(MainForm main)
		{
			List<string> names = new List<string>();
			foreach (ListViewItem item in Field<ListView>(main, "listView").Items)
			{
				names.Add(item.Text);
			}
			names.Sort();
			return names;
		}

		[Fact]
		public void ThePlayerChoiceFiltersTheListAndIsKept()
		{
			List<string> all = new List<string>(OnePlayerGames);
			all.AddRange(TwoPlayerGames);
			all.Sort();

			using (MainForm main = new MainForm())
			{
				Assert.Equal(all, Listed(main));

				Field<RadioButton>(main, "onePlayer").Checked = true;
				Assert.Equal(OnePlayerGames, Listed(main));

				Field<RadioButton>(main, "twoPlayer").Checked = true;
				Assert.Equal(TwoPlayerGames, Listed(main));
			}

			using (MainForm main = new MainForm())
			{
				// The two-player choice made in the first MainForm comes back in the second.
				Assert.True(Field<RadioButton>(main, "twoPlayer").Checked);
				Assert.Equal(TwoPlayerGames, Listed(main));
			}
		}

		[Fact]
		public void EachListedGameOpensItsOwnForm()
		{
			using (MainForm main = new MainForm())
			using (ModalAnswerer answerer = new ModalAnswerer(DialogResult.Yes))
			{
				main.Show();
				ListView listView = Field<ListView>(main, "listView");
				foreach (ListViewItem item in listView.Items)
				{
					// Answered is cleared on each pass so that Answered[0] is the form opened by
					// this item, not one opened earlier.
					answerer.Answered.Clear();
					// ItemActivate acts on the focused item, so the item is focused before the
					// handler is called.
					listView.FocusedItem = item;
					Call(main, "listView_ItemActivate", listView, System.EventArgs.Empty);
					Assert.Equal(GameForms[item.Text], answerer.Answered[0].GetType().Name);
				}
			}
		}
	}
}
