/*
 * Walks an alignment's linear elements in order and, at each element start and at the final end,
 * records the transition type, the station and, for each design speed index, how many cant station
 * points sit there. Stations are running sums of element lengths starting at 0.0, so elements of
 * 100 and 50 give points at 0, 100 and 150. The alignment is kept in a static field that Check
 * sets and that GetCantsCountAtStation and Print read, so Check must run before either. Print lays
 * such points out as a fixed-width text report.
 */
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using System.Collections.Generic;
using System.Text;

namespace CSTools.RailTables
{
    public class CheckCants
    {
        /// <summary>
        /// Set on every Check call and shared by the private helpers; it holds the last alignment
        /// passed to Check.
        /// </summary>
        private static Alignment alignment;

        public static bool Check(Alignment ali)
        {
            alignment = ali;
            SpeedSchemes speedSchemes = new SpeedSchemes(alignment);
            List<LinearElement> linearElements = AlignmentHelper.GetAllLinearElements(alignment);

            // MetaCantStationPoints
            List<MetaCantStationPoint> metaCantStationPoints = new List<MetaCantStationPoint>();
            // Running station of the current element's start; it grows by each element's length
            // only after that element is recorded.
            double beg = 0.0;

            foreach (LinearElement le in linearElements)
            {
                MetaCantStationPoint metaCantStationPoint = new MetaCantStationPoint();
                metaCantStationPoint.Transition = GG.GetTransition(le);
                metaCantStationPoint.Station = beg;
                for(int i=0; i<speedSchemes.Count; i++)
                {
                    // The array index is the design speed index, matched against
                    // Cant.DesignSpeedIndex when counting.
                    metaCantStationPoint.ExistingCants[i] = GetCantsCountAtStation(beg, i);
                }
                metaCantStationPoints.Add(metaCantStationPoint);
                beg += le.Length;
            }

            // posledni
            MetaCantStationPoint metaCantStationPointLast = new MetaCantStationPoint();
            // No element begins at the end station, so the closing point takes the enum's default
            // transition.
            metaCantStationPointLast.Transition = default(ICantPoint.TransitionType);
            metaCantStationPointLast.Station = beg;
            for (int i = 0; i < speedSchemes.Count; i++)
            {
                metaCantStationPointLast.ExistingCants[i] = GetCantsCountAtStation(beg, i);
            }
            metaCantStationPoints.Add(metaCantStationPointLast);

            return true;
        }

        private static void Print(List<MetaCantStationPoint> metaCantStationPoints)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("==========================================================================================");
            sb.AppendLine("                         Duplicita/Absencia prevýšení");
            sb.AppendLine(string.Format("                    *** CSTools *** {0} ***", System.DateTime.Now));
            sb.AppendLine("==========================================================================================");
            sb.AppendLine(Properties.Resources.Geometria + ": " + alignment.Name);
            sb.Append(string.Format("{0,-15}{1,-15}", "Transition", "Staničenie"));
            // Always five speed columns, V0 to V4, matching the five slots of ExistingCants.
            for(int i = 0; i < SpeedSchemes.Maxcount; i++)
            {
                sb.Append(string.Format("{0,-10}", string.Format("V{0}", i)));
            }
            sb.AppendLine("");
            sb.Append("------------------------------------------------------------------------------------------");

            foreach (MetaCantStationPoint p in metaCantStationPoints)
            {
                sb.AppendLine("");
                sb.Append(string.Format("{0,-15}", p.Transition));
                sb.Append(string.Format("{0,-15}", GG.CvD2S(p.Station, 3)));
                for (int i = 0; i < SpeedSchemes.Maxcount; i++)
                {
                    sb.Append(string.Format("{0,-10}", string.Format("{0}", p.ExistingCants[i])));
                }
            }
            sb.AppendLine("");
            GG.NotepadInfo(sb.ToString());
        }

        private static int GetCantsCountAtStation(double station, int designSpeedIndex)
        {
            int count = 0;
            foreach (Cant c in alignment.Cants)
            {
                if (c.DesignSpeedIndex != designSpeedIndex) continue;
                foreach (CantStationPoint p in c.CantStationPoints)
                {
                    // A point counts when AreLengthsSame judges its station equal to the boundary,
                    // not by exact equality; 0 means no cant for that speed there, and 2 or more
                    // means several cants share the boundary.
                    if (Thresholds.AreLengthsSame(p.Station, station)) count++;
                }
            }
            return count;
        }
    }

    class MetaCantStationPoint
    {
        public double Station;
        public ICantPoint.TransitionType Transition;
        public int[] ExistingCants;

        public MetaCantStationPoint()
        {
            // Five slots, one per design speed index 0 to 4, all starting at zero.
            ExistingCants = new int[SpeedSchemes.Maxcount];
        }
    }
}
