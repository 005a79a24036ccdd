using Bentley.MstnPlatformNET.WPF;
using System.Drawing;

namespace CSTools.RailTables
{
    /// <summary>
    /// Dockable dialog with dedicated user control.
    /// </summary>
    public class RailTablesDlg : DockableWindow
    {
        /// <summary>
        /// Initialize the dockable dialog with the rail tables user control.
        /// </summary>
        public RailTablesDlg(CSTools cSTools)
        {
            var rtuc = new RailTablesUC();
            Content = rtuc;
            Title = "RailTables";
            Attach(cSTools, "dockCSToolsRailTabsWindow", new Size((int) rtuc.MinWidth, (int)rtuc.MinHeight));
            
        }

    }
}
