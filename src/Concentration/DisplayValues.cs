/*
 * Holds the card grid's pixel origin and gaps, which the form sets per screen orientation to place
 * cards and map clicks.
 */
namespace ZalraNix.Concentration
{
      public class DisplayValues
      {
            public int startX;
            public int startY;
            public int spaceX;
            public int spaceY;

            public DisplayValues()
            {
                  this.startX = 0;
                  this.startY = 0;
                  this.spaceX = 0;
                  this.spaceY = 0;
            }
      }//class DisplayValues
}
