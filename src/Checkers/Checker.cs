/*
 * Holds one checkers piece's color and whether it has been crowned; both can be changed after
 * construction.
 */
namespace ZalraNix.Checkers
{
      public class Checker
      {
            public enum CheckerColor {BLACK, RED};
            private CheckerColor color;
            private bool isKing;

            public Checker(CheckerColor val)
            {
                  color = val;
                  // A new piece always starts uncrowned, whatever its color.
                  isKing = false;
            }

            public bool IsKing
            {
                  get{ return isKing;}
                  set{ isKing = value;}
            }

            public CheckerColor Color
            {
                  get{ return color; }
                  set{ color = value; }
            }

      }//class Checker
}
