/*
 * Starts the cant deficiency report by installing an alignment-picking tool that hands the picked
 * alignment to Report0.
 */
#region CANTS deficiency
using Microsoft.Office.Interop.Excel;
using CSTools.Common;
using Bentley.CifNET.GeometryModel.SDK;
using CSTools.Excel;
using System.Windows.Forms;

namespace CSTools.RailTables.Cants
{
    public partial class CantDeficiencyReportX
    {
        public static void Report()
        {
            PickAlignmentTool.InstallNewInstance(new DelegateAlignmentFu(Report0));
        }
    }
}
#endregion
