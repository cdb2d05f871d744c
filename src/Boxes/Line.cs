/*
 * One board edge: its end points in pixels, whether a player has drawn it, and which player owns
 * it; Init clears the last two.
 */
using System.Drawing;

namespace ZalraNix.Boxes
{
	/// <summary>
	/// Summary description for Line.
	/// </summary>
	public class Line
	{
		#region Public Members
		public enum Owner
		{
			NO_OWNER = -1,
			PLAYER_1,
			PLAYER_2
		}

		public Point startPt;
		public Point endPt;
		public bool visible;
		public Owner lineOwner;
		#endregion

		#region Construction
		public Line()
		{
			Init();
		}

		public void Init()
		{
			visible = false;
			lineOwner = Owner.NO_OWNER;
		}
		#endregion
	}
}
