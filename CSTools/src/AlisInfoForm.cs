/*
 * Fills a two-column details list from a name-to-feature dictionary and docks a close button
 * beneath it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CSTools.Properties;

namespace CSTools
{
    /// <summary>
    /// Zoznam pomenovaných finálnych geometrií s menami ich prvkov (feature name).
    /// </summary>
    public class AlisInfoForm : Form
    {
        public AlisInfoForm(Dictionary<string, string> alignments)
        {
            Text = Resources.Informácia_o_geometriách;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(420, 300);
            ListView list = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true };
            list.Columns.Add(Resources.Geometria, 200);
            list.Columns.Add("Feature", 200);
            // Adds one row per entry, in dictionary order, with the key in the first column and
            // the value in the second.
            foreach (KeyValuePair<string, string> item in alignments)
                list.Items.Add(new ListViewItem(new[] { item.Key, item.Value }));
            Button close = new Button { Text = Resources.Zavri, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Docking is laid out starting from the last-added control. The button therefore takes
            // the bottom strip first, and the Fill list gets the rest; reversing the two Add calls
            // would let the list cover the button.
            Controls.Add(list);
            Controls.Add(close);
            AcceptButton = close;
        }
    }
}
