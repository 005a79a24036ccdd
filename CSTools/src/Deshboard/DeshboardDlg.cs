/*
 * Wraps the dashboard control in a dockable window with a title from the add-in's resources and
 * attaches it to the add-in.
 */
using Bentley.DgnPlatformNET;
using System.Drawing;
using System.Windows.Controls;

// WPF part
using Bentley.MstnPlatformNET;

namespace CSTools.Deshboard
{
    /// <summary>
    /// Okno Cstools Dashboard
    /// </summary>
    public class DeshboardDlg: Bentley.MstnPlatformNET.WPF.DockableWindow
    {
        public DeshboardDlg(CSTools cSTools)
        {
            DeshboardUC uc = new DeshboardUC();
            this.Content = uc;
            this.Title = global::CSTools.Properties.Resources.CSTools_Popis_oblúkov;
            // The start size comes from the control's MinWidth and MinHeight, cut down to whole
            // numbers, so the panel opens at 220 by 320.
            System.Drawing.Size size = new System.Drawing.Size((int)uc.MinWidth,(int)uc.MinHeight);
            Attach(cSTools, "dockCSToolsRailTabsWindow", size);
        }

    }



}
