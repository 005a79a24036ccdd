/*
 * Puts a new Dashboard control into a dockable MicroStation window titled "CesTab".
 */
using System.Drawing;
using Bentley.MstnPlatformNET.WPF;

namespace CSTools.Dashboard
{
    class WinDashboard : DockableWindow
    {
        public WinDashboard(CSTools cSTools)
        {
            Dashboard dashboard = new Dashboard();
            Content = dashboard;
            Title = "CesTab";
            // The casts truncate fractional minimums, and unset WPF minimums are 0, which gives a
            // zero initial size.
            Attach(cSTools, "dockCSToolsWindow", new Size((int)dashboard.MinWidth, (int)dashboard.MinHeight));
        }
    }
}
