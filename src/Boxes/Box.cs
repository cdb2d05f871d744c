/*
 * One board cell: who won it and the list indexes of its four edges, each -1 until set.
 */
namespace ZalraNix.Boxes
{
	/// <summary>
	/// Summary description for Box.
	/// </summary>
	public class Box
	{
		public int winnerID;
		public int topLine;
		public int bottomLine;
		public int leftLine;
		public int rightLine;

		public Box()
		{
			winnerID = -1;
			topLine = -1;
			bottomLine = -1;
			leftLine = -1;
			rightLine = -1;
		}
	}
}
