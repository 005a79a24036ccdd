/*
 * Maps each key-in command to a method on the single CSTools object returned by
 * CSTools.Instance(). Each handler takes the key-in's argument string and calls its target with no
 * arguments, so all behaviour lives in CSTools.
 */
namespace CSTools
{
	public sealed class Keyin
	{
		public static void CmdAboutCSTools(string unparsed)
		{
			CSTools.Instance().AboutCSTools();
		}

		public static void CmdTest(string unparsed)
		{
			CSTools.Instance().CSToolsTest();
		}

		public static void CmdAlInfo(string unparsed)
		{
			CSTools.Instance().AlignmentsInfo();
		}

		/// <summary>
		/// Opens the road tables dialog, whose buttons call the same drawing methods as the two
		/// key-ins below.
		/// </summary>
		public static void CmdShowRoadTablesDialog(string unparsed)
		{
			CSTools.Instance().ShowRoadTablesDialog();
		}

		public static void CmdDrawRoadTablesAllAlignments(string unparsed)
		{
			CSTools.Instance().DrawRoadTablesAllAlignments();
		}

		public static void CmdDrawRoadTablesOneAlignment(string unparsed)
		{
			CSTools.Instance().DrawRoadTablesOneAlignment();
		}

		public static void CmdRoadTablesInfo(string unparsed)
		{
			CSTools.Instance().RoadAlignmentInfo();
		}

		/// <summary>
		/// The rail handlers mirror the road ones: a dialog, drawing for all alignments and drawing
		/// for one alignment.
		/// </summary>
		public static void CmdShowRailTablesDialog(string unparsed)
		{
			CSTools.Instance().ShowRailTablesDialog();
		}

		public static void CmdDrawRailTablesAllAlignments(string unparsed)
		{
			CSTools.Instance().DrawRailTablesAllAlignments();
		}

		public static void CmdDrawRailTablesOneAlignment(string unparsed)
		{
			CSTools.Instance().DrawRailTablesOneAlignment();
		}

		public static void CmdNotReadyYet(string unparsed)
		{
			CSTools.Instance().NotYet();
		}
	}
}
