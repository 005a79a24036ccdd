/*
 * Builds the dialog entirely in code, with absolute positions in a 320 by 130 client area. NamVer
 * gives the same assembly version as a single string, which the start window also uses.
 */
using System.Reflection;
using System.Windows.Forms;
using CSTools.Properties;

namespace CSTools.About
{
    /// <summary>
    /// Dialóg "O aplikácii": názov a verzia doplnku a verzia hostiteľského programu.
    /// </summary>
    public class About : Form
    {
        public static string NamVer()
        {
            return "CSTools " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        public About()
        {
            Text = Resources.O_aplikácii;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 130);
            // With DialogResult set to OK, a click closes a dialog opened by ShowDialog, and
            // AcceptButton below lets Enter do the same.
            Button ok = new Button { Text = Resources.OK, DialogResult = DialogResult.OK, Left = 230, Top = 95 };
            Controls.Add(new Label { Text = "CSTools", Left = 12, Top = 12, AutoSize = true });
            Controls.Add(new Label { Text = Resources.Verzia + " " + Assembly.GetExecutingAssembly().GetName().Version, Left = 12, Top = 36, AutoSize = true });
            // Application.ProductName and ProductVersion describe the process's entry assembly,
            // not this one.
            Controls.Add(new Label { Text = Resources.Aktuálna_verzia + " " + Application.ProductName + " " + Application.ProductVersion, Left = 12, Top = 60, AutoSize = true });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
