/*
 * Holds one table entry's kind, starting as Undef, with the circular arc or spiral it refers to.
 */
using Bentley.CifNET.LinearGeometry;
using CSTools.CesTabs;
using System;

namespace CSTools.CesTabs
{
    public class TableSegment
    {
        public SegmentType Type;
        public CircularArc circularArc;
        public Spiral spiral;

        public TableSegment()
        {
            Type = SegmentType.Undef;
        }


    }
    
}
