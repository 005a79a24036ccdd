/*
 * DrawAllRoadTables fetches every alignment and draws each one only if
 * AlignmentHelper.AlignmentsQuestion returns true. DrawRoadTablesForAlignment splits an alignment
 * into turns with TurnsCreator.CreateRailTurns and draws one RoadTable per turn, stopping early
 * when null is returned.
 */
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
				foreach (Alignment alignment in alignments)
				{
					DrawRoadTablesForAlignment(alignment);
				}
			}
		}

		public static void DrawRoadTablesForAlignment(Alignment alignment)
		{
			List<Turn> turns = TurnsCreator.CreateRailTurns(alignment);
			if (turns == null)
			{
				return;
			}
			foreach (Turn turn in turns)
			{
				RoadTable roadTable = new RoadTable(turn);
				roadTable.DrawRoadTable();
			}
		}
	}
}
