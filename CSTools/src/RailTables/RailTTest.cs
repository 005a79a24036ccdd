/*
 * Installs the alignment pick tool with the RailTTest action. When the user confirms an alignment,
 * ActionRailTTest checks its DNA sequence, splits it into tables and passes a text report with the
 * header, the legend and both results to GG.NotepadInfo.
 */
using System;
using System.Text;
using Bentley.CifNET.GeometryModel.SDK;

namespace CSTools.RailTables
{
    /// <summary>
    /// Test železničných tabuliek: kontrola DNA sekvencie vybranej geometrie a jej rozdelenie do tabuliek.
    /// </summary>
    public class RailTTest
    {
        public static void StartPickAlignment()
        {
            PickAlignmentTool.InstallNewInstance(ActionFor.RailTTest);
        }

        public static void ActionRailTTest(Alignment alignment)
        {
            // The checker's protocol is added to the report whatever the check finds.
            DNA.SequenceChecker(alignment, out string protocol);
            RailAliTables railAliTables = new RailAliTables(alignment);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("==========================================================================================");
            sb.AppendLine("           T E S T   Ž E L E Z N I Č N Ý C H   T A B U L I E K");
            sb.AppendLine(String.Format("                   *** CSTools *** {0} ***", DateTime.Now));
            sb.AppendLine("==========================================================================================");
            sb.AppendLine("Geometria: " + alignment.Name);
            sb.AppendLine(DNA.Legenda());
            sb.AppendLine(protocol);
            // The table split is printed only when AllRight is true; otherwise the split's own
            // protocol is printed, or an empty line when it is null.
            sb.AppendLine(railAliTables.AllRight ? railAliTables.PrintRozdelenieDoTabuliek() : railAliTables.protocol ?? "");
            GG.NotepadInfo(sb.ToString());
        }
    }
}
