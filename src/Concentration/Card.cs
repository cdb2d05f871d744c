using System.Drawing;
using System.Windows.Forms;

namespace ZalraNix.Concentration
{
      /// <summary>
      /// One grid slot, which holds its screen position, its size, an index into the form's
      /// ImageList, and whether it is face up.
      /// </summary>
      public class Card
      {
            private int imageListIndex;
            private Point location;
            private Size cardSize;
            private bool faceUp;

            public Card()
            {
                  // The index is -1 until a game assigns it. Drawing the card face up before then
                  // would index the image list out of range.
                  imageListIndex = -1;
                  faceUp = false;
            }

            /// <summary>
            /// Draw the card outline and contents on the playing surface.
            /// </summary>
            public void Draw(Graphics graphics, SolidBrush brush, Pen pen, ImageList list)
            {
                  //the pen rectangle will be the card's border
                  Rectangle penRect = new Rectangle(location.X, location.Y, cardSize.Width, cardSize.Height);

                  //the image rectangle will be the area where the image will be drawn
                  Rectangle imageRect = new Rectangle(location.X + 2, location.Y + 2, cardSize.Width - 1, cardSize.Height - 1);

                  //if the card should be face down, just fill it with a solid background
                  if (!faceUp)
                  {   
                        graphics.FillRectangle(brush, imageRect);
                  }//end the card is face down
                  else
                  {
                        // The source rectangle uses the card size (40x38), which is larger than
                        // the 38x36 images in the list.
                        Rectangle deviceRect = new Rectangle(0, 0, cardSize.Width, cardSize.Height);
                        graphics.DrawImage(list.Images[imageListIndex], imageRect, deviceRect, GraphicsUnit.Pixel);
                  }//end the card is face up, so draw the image

                  graphics.DrawRectangle(pen, penRect);
            }//Draw

            public Size CardSize
            {
                  get{ return cardSize; }
                  set{ cardSize = value; }
            }

            public Point Location
            {
                  get{ return location; }
                  set{ location = value; }
            }

            public int ImageListIndex
            {
                  get{ return imageListIndex; }
                  set{ imageListIndex = value; }
            }

            public bool FaceUp
            {
                  get{ return faceUp; }
                  set{ faceUp = value; }
            }
      }//class Card
}//namespace Concentration
