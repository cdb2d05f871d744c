/*
 * Holds a vehicle's end points as four separate integers, together with its colour, type and
 * escape flag; GetStart and GetEnd rebuild them as Points, a new one on each call.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace ZalraNix.RushHour
{
    public class VehicleInfo
    {
        public int startX;
        public int startY;
        public int endX;
        public int endY;
        public RushHourForm.ColorType vehicleColor;
        public Vehicle.Type type;
        public bool escapeCar;

        // constructors
        public VehicleInfo()
        {
            // nothing to construct
        }

        public Point GetStart()
        {
            return new Point(this.startX, this.startY);
        }

        public Point GetEnd()
        {
            return new Point(this.endX, this.endY);
        }
    }
}
