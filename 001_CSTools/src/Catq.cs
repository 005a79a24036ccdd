/*
 * Holds the shared state for one run: its Rail or Road kind, the settings, the chosen alignments
 * and the tables. The constructor creates fresh settings and an empty alignment list but leaves
 * aliTables unset.
 */
using System.Collections.Generic;

using Bentley.DgnPlatformNET;
using Bentley.CifNET.GeometryModel.SDK;
using CSToolib;
using CSTools.Common;
using System.Windows.Forms;

using CSTools.RailTables;
using CSTools.RoadTables;

namespace CSTools
{
    public class Catq
    {
        public Setts setts;
        public Kind kind;
        public bool clasuse = false;
        public List<Alignment> alignments;

        public AliTables aliTables;

        public enum Kind
        {
            Rail, Road
        }
        public Catq(Kind kind)
        {
            this.kind = kind;
            setts = new Setts();
            alignments = new List<Alignment>();
        }
    }
}
