/*
 * Draws the railway tables of alignments and reports how their geometry splits into tables.
 * RailAliTables does the split for one alignment, and when its AllRight is false its protocol text
 * is shown instead. Each table is routed by its DNA code to RailTable_AC, RailTable_PAP or
 * RailTable_CAC, either to draw it or to get its rows. A table with any other code is logged and
 * reported as an error. Every call builds fresh RailAliTables objects, so nothing is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Bentley.CifNET.GeometryModel.SDK;
using CSToolib;

namespace CSTools.RailTables
{
    /// <summary>
    /// Železničné tabuľky pre príkazy a dok: rozdelenie geometrie do tabuliek (RailAliTables) a
    /// výber triedy riadkov podľa DNA tabuľky.
    /// </summary>
    public class RailTablesMain
    {
        public static void DrawAllRailTables()
        {
            List<Alignment> alignments = AlignmentHelper.GetAlignments();
            // Nothing is drawn unless AlignmentsQuestion returns true for the list; then the
            // alignments are drawn one after another.
            if (AlignmentHelper.AlignmentsQuestion(alignments))
            {
                foreach (Alignment alignment in alignments)
                {
                    DrawRailTables(alignment);
                }
            }
        }

        public static void DrawRailTables(Alignment alignment)
        {
            RailAliTables railAliTables = new RailAliTables(alignment);
            // A failed split stops this alignment before any of its tables is drawn; protocol may
            // be null, hence the empty-string fallback.
            if (!railAliTables.AllRight)
            {
                MessageBox.Show(railAliTables.protocol ?? "", Properties.Resources.Upozornenie, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            foreach (Table table in railAliTables.tables)
            {
                // The match is case-sensitive, so a DNA of "Ac" goes to Unsupported and only that
                // table is skipped while the rest are still drawn.
                switch (table.GetDna())
                {
                    case "ac":
                    case "AC":
                        RailTable_AC.Draw(table);
                        break;
                    case "pap":
                    case "PAP":
                        RailTable_PAP.Draw(table);
                        break;
                    case "cac":
                    case "CAC":
                        RailTable_CAC.Draw(table);
                        break;
                    default:
                        Unsupported(table);
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same dispatch as DrawRailTables; for an unsupported code the user is warned and
        /// an empty list comes back instead of rows.
        /// </summary>
        public static List<string> GetRailTableRows(Table table)
        {
            switch (table.GetDna())
            {
                case "ac":
                case "AC":
                    return RailTable_AC.GetRows(table);
                case "pap":
                case "PAP":
                    return RailTable_PAP.GetRows(table);
                case "cac":
                case "CAC":
                    return RailTable_CAC.GetRows(table);
                default:
                    Unsupported(table);
                    return new List<string>();
            }
        }

        private static void Unsupported(Table table)
        {
            string tx = Properties.Resources.Nepodporovaný_druh_železničnej_tabuľky + ": " + table.GetDna();
            Logger.Instance.Write(false, tx);
            MessageBox.Show(tx, Properties.Resources.Upozornenie ?? "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void RailAlignmentInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("==========================================================================================");
            sb.AppendLine("                         " + Properties.Resources.DNA_geometrie);
            sb.AppendLine(String.Format("                   *** CSTools *** {0} ***", DateTime.Now));
            sb.AppendLine("==========================================================================================");
            sb.AppendLine(DNA.Legenda());
            // A null list from GetAlignments counts as empty, so the report then holds only the
            // header and the legend.
            foreach (Alignment alignment in AlignmentHelper.GetAlignments() ?? new List<Alignment>())
            {
                RailAliTables railAliTables = new RailAliTables(alignment);
                sb.AppendLine("");
                sb.AppendLine(Properties.Resources.Geometria + ": '" + alignment.Name + "', DNA: " + railAliTables.dna);
                // For an alignment whose split failed, the protocol text takes the place of the
                // table split.
                if (railAliTables.AllRight) sb.AppendLine(railAliTables.PrintRozdelenieDoTabuliek());
                else sb.AppendLine(railAliTables.protocol ?? "");
            }
            GG.NotepadInfo(sb.ToString());
        }
    }
}
