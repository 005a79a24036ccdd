using System.Text;
using System.Text.RegularExpressions;
using Bentley.CifNET.GeometryModel.SDK;
using CSTools.RailTables;
using CSTools.RailTables.Cants;
using CSTools.RoadTables;

namespace CSTools
{
    /// <summary>
    /// Popis oblúkov z dialógu CataloqueForm: tabuľky geometrie dostanú nastavenia z Catq a vykreslia
    /// sa (DrawTables) alebo vypíšu ako text (ViewTables).
    /// </summary>
    public class GenerateTables
    {
        /// <summary>
        /// Číslo koľaje z mena geometrie: posledná skupina číslic ("Kolaj 2" - 2), inak 1.
        /// </summary>
        public static int PresumeAlignmentNumber(string name)
        {
            MatchCollection numbers = Regex.Matches(name ?? "", "[0-9]+");
            return numbers.Count == 0 ? 1 : int.Parse(numbers[numbers.Count - 1].Value);
        }

        public static string DrawTables(Catq catq)
        {
            return Generate(catq, true);
        }

        public static string ViewTables(Catq catq)
        {
            string text = Generate(catq, false);
            GG.NotepadInfo(text);
            return text;
        }

        private static string Generate(Catq catq, bool draw)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Alignment alignment in catq.alignments)
            {
                catq.aliTables = new RailAliTables(alignment);
                CantMaster cantMaster = new CantMaster(alignment);
                // študijný typ (11, 51) = Typ 0, typ DÚR (13) a cesta s menom geometrie (52) = Typ 1
                int typ = catq.activeIsRail ? (catq.rlType == 13 ? 1 : 0) : (catq.rdType == 52 ? 1 : 0);
                foreach (Table table in catq.aliTables.tables)
                {
                    table.catq = catq;
                    table.Typ = typ;
                    table.VerticalThings = catq.verticalThings;
                    table.alignment_number = catq.rail_number;
                    table.arc_number = table.table_number;
                    table.speedSchemes = cantMaster.speedSchemes;
                    table.cantMaster = cantMaster.valid ? cantMaster : null;
                }
                if (catq.activeIsRail) sb.Append(GenerateRailTables.DrawOrPrint(catq, draw));
                else sb.Append(GenerateRoadTables.DrawOrPrint(catq, draw));
            }
            return sb.ToString();
        }
    }
}
