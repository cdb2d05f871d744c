/*
 * Plays HangmanForm through its key-press handler, reading the hidden word by reflection. The
 * tests check the status label, the wrong-letter count and the win and loss totals in the
 * registry. Missing supplies guesses that are sure to be wrong, so each test knows exactly how
 * many misses it has made.
 */
using System.Windows.Forms;
using Xunit;
using ZalraNix.Hangman;

namespace ZalraNix.Tests
{
	public class HangmanTests : TestBase
	{
		private void Type(HangmanForm form, string letters)
		{
			foreach (char letter in letters)
			{
				Call(form, "HangmanForm_KeyPress", form, new KeyPressEventArgs(letter));
			}
		}

		private string Missing(string word)
		{
			string missing = "";
			// The letters keep the order of this sixteen-letter list. The loss test reads up to
			// index 7, so it needs at least eight of these letters to be absent from the word.
			foreach (char letter in "zqxjkvwyfbgupmhc")
			{
				if (word.IndexOf(letter) == -1)
				{
					missing += letter;
				}
			}
			return missing;
		}

		private string Status(HangmanForm form)
		{
			return Field<Label>(form, "statusLabel").Text;
		}

		[Fact]
		public void TheWordIsGuessedToAWin()
		{
			using (MainForm main = new MainForm())
			using (HangmanForm form = new HangmanForm(main))
			{
				string word = Field<string>(form, "currentWord");
				Type(form, Missing(word).Substring(0, 2));
				// Typed in upper case, the right letters still count as hits, and letters that
				// repeat within the word add no misses, so the count stays at 2.
				Type(form, word.ToUpper());
				Assert.Equal("YOU WIN!!", Status(form));
				Assert.Equal(2, Field<int>(form, "numWrongLetters"));
				Assert.Equal(1, Utility.ReadIntFromRegistry("Hangman", "NumWins", 0));
			}
		}

		[Fact]
		public void EightMissesLoseAndShowTheWordAndARepeatCountsOnce()
		{
			using (MainForm main = new MainForm())
			using (HangmanForm form = new HangmanForm(main))
			{
				string word = Field<string>(form, "currentWord");
				string missing = Missing(word);

				// The same wrong letter typed twice, then a digit and a '?', count as one miss in
				// all.
				Type(form, missing.Substring(0, 1) + missing.Substring(0, 1) + "1?");
				Assert.Equal(1, Field<int>(form, "numWrongLetters"));

				// Seven misses in all do not lose; the eighth does, and the word is then shown,
				// with its first letter in letter1.
				Type(form, missing.Substring(1, 6));
				Assert.NotEqual("YOU LOSE!", Status(form));
				Type(form, missing.Substring(7, 1));
				Assert.Equal("YOU LOSE!", Status(form));
				Assert.Equal(word[0].ToString(), Field<Label>(form, "letter1").Text);
				Assert.Equal(1, Utility.ReadIntFromRegistry("Hangman", "NumLosses", 0));
			}
		}

		[Fact]
		public void ClosingDuringAGameCountsALossAndTheLengthIsKept()
		{
			using (MainForm main = new MainForm())
			using (HangmanForm form = new HangmanForm(main))
			using (new ModalAnswerer(DialogResult.Yes))
			{
				// The long setting gives a word of 7 or 8 letters, and the second form, made
				// fresh, keeps that setting.
				Call(form, "longItem_Click", form, System.EventArgs.Empty);
				Assert.InRange(Field<string>(form, "currentWord").Length, 7, 8);

				Type(form, "e");
				// With one guess made the game is under way; under the Yes answer ExitGame returns
				// true and a loss is counted.
				Assert.True((bool) Call(form, "ExitGame"));
				Assert.Equal(1, Utility.ReadIntFromRegistry("Hangman", "NumLosses", 0));
			}

			using (MainForm main = new MainForm())
			using (HangmanForm form = new HangmanForm(main))
			{
				Assert.InRange(Field<string>(form, "currentWord").Length, 7, 8);
			}
		}
	}
}
