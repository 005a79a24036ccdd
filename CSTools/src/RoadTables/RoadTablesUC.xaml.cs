/*
 * Code-behind for the road tables panel. Each button click forwards to the matching method on the
 * shared CSTools instance, so the panel keeps no state of its own. The constructor must call
 * InitializeComponent so that the XAML-defined controls exist.
 */
using System.Windows;
using System.Windows.Controls;

namespace CSTools.RoadTables
{
	public partial class RoadTablesUC : UserControl
	{
		public RoadTablesUC()
		{
			InitializeComponent();
		}

		private void Button_AllRoadTables_Click(object sender, RoutedEventArgs e)
		{
			CSTools.Instance().DrawRoadTablesAllAlignments();
		}

		private void Button_OneRoadTables_Click(object sender, RoutedEventArgs e)
		{
			CSTools.Instance().DrawRoadTablesOneAlignment();
		}

		private void Button_RoadAlignmentInfo_Click(object sender, RoutedEventArgs e)
		{
			CSTools.Instance().RoadAlignmentInfo();
		}

		private void Button_Test_Click(object sender, RoutedEventArgs e)
		{
			CSTools.Instance().RoadTablesTest();
		}

		private void Button_About_Click(object sender, RoutedEventArgs e)
		{
			CSTools.Instance().AboutCSTools();
		}
	}
}
