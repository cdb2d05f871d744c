/*
 * Represents one board cell: its grid coordinate and pixel square stay fixed while its value
 * changes as the puzzle is shuffled and tiles slide. Values are 0-based and drawn as value+1, and
 * FREESPACE_VALUE marks the empty cell, drawn as a blank square.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalraNix.Scramble
{
	public class Tile
	{
		public static int FREESPACE_VALUE = -1;

		private int tileValue;
		private Point tilePos;
		private int tileSize;
		private Point tileCoord;

		public Tile(int col, int row)
		{
			tileCoord = new Point(col, row);
		}

		#region Properties

		public int TileValue
		{
			get { return tileValue; }
			set { tileValue = value; }
		}

		public Point TilePos
		{
			get { return tilePos; }
			set { tilePos = value; }
		}

		public int TileSize
		{
			get { return tileSize; }
			set { tileSize = value; }
		}

		#endregion

		public bool IsFreeSpace()
		{
			return (tileValue == FREESPACE_VALUE);
		}

		public Point GetTileCoordinate()
		{
			return tileCoord;
		}

		/// <summary>
		/// Paints a light-gray square with a black outline, then centres the number. E.g. value 4
		/// on a 58-pixel tile at (120, 62) shows "5" centred on (149, 91).
		/// </summary>
		public void Draw(Graphics graphics, Font font, Brush brush)
		{
			SolidBrush tileBrush = new SolidBrush(Color.LightGray);
			Pen tilePen = new Pen(Color.Black);
			graphics.FillRectangle(tileBrush, tilePos.X, tilePos.Y, tileSize, tileSize);
			graphics.DrawRectangle(tilePen, new Rectangle(tilePos.X, tilePos.Y, tileSize, tileSize));
			tileBrush.Dispose();
			tilePen.Dispose();

			if (tileValue != FREESPACE_VALUE)
			{
				string valueStr = string.Format("{0}", (tileValue+1));
				SizeF size = graphics.MeasureString(valueStr, font);
				float xPos = tilePos.X + (tileSize/2) - (size.Width/2);
				float yPos = tilePos.Y + (tileSize/2) - (size.Height/2);

				graphics.DrawString(valueStr, font, brush, xPos, yPos);
			}
		}
	}
}
