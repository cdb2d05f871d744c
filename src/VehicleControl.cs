/*
 * Shows one vehicle as a WinForms PictureBox sized from its type and orientation at GRID_SIZE
 * pixels per square. The constructor draws a fixed bitmap once and records the inner rectangle.
 * Each OnPaint then paints the whole control white, draws the bitmap with the key colour made
 * transparent, and finally fills the inner rectangle with the colour chosen by
 * GetColorFromColorType. The size is taken from the type alone, not from any end points.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ZalraNix
{
    public class VehicleControl : PictureBox
    {
        private Bitmap vehicleImage;
        /// <summary>
        /// Kept as the enum and turned into a Color on every paint.
        /// </summary>
        private ZalraNix.RushHour.RushHourForm.ColorType vehicleColor;
        /// <summary>
        /// Must match the colour used to clear the bitmap, since OnPaint keys out exactly this
        /// colour.
        /// </summary>
        private Color keyColor;
        private Rectangle fillRect;

        /// <summary>
        /// A car covers 2 squares and a truck 3, along its orientation. The image is drawn in code:
        /// a dark body on the key colour, its inner area filled with the vehicle colour in OnPaint.
        /// </summary>
        public VehicleControl(ZalraNix.RushHour.Vehicle.Type type, ZalraNix.RushHour.Vehicle.Orientation orientation, ZalraNix.RushHour.RushHourForm.ColorType color, Point location)
        {
            this.vehicleColor = color;
            this.keyColor = Color.Magenta;

            // Any type other than CAR gets 3 squares; with GRID_SIZE 35 a car is 70 pixels long
            // and a truck 105.
            int length = (type == ZalraNix.RushHour.Vehicle.Type.CAR) ? 2 : 3;
            length *= ZalraNix.RushHour.Constants.GRID_SIZE;
            int width = ZalraNix.RushHour.Constants.GRID_SIZE;
            // The long side runs downward for NORTH_SOUTH and across otherwise; the short side is
            // always one square.
            if (orientation == ZalraNix.RushHour.Vehicle.Orientation.NORTH_SOUTH)
            {
                this.Size = new Size(width, length);
            }
            else
            {
                this.Size = new Size(length, width);
            }
            this.Location = location;

            // The bitmap is created after Size is set, so Width and Height here are the new size
            // and the image matches the control exactly.
            this.vehicleImage = new Bitmap(this.Width, this.Height);
            using (Graphics g = Graphics.FromImage(this.vehicleImage))
            {
                // Clearing with the key colour leaves a 2-pixel margin that OnPaint renders
                // transparent; for a 70 by 35 car the black body is the 66 by 31 rectangle at
                // (2,2).
                g.Clear(this.keyColor);
                g.FillRectangle(new SolidBrush(Color.Black), 2, 2, this.Width - 4, this.Height - 4);
            }
            // Inset 5 pixels, 3 inside the body, so a 3-pixel black outline stays visible; for 70
            // by 35 this is 60 by 25 at (5,5).
            this.fillRect = new Rectangle(5, 5, this.Width - 10, this.Height - 10);
        }

        /// <summary>
        /// Enum values not listed fall through to default and paint white.
        /// </summary>
        protected Color GetColorFromColorType(ZalraNix.RushHour.RushHourForm.ColorType type)
        {
            Color retColor = Color.White;
            switch (type)
            {
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_BLUE:
                    retColor = Color.Blue;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_LAVENDER:
                    retColor = Color.Lavender;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_ORANGE:
                    retColor = Color.Orange;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_PINK:
                    retColor = Color.Pink;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_PURPLE:
                    retColor = Color.Purple;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_LIGHTYELLOW:
                    retColor = Color.LightYellow;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_RED:
                    retColor = Color.Red;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_LIGHTGREEN:
                    retColor = Color.LightGreen;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_LIGHTBLUE:
                    retColor = Color.LightBlue;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_TAN:
                    retColor = Color.Tan;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_GREEN:
                    retColor = Color.Green;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_OLIVE:
                    retColor = Color.Olive;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_GRAY:
                    retColor = Color.Gray;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_BROWN:
                    retColor = Color.Brown;
                    break;
                case ZalraNix.RushHour.RushHourForm.ColorType.COLORTYPE_YELLOW:
                    retColor = Color.Yellow;
                    break;
                default:
                    break;
            }    // switch

            return retColor;
        }       // GetColorFromColorType()

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;

            // first, fill this control with the white color
            // that area gets excluded from the overall rectangle when drawing the vehicle
            SolidBrush whiteBrush = new SolidBrush(Color.White);
            // Painted first so the keyed-out margin of the bitmap shows white rather than whatever
            // was drawn before.
            g.FillRectangle(whiteBrush, new Rectangle(0, 0, this.Width, this.Height));
            whiteBrush.Dispose();

            // A new ImageAttributes and new brushes are made on every paint, and each is disposed
            // right after use.
            ImageAttributes imgAttrib = new ImageAttributes();

            Rectangle rectDest = new Rectangle(0, 0, vehicleImage.Width, vehicleImage.Height);

            // Low and high are the same colour, so only pixels exactly equal to keyColor become
            // transparent.
            imgAttrib.SetColorKey(this.keyColor, this.keyColor);
            // Drawn at the bitmap's own size from (0,0), so it fills the control only while the
            // control keeps its constructed size.
            g.DrawImage(vehicleImage, rectDest, 0, 0, vehicleImage.Width, vehicleImage.Height, GraphicsUnit.Pixel, imgAttrib);
            imgAttrib.Dispose();

            // now fill the inner area of the car with it's color
            SolidBrush fillBrush = new SolidBrush(this.GetColorFromColorType(vehicleColor));
            // Filled last so the colour covers the centre of the black body instead of being
            // hidden by it.
            g.FillRectangle(fillBrush, fillRect);
            fillBrush.Dispose();

        }           // OnPaint()
    }   // class VehicleControl
}   // ZalraNix
