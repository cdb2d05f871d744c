/*
 * Builds a vehicle from two grid points given in either order, storing the top or left end in
 * startPt so startPt never lies below or to the right of endPt. Orientation, length in squares and
 * pixel size all follow from those normalized points. The linked VehicleControl is only a field
 * here and starts null.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZalraNix.RushHour
{
    public class Vehicle
    {
        public VehicleControl vehicleControl = null;
        /// <summary>
        /// Read-only from outside the class: the escape flag is fixed by the constructor.
        /// </summary>
        public bool IsEscapeCar { get { return escapeCar; } }
        private bool escapeCar;

        public enum Type
        {
            CAR,
            TRUCK
        };

        public enum Orientation
        {
            NORTH_SOUTH,
            EAST_WEST
        };

        public Type type;
        public Point startPt;
        public Point endPt;
        public Orientation orientation;
        public int length;
        public int pixelWidth;
        public int pixelHeight;

        // constructors
        public Vehicle(Type vehicleType, Point start, Point end, bool isEscapeCar)
        {
            type = vehicleType;
            escapeCar = isEscapeCar;
            // Equal X means one column, hence north-south; if X and Y both match, this branch
            // still takes it and the length comes out as 1.
            if (start.X == end.X)
            {
                orientation = Orientation.NORTH_SOUTH;
                if (start.Y < end.Y)
                {
                    startPt = start;
                    endPt = end;
                }
                else
                {
                    startPt = end;
                    endPt = start;
                }
            }
            else if (start.Y == end.Y)
            {
                orientation = Orientation.EAST_WEST;
                if (start.X < end.X)
                {
                    startPt = start;
                    endPt = end;
                }
                else
                {
                    startPt = end;
                    endPt = start;
                }
            }
            else
            {
                // Diagonal points: the message shows each coordinate plus one, and the early
                // return leaves orientation at its default NORTH_SOUTH, both points at (0,0), and
                // length and pixel sizes at 0.
                String str = String.Format("Vehicle start / end points are bad {0},{1},{2},{3}", start.X + 1, start.Y + 1, end.X + 1, end.Y + 1);
                Trace.WriteLine(str);
                return;
            }

            // Example: (3,2) and (1,2) give EAST_WEST, are swapped to startPt (1,2) and endPt
            // (3,2), and give a length of 3 - 1 + 1 = 3.
            if (this.orientation == Orientation.NORTH_SOUTH)
            {
                // a vertical vehicle
                this.length = endPt.Y - startPt.Y + 1;
            }
            else
            {
                // a horizontal vehicle
                this.length = endPt.X - startPt.X + 1;
            }

            // Both sides use the span plus one, so the cross-axis side is always one square; the
            // example above gives 105 by 35 pixels with GRID_SIZE 35.
            this.pixelWidth = (endPt.X - startPt.X + 1) * Constants.GRID_SIZE;
            this.pixelHeight = (endPt.Y - startPt.Y + 1) * Constants.GRID_SIZE;
        }

    }             // class Vehicle
}           // namespace ZalraNix
