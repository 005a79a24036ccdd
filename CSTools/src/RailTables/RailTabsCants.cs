using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Bentley.CifNET.GeometryModel.SDK;
using CSTools.Common;

namespace CSTools.RailTables
{
	public class RailTabsCants
	{
		public static void StartPickAlignment()
		{
			PickAlignmentTool.InstallNewInstance(ActionFor.RailTabCants);
		}

		public static void ActionTabsCants(Alignment alignment)
		{
			RailAliTables railAliTables = new RailAliTables(alignment);
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("==========================================================================================");
			stringBuilder.AppendLine("           V Ý P I S   P R E V Ý Š E N Í");
			stringBuilder.AppendLine($"     *** {DateTime.Now} *** JalriMex ***");
			stringBuilder.AppendLine("==========================================================================================");
			stringBuilder.AppendLine("Geometria: " + ((NamedModelEntity)alignment).Name);
			List<CantStationPoint> list = new List<CantStationPoint>();
			foreach (Cant cant in alignment.Cants)
			{
				foreach (CantStationPoint cantStationPoint in cant.CantStationPoints)
				{
					list.Add(cantStationPoint);
				}
			}
			List<CantStationPoint> list2 = list.OrderBy((CantStationPoint s) => s.Station).ThenBy((CantStationPoint s) => s.DesignSpeed).ToList();
			double num = -1.0;
			foreach (CantStationPoint item in list2)
			{
				if (Thresholds.IsLengthDifference(num, item.Station))
				{
					num = item.Station;
					stringBuilder.AppendLine("");
				}
				string text = "Station=" + GG.CvD2S_(item.Station, 3) + " m";
				string text2 = $"DesignSpeed={item.DesignSpeed * 3.6} km/h";
				string text3 = "Cant=" + GG.CvD2S_(item.Cant * 1000.0, 1) + " mm";
				string text4 = "EquilibriumCant=" + GG.CvD2S_(item.EquilibriumCant * 1000.0, 1) + " mm";
				string text5 = "CantDeficiency=" + GG.CvD2S_(item.CantDeficiency * 1000.0, 1) + " mm";
				stringBuilder.AppendLine($"{text,-25}{text2,-25}{text3,-18}{text4,-25}{text5,-27}");
			}
			GG.NotepadInfo(stringBuilder.ToString());
		}
	}
}
