/*
 * Holds one untyped ArrayList, which the constructor creates empty rather than leaving it null.
 */
using System.Collections;

namespace ZalraNix.RushHour
{
    public class LayoutInst
    {
        public ArrayList vehicleList = null;

        // constructors
        public LayoutInst()
        {
            this.vehicleList = new ArrayList();
        }
    } // LayoutInst
}
