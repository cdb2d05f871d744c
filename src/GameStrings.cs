/*
 * Holds shared text constants: the application name and the prompts asking to confirm starting a
 * new game or closing a game.
 */
using System.Windows.Forms;

namespace ZalraNix
{
	public class GameStrings
	{
		//
		//	Application Strings
		public const string APP_NAME = "ZalraNix";
		public const string ASK_START_NEWGAME = "Are you sure you want to start a new game?";
		public const string ASK_CLOSE_GAME = "Are you sure you want to close this game?";

		public GameStrings()
		{
		}
	}
}
