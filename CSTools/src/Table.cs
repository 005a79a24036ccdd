/*
 * Describes one output table for an alignment: its numbering, its name and side, the cant and
 * speed data it uses, and the MyLinearElement entries it covers. GetTableDna and GetHand both read
 * meelements, which the constructor leaves empty, so the list must be filled first.
 */
using System;
using System.Collections.Generic;

using Bentley.DgnPlatformNET;
using Bentley.GeometryNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using CSTools.RailTables;
using CSTools.Common;
using Cants = CSTools.RailTables.Cants;

namespace CSTools
{
    public partial class Table
    {
        public Alignment alignment;

        public bool VerticalThings; // paramtrne linie v pozn 4
        public bool SpeedSchThings; // rychlostne pasma v stplci 11
        public SpeedSchemes speedSchemes;

        public Cants.CantMaster cantMaster;
        public Catq catq;
        
        public int Typ;
        public int alignment_number;
        public int arc_number;
        public int arc_in_arc_number;
        public int table_number;

        public string tableName;
        public string alignName;
        public string fullTableName;
        public List<MyLinearElement> meelements;

        public int BegPointIdx;
        public int EndPointIdx;
        public int MiddleElementIdx;

        public LeftRightSide leftRightSide;
        public string escText;
       public List<AliNode> alinodes;

        public Table(int table_number, int arc_number, int arc_in_arc_number, Alignment alignment, Cants.CantMaster cantMaster, SpeedSchemes speedSchemes)
        {
            this.meelements = new List<MyLinearElement>();
            this.table_number = table_number;
            this.arc_number = arc_number;
            this.arc_in_arc_number = arc_in_arc_number;
            this.alignment = alignment;
            this.cantMaster = cantMaster;
            this.speedSchemes = speedSchemes;
            // The name is "T" plus the table number, so 7 gives "T7". VerticalThings stays false,
            // while SpeedSchThings starts as true.
            this.tableName = String.Format("T{0}", table_number);
            this.SpeedSchThings = true;
            this.leftRightSide = LeftRightSide.Ndef;
        }

        /// <summary>
        /// Joins the entries' letters in list order.
        /// </summary>
        public string GetTableDna()
        {
            string dna = string.Empty;
            foreach (var mei in meelements)
            {
                dna += mei.letter;
            }
            return dna;
        }
            
        /// <summary>
        /// Uses only the first entry, so meelements must not be empty.
        /// </summary>
        public Hand GetHand()
        {
            return GG.GetElementHand(meelements[0].element);
        }
    }
}
