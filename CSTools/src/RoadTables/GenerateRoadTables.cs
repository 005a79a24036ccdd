/*
 * Draws or reports every table in catq.aliTables, using a new DrawRoadTable for each table and
 * joining their results.
 */
using System.Windows.Forms;
using System.Text;

using Bentley.CifNET.SDK;
using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.DgnPlatformNET;

namespace CSTools.RoadTables
{
    public class GenerateRoadTables
    {
        public static string DrawOrPrint(Catq catq, bool draw)
        {
            StringBuilder rText = new StringBuilder();

            // Each result goes on its own line, so a table with no elements still adds an empty
            // line.
            foreach (var item in catq.aliTables.tables)
            {
                rText.AppendLine(new DrawRoadTable(item).DrawPrint(draw));
            }
            return rText.ToString();
        }
    }
}
