/*
 * Shows a small fixed tool window with one centred label. It has no button or timer, so the code
 * that shows it must also close it.
 */
using System.Windows.Forms;

namespace CSTools.Common
{
    /// <summary>
    /// Malé okno "Pracujem ..." zobrazené (bez čakania) počas tvorby výpisu.
    /// </summary>
    public class Working : Form
    {
        public Working()
        {
            Text = "CSTools";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(220, 50);
            Controls.Add(new Label { Text = Properties.Resources.Pracujem, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
        }
    }
}
