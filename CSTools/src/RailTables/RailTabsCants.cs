/*
 * Lists every cant station point of an alignment as fixed-width text columns. StartPickAlignment
 * installs the pick tool tagged ActionFor.RailTabCants. ActionTabsCants collects the points from
 * all of the alignment's Cant objects and sorts them. It writes one line per point: station, speed
 * in km/h, and applied, equilibrium and deficiency cant in millimetres. Points are split into
 * groups by blank lines when the station changes.
 */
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
			stringBuilder.AppendLine("Geometria: " + alignment.Name);
			List<CantStationPoint> cantStationPoints = new List<CantStationPoint>();
			foreach (Cant cant in alignment.Cants)
			{
				foreach (CantStationPoint cantStationPoint in cant.CantStationPoints)
				{
					cantStationPoints.Add(cantStationPoint);
				}
			}
			// Sorting by station and then by speed keeps points at the same station next to each
			// other, which the blank-line grouping below needs.
			List<CantStationPoint> sortedPoints = cantStationPoints.OrderBy(s => s.Station).ThenBy(s => s.DesignSpeed).ToList();
			// Starting at -1.0 lets the first point open a group whenever
			// Thresholds.IsLengthDifference finds its station different from -1.0.
			double lastStation = -1.0;
			foreach (CantStationPoint point in sortedPoints)
			{
				// lastStation changes only when a group opens, so each point is compared with the
				// station that opened the current group.
				if (Thresholds.IsLengthDifference(lastStation, point.Station))
				{
					lastStation = point.Station;
					stringBuilder.AppendLine("");
				}
				string station = "Station=" + GG.CvD2S_(point.Station, 3) + " m";
				string speed = $"DesignSpeed={point.DesignSpeed * 3.6} km/h";
				string appliedCant = "Cant=" + GG.CvD2S_(point.Cant * 1000.0, 1) + " mm";
				string equilibriumCant = "EquilibriumCant=" + GG.CvD2S_(point.EquilibriumCant * 1000.0, 1) + " mm";
				string cantDeficiency = "CantDeficiency=" + GG.CvD2S_(point.CantDeficiency * 1000.0, 1) + " mm";
				// Negative widths left-align each field in columns of 25, 25, 18, 25 and 27
				// characters.
				stringBuilder.AppendLine($"{station,-25}{speed,-25}{appliedCant,-18}{equilibriumCant,-25}{cantDeficiency,-27}");
			}
			GG.NotepadInfo(stringBuilder.ToString());
		}
	}
}
