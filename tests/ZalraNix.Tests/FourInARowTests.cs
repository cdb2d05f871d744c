using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZalraNix.ConnectFour;

namespace ZalraNix.Tests
{
	public class FourInARowTests : TestBase
	{
		private void Drop(ConnectFourForm form, int column)
		{
			Rectangle zone = (Rectangle) Field<ArrayList>(form, "dropZoneList")[column];
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, zone.X + zone.Width / 2, zone.Y + zone.Height / 2, 0);
			Call(form, "ConnectFourForm_MouseMove", form, e);
			Call(form, "ConnectFourForm_MouseDown", form, e);
			Call(form, "ConnectFourForm_MouseUp", form, e);
			FinishDrop(form);
		}

		private void FinishDrop(ConnectFourForm form)
		{
			while (Field<Timer>(form, "animationTimer").Enabled)
			{
				Call(form, "animationTimer_Tick", form, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Puts the pointer near the bottom of a column's drop zone, where the hint label lies, and
		/// gives that point relative to origin, the point of the form where the event's control lies.
		/// </summary>
		private MouseEventArgs PointAt(ConnectFourForm form, int column, Point origin)
		{
			Rectangle zone = (Rectangle) Field<ArrayList>(form, "dropZoneList")[column];
			Point pt = new Point(zone.X + zone.Width / 2, zone.Bottom - 2);
			Cursor.Position = form.PointToScreen(pt);
			return new MouseEventArgs(MouseButtons.Left, 1, pt.X - origin.X, pt.Y - origin.Y, 0);
		}

		private string Status(ConnectFourForm form)
		{
			return Field<Label>(form, "currentPlayerText").Text;
		}

		private void Play(ConnectFourForm form, params int[] columns)
		{
			foreach (int column in columns)
			{
				Assert.False(Field<bool>(form, "gameOver"));
				Drop(form, column);
			}
		}

		[Theory]
		[InlineData(new int[] { 0, 0, 1, 1, 2, 2, 3 }, 0, 0, 3, 0)]				// across
		[InlineData(new int[] { 4, 5, 4, 5, 4, 5, 4 }, 4, 0, 4, 3)]				// down
		[InlineData(new int[] { 0, 1, 1, 2, 2, 3, 2, 3, 3, 6, 3 }, 0, 0, 3, 3)]	// diagonal
		[InlineData(new int[] { 3, 2, 2, 1, 1, 0, 1, 0, 0, 6, 0 }, 3, 0, 0, 3)]	// the other diagonal
		public void FourInARowWinsWithTheLineFromEndToEnd(int[] columns, int x1, int y1, int x2, int y2)
		{
			using (MainForm main = new MainForm())
			using (ConnectFourForm form = new ConnectFourForm(main))
			{
				Play(form, columns);
				Assert.True(Field<bool>(form, "gameOver"));
				Assert.Equal("Player 1 wins!", Status(form));

				Point start = Field<Point>(form, "winningStartPt");
				Point end = Field<Point>(form, "winningEndPt");
				Point vector = Field<Point>(form, "winningVector");
				Assert.True((start == new Point(x1, y1) && end == new Point(x2, y2)) || (start == new Point(x2, y2) && end == new Point(x1, y1)));
				Assert.Equal(end, new Point(start.X + 3 * vector.X, start.Y + 3 * vector.Y));
			}
		}

		[Fact]
		public void AFullColumnTakesNoPieceAndTheHintLabelPassesItsClicks()
		{
			using (MainForm main = new MainForm())
			using (ConnectFourForm form = new ConnectFourForm(main))
			{
				Play(form, 2, 2, 2, 2, 2, 2);
				Assert.Equal("Player 1", Status(form));
				Drop(form, 2);
				Assert.Equal("Player 1", Status(form));

				// A click on the hint label, over column 3's drop zone, drops a piece there.
				Label hint = Field<Label>(form, "clickHereLabel");
				MouseEventArgs e = PointAt(form, 3, hint.Location);
				Call(form, "clickHereLabel_MouseMove", hint, e);
				Call(form, "clickHereLabel_MouseDown", hint, e);
				Call(form, "clickHereLabel_MouseUp", hint, e);
				FinishDrop(form);
				Assert.Equal(ConnectFourForm.CheckerColor.BLACK, ((Column) Field<ArrayList>(form, "columnList")[3]).GetCheckerAtPos(0));

				// A press on it over column 4 that moves to column 5 drops in column 5, though the
				// events after the press, with the label hidden, carry the form's coordinates.
				e = PointAt(form, 4, hint.Location);
				Call(form, "clickHereLabel_MouseMove", hint, e);
				Call(form, "clickHereLabel_MouseDown", hint, e);
				e = PointAt(form, 5, Point.Empty);
				Call(form, "clickHereLabel_MouseMove", hint, e);
				Call(form, "clickHereLabel_MouseUp", hint, e);
				FinishDrop(form);
				Assert.Equal(ConnectFourForm.CheckerColor.RED, ((Column) Field<ArrayList>(form, "columnList")[5]).GetCheckerAtPos(0));
				Assert.Equal(ConnectFourForm.CheckerColor.NONE, ((Column) Field<ArrayList>(form, "columnList")[4]).GetCheckerAtPos(0));
			}
		}
	}
}
