/*
 * Holds a stationing value with a list of CantStationPoint entries, which the constructor creates
 * empty so callers can add to it at once.
 */
using System.Collections.Generic;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using Bentley.DgnPlatformNET;

namespace CSTools
{
    public class AliNode
    {
        public double stationing;
        public List<CantStationPoint> cantStationPoints;

        public AliNode()
        {
            cantStationPoints = new List<CantStationPoint>();
        }
    }
}
