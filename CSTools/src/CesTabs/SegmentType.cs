/*
 * Numbers the segment kinds a geometry piece can be, with zero meaning undefined.
 */
using System.Windows.Forms;

namespace CSTools.CesTabs
{
    public enum SegmentType
    {
        Undef = 0,
        Line = 1,
        CircularArc = 2,        // Kreisbogen
        Spiral = 3              // Übergangsbogen
    }
}
