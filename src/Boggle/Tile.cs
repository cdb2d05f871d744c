/*
 * Holds one board letter and the pixel square it is drawn in. The constructor leaves the location
 * and size empty, so SetTileLocation must run before Draw, GetRect or GetCenterPoint give useful
 * results. Draw outlines the square and centres the letter in it, using the small font for any
 * letter longer than one character.
 */
using System.Drawing;

namespace ZalraNix.Boggle
{
	public class Tile
	{
		private string letter;
		public Point location;
		public Rectangle locationRect;
		public Point tileListPos;
		public int tileSize;

    public Tile( Point listPos ) 
		{
			tileListPos = listPos;
			letter = "A";
      location = Point.Empty;
      tileSize = 0;
      locationRect = Rectangle.Empty;
    }

		public void Draw( Graphics graphics, Font largeFont, Font smallFont, Pen pen, SolidBrush brush )
		{
      Font font = largeFont;

      if( letter.Length > 1 )
      {
        font = smallFont;
      }

      Rectangle rect = new Rectangle( location.X, location.Y, tileSize, tileSize );
      graphics.DrawRectangle( pen, rect );

      SizeF textSize = graphics.MeasureString( letter, font );

      // The tile centre uses integer division, and half the measured text is subtracted: X 10,
      // size 40 and text width 20 give 10 + 20 - 10 = 20.
      float textLocX = ( location.X + tileSize / 2 ) - ( textSize.Width / 2.0F );
      float textLocY = ( location.Y + tileSize / 2 ) - ( textSize.Height / 2.0F );
      graphics.DrawString( letter, font, brush, textLocX, textLocY );
    }

    public Rectangle GetRect()
    {
      return locationRect;
    }

    /// <summary>
    /// The rectangle covers the tile's outline, which is drawn one pixel past tileSize.
    /// </summary>
    public void SetTileLocation( Point pt, int size )
    {
      location = pt;
      tileSize = size;
      locationRect = new Rectangle( location.X, location.Y, tileSize + 1, tileSize + 1 );
    }

    public Point GetCenterPoint()
    {
      return new Point( location.X + tileSize / 2, location.Y + tileSize / 2 );
    }

		public int NumLetters 
		{
			get	
			{
        return letter.Length;
      }
		}

    public string Letter
    {
			get
			{
        return letter;
      }

      set
      {
				letter = value;
        // A "Q" is stored as "Qu", so NumLetters reports 2 and Draw switches to smallFont.
        if( letter == "Q" )
        {
          letter = "Qu";
        }
      }
    }
    
  }
}
