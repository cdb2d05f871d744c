/*
 * Holds one fixed board geometry: the grid dimension, the board's top-left pixel, the tile size in
 * pixels, the tile font size and the menu item that selects it, all set once in the constructor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalraNix.Scramble
{
	public class BoardLayout
	{
		private int dimension;
		private Point startPt;
		private int tileSize;
		private float fontSize;
		private MenuItem layoutMenuItem;

		public BoardLayout(int dimension, int startX, int startY, int tileSize, float fontSize, MenuItem layoutMenuItem)
		{
			this.dimension = dimension;
			this.startPt = new Point(startX, startY);
			this.tileSize = tileSize;
			this.fontSize = fontSize;
			this.layoutMenuItem = layoutMenuItem;
		}

		public int Dimension
		{
			get { return dimension; }
		}
		/// <summary>
		/// Width and height of the square board in pixels, e.g. 4*58 = 232 for a 4x4 board of
		/// 58-pixel tiles.
		/// </summary>
		public int BoardWidth
		{
			get { return (dimension*tileSize); }
		}
		public Point StartPt
		{
			get { return startPt; }
		}	
		public int TileSize
		{
			get { return tileSize; }
		}
		public float FontSize
		{
			get { return fontSize; }
		}
		public MenuItem LayoutMenuItem
		{
			get { return layoutMenuItem; }
		}
	}
}
