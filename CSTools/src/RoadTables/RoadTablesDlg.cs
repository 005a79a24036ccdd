/*
 * Hosts RoadTablesUC in a dockable window attached to CSTools under a fixed key and sized to the
 * control's minimum width and height.
 */
using System.Drawing;
using System.Windows.Controls;
using Bentley.MstnPlatformNET.WPF;

namespace CSTools.RoadTables
{
	internal class RoadTablesDlg : DockableWindow
	{
		public RoadTablesDlg(CSTools cSTools)
		{
			RoadTablesUC content = new RoadTablesUC();
			Content = content;
			Title = "RoadTables";

			Attach(cSTools, "dockCSToolsRoadTabsWindow", new Size((int)content.MinWidth, (int)content.MinHeight));
		}
	}
}
