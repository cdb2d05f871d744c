/*
 * Holds one dark board square: its board coordinates, its top-left pixel point, and the index of
 * its piece in the form's piece list, where -1 means empty.
 */
namespace ZalraNix.Checkers
{
	public class Square
	{
		private System.Drawing.Point pixelPt;
		private int checkerIndex;

		private int yValue;
		private int xValue;

		public Square()
		{
			checkerIndex = -1;
			xValue = 0;
			yValue = 0;
		}

		public System.Drawing.Point PixelPt
		{
			get
			{
				return pixelPt;
			}
			set
			{
				pixelPt = value;
			}
		}

		public int CheckerIndex
		{
			get
			{
				return checkerIndex;
			}
			set
			{
				checkerIndex = value;
			}
		}

		public int XValue
		{
			get
			{
				return xValue;
			}
			set
			{
				xValue = value;
			}
		}

		/// <summary>
		/// Any assignment empties the square, even assigning false.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return checkerIndex == -1;
			}
			set
			{
				checkerIndex = -1;
			}
		}

		public int YValue
		{
			get
			{
				return yValue;
			}
			set
			{
				yValue = value;
			}
		}
	}
}
