/*
 * Produces a plain-text preview of the rail tables for one alignment. StartPickAlignment installs
 * the alignment pick tool tagged for this preview. ActionTabsPreview splits the given alignment
 * into tables and writes a header with the current time, alignment name, legend, DNA and table
 * division. It then writes each table's number, DNA and rows, and hands the whole text to
 * GG.NotepadInfo.
 */
using Bentley.CifNET.GeometryModel.SDK;
using System;
using System.Text;
using Bentley.CifNET.LinearGeometry;
using System.Collections.Generic;


namespace CSTools.RailTables
{
    /// <summary>
    /// Class handles text preview of rail tables content
    /// </summary>
    public class RailTabsPreview
    {
        public static void StartPickAlignment()
        {
            PickAlignmentTool.InstallNewInstance(ActionFor.RailTabsPreview);
        }

        public static void ActionTabsPreview(Alignment alignment)
        {
            RailAliTables railTables = new RailAliTables(alignment);

            var sb = new StringBuilder();
            sb.AppendLine("==========================================================================================");
            sb.AppendLine("        T E X T O V Ý   N Á H Ľ A D   T A B U L I E K");
            sb.AppendLine(String.Format("          *** {0} *** JalriMex ***", DateTime.Now));
            sb.AppendLine("==========================================================================================");
            sb.AppendLine("Geometria: " + alignment.Name);
            sb.AppendLine(DNA.Legenda());
            sb.AppendLine("DNA celej geometrie: " + railTables.dna);
            // A null division text is replaced by an empty string, so the report still gets its
            // line at this point.
            sb.AppendLine(railTables.PrintRozdelenieDoTabuliek() ?? "");
            sb.AppendLine("");

            foreach (var table in railTables.tables)
            {
                sb.AppendLine("================================================================");
                sb.AppendLine(String.Format("Tabuľka č.{0}, DNA: {1}", table.table_number, table.GetDna()));
                sb.AppendLine("------------------");
                List<string> rlines = RailTablesMain.GetRailTableRows(table);
                foreach (var row in rlines)
                {
                    // Null rows are written as empty lines, so every row keeps its own line in the
                    // listing.
                    sb.AppendLine(row ?? "");
                }
            }
            GG.NotepadInfo(sb.ToString());
        }

    }
}
