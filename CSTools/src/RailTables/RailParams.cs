/*
 * Writes a plain-text report of how a rail alignment is split into tables. StartPickAlignment
 * installs the alignment pick tool tagged with ActionFor.RailTabParams. ActionTabsParams takes an
 * alignment and builds a RailAliTables from it. It then writes a header, the DNA legend and the
 * alignment's DNA string, followed by the station and properties of every element in each table.
 * The finished text goes to GG.NotepadInfo.
 */
using System;
using System.Text;
using Bentley.CifNET.GeometryModel.SDK;
using CSTools.Common;

namespace CSTools.RailTables
{
	public class RailParams
	{
		public static void StartPickAlignment()
		{
			PickAlignmentTool.InstallNewInstance(ActionFor.RailTabParams);
		}

		public static void ActionTabsParams(Alignment alignment)
		{
			RailAliTables railAliTables = new RailAliTables(alignment);
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("==========================================================================================");
			stringBuilder.AppendLine("           P A R A M E T R E   E L E M E N T O V   T A B U L I E K");
			stringBuilder.AppendLine($"                      *** {DateTime.Now} *** JalriMex ***");
			stringBuilder.AppendLine("==========================================================================================");
			stringBuilder.AppendLine("Geometria: " + alignment.Name);
			stringBuilder.AppendLine(DNA.Legenda());
			stringBuilder.AppendLine("DNA celej geometrie: " + railAliTables.dna);
			// Indexes run from 0 to Length-1; for example, a 5-character DNA prints indexes 0-4.
			stringBuilder.AppendLine($"DNA má {railAliTables.dna.Length} elementov (indexy 0-{railAliTables.dna.Length - 1})");
			stringBuilder.AppendLine(railAliTables.PrintRozdelenieDoTabuliek());
			foreach (Table table in railAliTables.tables)
			{
				stringBuilder.AppendLine("================================================================");
				stringBuilder.AppendLine($"Tabuľka č.{table.table_number}: {table.GetDna()}");
				foreach (MyLinearElement meelement in table.meelements)
				{
					stringBuilder.AppendLine($"Staničenie: {meelement.station}");
					// meelement.idx is a position in railAliTables.linear_elements, and that
					// full-alignment list is the source of the printed properties.
					stringBuilder.AppendLine(PrintProperties.LinearElementProps(railAliTables.linear_elements[meelement.idx]));
				}
			}
			GG.NotepadInfo(stringBuilder.ToString());
		}
	}
}
