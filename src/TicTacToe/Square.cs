using System.Windows.Forms;


namespace ZalraNix.TicTacToe
{
	/// <summary>
	/// This class represents an individual square on the tic-tac-toe board. It simply
	/// holds a reference to the actual picture box on the form as well as its
	/// state. This way we can handle board evaluation and track individual
	/// squares more easily than by trying to track PictureBox objects and determining
	/// what player has used what square.
	/// </summary>
	public class Square
	{
		/// <summary>
		/// The numeric values are explicit. The game compares them against the player being
		/// checked, and Empty never matches either player.
		/// </summary>
		public enum SquareState
		{
			Empty=0,
			SetX=1,
			SetO=2
		}

		private SquareState state;
		private PictureBox pictBox;

		/// <summary>
		/// Every square starts Empty and keeps the PictureBox it was built with. The form uses that
		/// reference to find which square was clicked.
		/// </summary>
		public Square( PictureBox box )
		{
			pictBox = box;
			state = SquareState.Empty;
		}

		public SquareState State
		{
			get
			{
				return state;
			}

			set
			{
				state = value;
			}
		}

		public PictureBox PictBox
		{
			get
			{
				return pictBox;
			}

			set
			{
				pictBox = value;
			}
		}
	}
}
