/*
 * Lets the user pick an alignment and lists the parameters of each of its geometry elements,
 * grouped by the tables that RailAliTables builds, while a Working form is shown.
 */
using System;
using System.Text;
using Bentley.CifNET.GeometryModel.SDK;
using CSTools.Common;
using Bentley.DgnPlatformNET;
using Bentley.GeometryNET;

namespace CSTools.Common
{
    public class ElementsInfo
    {
        public static void Show()
        {
            // Returns once the pick tool is installed, and Show0 receives the picked alignment.
            PickAlignmentTool.InstallNewInstance(new DelegateAlignmentFu(Show0));
        }

        static void Show0(Alignment alignment)
        {
            Working wf = new Working();
            wf.Show();
            try
            {
                StringBuilder sb = new StringBuilder();
                RailAliTables t = new RailAliTables(alignment);
                sb.AppendLine("==========================================================================================");
                sb.AppendLine("                 " + DNAResources.Parametre_elementov_geometrie);
                sb.AppendLine(String.Format("                           *** CSTools *** {0} ***", DateTime.Now));
                sb.AppendLine("==========================================================================================");
                sb.AppendLine(Properties.Resources.Geometria + ": " + alignment.Name);

                sb.AppendLine(t.PrintRozdelenieDoTabuliek() ?? "");
                foreach (Table tbl in t.tables)
                {
                    sb.AppendLine("================================================================");
                    sb.AppendLine(String.Format("{0} č.{1}: {2}", Properties.Resources.Tabuľka, tbl.table_number, tbl.GetTableDna()));

                    // Each entry prints its station and then the full properties of the linear
                    // element it points to.
                    foreach (MyLinearElement mye in tbl.meelements)
                    {
                        sb.AppendLine(String.Format("{0}: {1}", Properties.Resources.Staničenie, mye.station));
                        // mye.idx locates the element by position, so it must be a valid index
                        // into t.linear_elements or the lookup throws.
                        sb.AppendLine(PrintProperties.LinearElementProps(t.linear_elements[mye.idx]));
                    }
                }

                GG.NotepadInfo(sb.ToString());

            }
            catch (CSToolsException)
            {

            }
            finally
            {
                // Runs on every exit path. A swallowed CSToolsException has already been reported
                // by its own constructor when verbose.
                wf.Close();
            }
        }
    }
}
