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

        public RailAliTables aliTables;

        public enum Kind
        {
            Rail, Road
        }
        public Catq(Kind kind)
        {
            this.kind = kind;
            setts = new Setts();
            alignments = new List<Alignment>();
            LoadSettings();
        }

        public Catq() : this(Kind.Rail) { }

        public int rail_number;
        public bool verticalThings;
        public bool useItalic;
        public int rlType;
        public int rdType;
        public bool activeIsRail;

        public uint Cst_rltab_color;
        public double Cst_rltab_offset;
        public string Cst_rltab_level;
        public uint Cst_rdtab_color;
        public double Cst_rdtab_offset;
        public string Cst_rdtab_level;

        /// <summary>
        /// Reads the stored types and the italic of the active kind from Properties.Settings.
        /// </summary>
        public void LoadSettings()
        {
            Properties.Settings s = Properties.Settings.Default;
            rlType = s.rlType;
            rdType = s.rdType;
            activeIsRail = kind == Kind.Rail;
            useItalic = activeIsRail ? s.rlItalic : s.rdItalic;
            UpdateGraphicalSettings();
        }

        /// <summary>
        /// Stores types, italic of the active kind and the level, colour and offset values.
        /// </summary>
        public void SaveSettings()
        {
            Properties.Settings s = Properties.Settings.Default;
            s.rlType = rlType;
            s.rdType = rdType;
            if (activeIsRail) s.rlItalic = useItalic; else s.rdItalic = useItalic;
            s.rlColor = Cst_rltab_color; s.rlOffset = Cst_rltab_offset; s.rlLevel = Cst_rltab_level;
            s.rdColor = Cst_rdtab_color; s.rdOffset = Cst_rdtab_offset; s.rdLevel = Cst_rdtab_level;
            s.Save();
            UpdateGraphicalSettings();
        }

        /// <summary>
        /// Reloads level, colour and offset (and setts) from the store, e.g. after Parameters saved them.
        /// </summary>
        public void UpdateGraphicalSettings()
        {
            Properties.Settings s = Properties.Settings.Default;
            setts = new Setts();
            Cst_rltab_color = s.rlColor; Cst_rltab_offset = s.rlOffset; Cst_rltab_level = s.rlLevel;
            Cst_rdtab_color = s.rdColor; Cst_rdtab_offset = s.rdOffset; Cst_rdtab_level = s.rdLevel;
        }
    }
}
