/*
 * Starts interactive table drawing by installing a new PickAlignmentTool instance and leaves the
 * rest to that tool.
 */
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.GeometryNET;


using Bentley.CifNET.SDK;
using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.GeometryModel.SDK;

namespace CSTools.CesTabs
{
    public class TablesInteractive
    {

        public static void KresliTabulkyInteraktivne()
        {

            PickAlignmentTool.InstallNewInstance(ActionFor.RoadTables);
        }

    }
}
