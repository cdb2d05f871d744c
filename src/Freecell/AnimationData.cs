/*
 * Holds a fixed description of one card move: a source index and location paired with a
 * destination index and location. All four values are set at construction and can only be read
 * through getters afterwards.
 */
namespace ZalraNix.Freecell
{
    public class AnimationData
    {
        private int srcIndex, destIndex;
        private FreecellForm.CardLocation srcLocation, destLocation;

        public AnimationData()
        {
            // The parameterless form marks both ends as unset, using -1 for the indexes and NONE
            // for the locations.
            srcIndex = destIndex = -1;
            srcLocation = destLocation = FreecellForm.CardLocation.NONE;
        }

        public AnimationData(int src, FreecellForm.CardLocation srcLoc, int dest, FreecellForm.CardLocation destLoc)
        {
            srcIndex = src;
            srcLocation = srcLoc;
            destIndex = dest;
            destLocation = destLoc;
        }

        public int SourceIndex
        {
            get { return srcIndex; }
        }
        public FreecellForm.CardLocation SourceLocation
        {
            get { return srcLocation; }
        }
        public int DestIndex
        {
            get { return destIndex; }
        }
        public FreecellForm.CardLocation DestLocation
        {
            get { return destLocation; }
        }
    }
}
