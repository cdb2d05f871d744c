/*
 * Plays the memory game form through its timer and mouse handlers by reflection. Watch ticks the
 * game timer by hand until the state becomes REPEAT_MODE. Press sends a mouse-down and a mouse-up
 * at a button's centre, and Step reads the sequence entry to repeat. The second test instead pumps
 * real time, so the form's own timer drives the player's wait.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZalraNix.Simon;

namespace ZalraNix.Tests
{
	public class SimonSaysTests : TestBase
	{
		private string State(SimonForm form)
		{
			// The state is compared by name, for example REPEAT_MODE or GAMEOVER.
			return Field<object>(form, "gameState").ToString();
		}

		/// <summary>
		/// Lets the timer show the sequence until the player's turn.
		/// </summary>
		private void Watch(SimonForm form)
		{
			while (State(form) != "REPEAT_MODE")
			{
				Call(form, "gameTimer_Tick", form, EventArgs.Empty);
			}
		}

		private void Press(SimonForm form, int button)
		{
			// Step values index buttonList directly, so a sequence entry is a button index.
			Rectangle rect = ((SimonButton) Field<ArrayList>(form, "buttonList")[button]).ButtonRect;
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0);
			Call(form, "SimonForm_MouseDown", form, e);
			Call(form, "SimonForm_MouseUp", form, e);
		}

		private int Step(SimonForm form, int index)
		{
			return (int) Field<ArrayList>(form, "sequenceList")[index];
		}

		[Fact]
		public void TheSequenceGrowsAfterEachRepeatAndAWrongButtonEndsTheGame()
		{
			using (MainForm main = new MainForm())
			using (SimonForm form = new SimonForm(main))
			using (new ModalAnswerer(DialogResult.OK))
			{
				Call(form, "startButton_Click", form, EventArgs.Empty);
				// After each watch the sequence holds one entry per round, and the player repeats
				// all of it.
				for (int round = 1; round <= 3; round++)
				{
					Watch(form);
					Assert.Equal(round, Field<ArrayList>(form, "sequenceList").Count);
					for (int i = 0; i < round; i++)
					{
						Press(form, Step(form, i));
					}
				}

				Watch(form);
				// (first + 1) % 4 gives a button other than the first, for example 3 becomes 0.
				Press(form, (Step(form, 0) + 1) % 4);
				Assert.Equal("SHOW_CORRECT_BUTTON", State(form));
				while (State(form) != "GAMEOVER")
				{
					Call(form, "gameTimer_Tick", form, EventArgs.Empty);
				}
				// Three rounds were repeated in full, so the score is 3.
				Assert.Equal("3", Field<Label>(form, "scoreLabel").Text);
				Assert.Equal(3, Utility.ReadIntFromRegistry("Simon Says", "Score0", 0));
			}
		}

		[Fact]
		public void ACorrectPressStartsThePlayersWaitAgain()
		{
			using (MainForm main = new MainForm())
			using (SimonForm form = new SimonForm(main))
			{
				Call(form, "startButton_Click", form, EventArgs.Empty);
				Watch(form);
				Press(form, Step(form, 0));
				Watch(form);

				// Two presses to make, each well inside the wait but together longer than it.
				Wait(2200);
				Press(form, Step(form, 0));
				Wait(2200);
				Assert.Equal("REPEAT_MODE", State(form));

				// Without a press the wait runs out.
				Wait(1500);
				Assert.Equal("SHOW_CORRECT_BUTTON", State(form));
			}
		}

		private void Wait(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				// DoEvents lets the form's real timer fire on this thread, with 10 ms sleeps
				// between passes.
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}
	}
}
