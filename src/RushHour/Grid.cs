using System.Collections.Generic;

using System.Drawing;

namespace ZalraNix.RushHour
{
    /// <summary>
    /// Tracks which squares are taken; it knows nothing of which vehicle holds a square.
    /// </summary>
    public class Grid
    {
        // an internal representation of the grid, where each grid position is filled or open
        private bool[,] gridList = null;

        // constructor
        public Grid()
        {
            // initialize the List and tell it how many rows and columns it has

            gridList = new bool[Constants.GRID_NUMROWS, Constants.GRID_NUMROWS];

            for (int Y = 0; Y < Constants.GRID_NUMROWS; Y++)
            {
                for (int X = 0; X < Constants.GRID_NUMROWS; X++)
                {
                    // start by tellng the grid that none of the spaces are filled...
                    gridList[X, Y] = false;
                }
            }

            // just to be safe...
            Reset();
        }           // Grid constructor

        public void Reset()
        {
            for (int Y = 0; Y < Constants.GRID_NUMROWS; Y++)
            {
                for (int X = 0; X < Constants.GRID_NUMROWS; X++)
                {
                    // start by tellng the grid that none of the spaces are filled...
                    gridList[X, Y] = false;
                }
            }
        }              // Reset()

        /// <summary>
        /// Squares off the board count as taken, so a move past the edge reads as blocked.
        /// </summary>
        public bool IsOpen(int x, int y) // returns true if the specified position on the grid has nothing in it
        {
            // The board is square, so GRID_NUMROWS bounds both x and y.
            if (x < 0 || x >= Constants.GRID_NUMROWS) return false;
            if (y < 0 || y >= Constants.GRID_NUMROWS) return false;

            return !gridList[x, y];
        }          // IsOpen()

        /// <summary>
        /// Clears every square from start to end inclusive; the points must meet the same rules
        /// PlaceCar checks or nothing happens.
        /// </summary>
        public void RemoveCar(Point start, Point end)
        {
            if (!this.ValidateStartEndPos(start, end))
            {
                // bad start/end points, don't do anything
                return;
            }

            // Equal X means a vertical run down one column; otherwise the points are known to
            // share a row.
            if (start.X == end.X)
            {
                // a vertical vehicle
                for (int row = start.Y; row <= end.Y; row++)
                {
                    this.gridList[start.X, row] = false;
                }
            }
            else
            {
                // a horizontal vehicle
                for (int col = start.X; col <= end.X; col++)
                {
                    this.gridList[col, start.Y] = false;
                }
            }
        }           // RemoveCar()

        /// <summary>
        /// Marks the squares without checking that they were free, so the caller must test IsOpen
        /// first or two vehicles can share a square.
        /// </summary>
        public void PlaceCar(Point start, Point end)
        {
            if (!this.ValidateStartEndPos(start, end))
            {
                // bad start/end points, don't do anything
                return;
            }

            if (start.X == end.X)
            {
                // a vertical vehicle
                for (int row = start.Y; row <= end.Y; row++)
                {
                    this.gridList[start.X, row] = true;
                }
            }
            else
            {
                // a horizontal vehicle
                for (int col = start.X; col <= end.X; col++)
                {
                    this.gridList[col, start.Y] = true;
                }
            }
        }             // PlaceCar()

        /// <summary>
        /// Points must be on the board, distinct, in one row or column, and ordered with start
        /// above or left of end; a one-square vehicle is rejected.
        /// </summary>
        private bool ValidateStartEndPos(Point start, Point end)
        {
            if (start.X < 0 || start.X >= Constants.GRID_NUMROWS) return false;
            if (start.Y < 0 || start.Y >= Constants.GRID_NUMROWS) return false;

            if (end.X < 0 || end.X >= Constants.GRID_NUMROWS) return false;
            if (end.Y < 0 || end.Y >= Constants.GRID_NUMROWS) return false;

            if (start == end)
            {
                // bad data
                return false;
            }

            if (start.X != end.X && start.Y != end.Y)
            {
                // diagonal vehicles aren't allowed
                return false;
            }
            // Reversed points are refused rather than swapped, so callers should pass
            // Vehicle.startPt and endPt, which are already ordered.
            if (start.X > end.X)
            {
                return false;
            }
            if (start.Y > end.Y)
            {
                return false;
            }

            return true;
        }             // ValidateStartEndPos()
    }   // Grid class
}
