/*
 * Solves a Rush Hour puzzle by calling RushHourForm's vehicle mouse handlers, with each vehicle's
 * own control as the sender. The tests check that the solved state is saved, that the level menu
 * follows the puzzle shown, and that the Go To dialog's OK button confirms the choice. Vehicles
 * are found by the square of their start point.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Xunit;
using ZalraNix.RushHour;

namespace ZalraNix.Tests
{
	public class RushHourTests : TestBase
	{
		private Vehicle VehicleAt(RushHourForm form, int x, int y)
		{
			// Returns null when no vehicle starts at (x, y).
			foreach (Vehicle vehicle in Field<ArrayList>(form, "currentGameVehicleList"))
			{
				if (vehicle.startPt.X == x && vehicle.startPt.Y == y)
				{
					return vehicle;
				}
			}
			return null;
		}

		/// <summary>
		/// Drags the vehicle one square a step, the given number of steps, right or down.
		/// </summary>
		private void Drag(RushHourForm form, Vehicle vehicle, int steps)
		{
			VehicleControl control = vehicle.vehicleControl;
			Call(form, "OnCar_MouseDown", control, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			for (int i = 0; i < steps; i++)
			{
				// Each move goes one pixel past the vehicle's far corner, relative to its control,
				// which asks for one square right or down. A blocked vehicle stays where it is.
				Call(form, "OnCar_MouseMove", control, new MouseEventArgs(MouseButtons.Left, 0, vehicle.pixelWidth + 1, vehicle.pixelHeight + 1, 0));
			}
			Call(form, "OnCar_MouseUp", control, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
		}

		[Fact]
		public void APuzzleIsSolvedAndStaysSolved()
		{
			using (MainForm main = new MainForm())
			{
				using (RushHourForm form = new RushHourForm(main))
				{
					Vehicle escapeCar = VehicleAt(form, 0, 2);
					Vehicle truck = VehicleAt(form, 3, 0);

					// The car moves one square, up to the truck that blocks the way out.
					Drag(form, escapeCar, 3);
					// Three steps move the car only one square, taking endPt.X from 1 to 2,
					// because the truck in column 3 blocks the rest.
					Assert.Equal(2, escapeCar.endPt.X);
					Assert.False(Field<bool>(form, "gameOver"));

					// Three steps down bring the truck's start to row 3, clear of the car's row 2.
					Drag(form, truck, 3);
					Assert.Equal(3, truck.startPt.Y);
					// With the way clear, five more steps run the car out and solve the puzzle.
					Drag(form, escapeCar, 5);

					Assert.True(Field<bool>(form, "gameOver"));
					Assert.True(Field<CheckBox>(form, "completedBox").Checked);
				}

				// A new form opens on the same puzzle, still marked completed; Next then shows a
				// puzzle that is not.
				using (RushHourForm form = new RushHourForm(main))
				{
					Assert.True(Field<CheckBox>(form, "completedBox").Checked);
					Call(form, "nextButton_Click", form, EventArgs.Empty);
					Assert.False(Field<CheckBox>(form, "completedBox").Checked);
				}
			}
		}

		[Fact]
		public void ChangingThePuzzleKeepsTheLevelInStep()
		{
			using (MainForm main = new MainForm())
			using (RushHourForm form = new RushHourForm(main))
			{
				Call(form, "nextButton_Click", form, EventArgs.Empty);
				// The popup handler refreshes the level checks before they are read.
				Call(form, "gameItem_Popup", form, EventArgs.Empty);
				Assert.True(Field<MenuItem>(form, "intermediateItem").Checked);

				// Choosing Beginner again goes back to its first puzzle.
				Call(form, "OnChangeLevel", Field<MenuItem>(form, "beginnerItem"), EventArgs.Empty);
				Assert.Equal("1", Field<Label>(form, "puzzleLabel").Text);
			}
		}

		[Fact]
		public void GoToPuzzlesOkButtonConfirmsTheChoice()
		{
			using (GoToPuzzleForm dialog = new GoToPuzzleForm())
			{
				dialog.MaxValue = 5;
				dialog.SelectedPuzzle = 3;
				Button ok = null;
				foreach (Control control in dialog.Controls)
				{
					if (control.Text == "OK")
					{
						ok = (Button) control;
					}
				}
				// Button.OnClick is protected, so it is called by reflection to stand for a click.
				typeof(Button).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(ok, new object[] { EventArgs.Empty });
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
				// SelectedPuzzle is unsigned; set to 3, it reads back as 4 after OK.
				Assert.Equal(4u, dialog.SelectedPuzzle);
			}
		}
	}
}
