using System.Collections.Generic;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.DgnPlatformNET;

namespace CSTools.RoadTables
{
	public class RoadTablesMain
	{
		public static void DrawAllRoadTables()
		{
			List<Alignment> alignments = AlignmentHelper.GetAlignments();
			if (AlignmentHelper.AlignmentsQuestion(alignments))
			{
				foreach (Alignment item in alignments)
				{
					DrawRoadTablesForAlignment(item);
				}
			}
		}

		public static void DrawRoadTablesForAlignment(Alignment alignment)
		{
			List<Turn> list = TurnsCreator.CreateRailTurns(alignment);
			if (list == null)
			{
				return;
			}
			foreach (Turn item in list)
			{
				RoadTable roadTable = new RoadTable(item);
				roadTable.DrawRoadTable();
			}
		}
	}
}
