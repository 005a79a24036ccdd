using System.Collections.Generic;
using Bentley.CifNET.GeometryModel.SDK;

namespace CSTools
{
	public class AliNode
	{
		public double stationing;

		public List<CantStationPoint> cantStationPoints = new List<CantStationPoint>();
	}
}
