namespace ZalraNix.RushHour
{
    // these should be application-wide constants so that a change will automagically
    // update everything in the app
    public class Constants
    {
        // position of the escape row is zero-based: 0, 1, 2, 3, 4, 5
        // make sure that the escape row is the same as the vehicle,
        // don't store the escape row location elsewhere

        public const int ESCAPE_ROW = 2;
        /// <summary>
        /// Used as both row and column count, so the board must stay square.
        /// </summary>
        public const int GRID_NUMROWS = 6; // six rows, six columns
        /// <summary>
        /// Pixel width of one square; vehicle sizes are multiples of it.
        /// </summary>
        public const int GRID_SIZE = 35;
    }
}
