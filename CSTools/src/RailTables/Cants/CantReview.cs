/*
 * Builds and shows, for one speed scheme, a station-ordered list that merges alignment nodes with
 * every station point of the scheme's cants. Rows are first made one per source, with dim_idx 0
 * for geometry and k for the k-th cant, then sorted by station and given the distance to the
 * previous raw row. Rows whose stations agree within tolerance are then merged. Show prints the
 * merged rows through GG.NotepadInfo: one applied-cant column per cant and a conclusion of OK,
 * Absence or Duplicity from how many cants have a point at that station.
 */
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using CSTools.Common;
using CSTools.Properties;
using CSToolib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace CSTools.RailTables.Cants
{
    public class CantReview
    {
        private CantMaster cantMaster;
        public List<CantReviewRow> rows;
        private int speed_scheme_index;
        private string cants_names;

        public CantReview(CantMaster cantMaster, int speed_scheme_index)
        {
            this.cantMaster = cantMaster;
            this.speed_scheme_index = speed_scheme_index;
            rows = new List<CantReviewRow>();
            SetUpCantReview(speed_scheme_index);
        }



        private void SetUpCantReview(int speed_scheme_index)
        {
            // Slot 0 belongs to the geometry and never receives a station point; slots 1..n match
            // the cants in list order.
            int dimension = cantMaster.speed_schemes_cants[speed_scheme_index].Count + 1;
            int dim_idx = 0;

            foreach (AlignmentNode alignmentNode in cantMaster.alignmentNodes)
            {
                CantReviewRow cantReviewRow = new CantReviewRow(dimension);

                // dim_idx records which source made the row; PrintRow uses it to choose the
                // station layout.
                cantReviewRow.dim_idx = dim_idx;
                cantReviewRow.station = alignmentNode.Station;
                cantReviewRow.point_type = AlignmentHelper.GetPointTypeOnDistance(cantMaster.alignment, cantReviewRow.station);
                cantReviewRow.pointReference = $"Geometry";
                rows.Add(cantReviewRow);
            }
            dim_idx = 1;
            cants_names = "";
            // Collects the cant names joined by "; " for the header.
            foreach (Cant cant in cantMaster.speed_schemes_cants[speed_scheme_index])
            {
                if (dim_idx == 1)
                    cants_names += $"{cant.Name}";
                else
                    cants_names += $"; {cant.Name}";

                foreach (var cantStationPoint in cant.CantStationPoints)
                {
                    CantReviewRow cantReviewRow = new CantReviewRow(dimension);

                    cantReviewRow.dim_idx = dim_idx;
                    cantReviewRow.station = cantStationPoint.Station;
                    // Only the slot of this cant is filled; the other slots keep empty
                    // MyCantStationPoint objects.
                    cantReviewRow.myCSP[dim_idx].csp = cantStationPoint;
                    cantReviewRow.myCSP[dim_idx].cant = cant;
                    cantReviewRow.point_type = AlignmentHelper.GetPointTypeOnDistance(cantMaster.alignment, cantReviewRow.station);
                    cantReviewRow.pointReference = $"{cant.Name}";
                    rows.Add(cantReviewRow);
                }
                dim_idx++;
            };

            List<CantReviewRow> sorted_rows = rows.OrderBy(o => o.station).ToList();
            // Distances are taken between raw rows before merging, so a merged row keeps the
            // distance of its first raw row: a node and a cant point at 100 with the next point at
            // 150 give 0 for the duplicate and 50 for 150.
            for (int i = 1; i < sorted_rows.Count(); i++)
            {
                double distance = sorted_rows[i].station - sorted_rows[i-1].station;
                sorted_rows[i].predecessor_distance = distance;
            }

            rows.Clear();

            CantReviewRow cantReviewRowZero = new CantReviewRow(dimension);

            // The group row is the first raw row at that station itself, so the merges below write
            // into that object.
            cantReviewRowZero = sorted_rows[0];

            for (int row_index = 1; row_index < sorted_rows.Count; row_index++)
            {
                var sorted_orderer_row = sorted_rows[row_index];
                // Stations are compared with the group's first row, and a group is stored only
                // once a row falls outside it.
                if (!Thresholds.AreLengthsSame(cantReviewRowZero.station, sorted_orderer_row.station))
                {
                    rows.Add(cantReviewRowZero);

                    cantReviewRowZero = new CantReviewRow(dimension);
                    cantReviewRowZero = sorted_rows[row_index];
                }
                else
                {
                    // The group keeps the dim_idx of its first row; since OrderBy is stable and
                    // geometry rows were added first, a group at a node's exact station prints in
                    // the geometry layout.
                    cantReviewRowZero.myCSP[sorted_orderer_row.dim_idx] = sorted_orderer_row.myCSP[sorted_orderer_row.dim_idx];
                    cantReviewRowZero.pointReference += $"; {sorted_orderer_row.pointReference}";
                }
            }
            // The last group is stored here because the loop only stores a group when the next one
            // begins.
            rows.Add(cantReviewRowZero);
        }

        public void Show()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("==========================================================================================");
            sb.AppendLine("                               " + Resources.Prevýšenia_pre_rýchlostnú_schému);
            // The scheme index is zero-based, so the first scheme shows as V0.
            sb.AppendLine($"                                              V{speed_scheme_index}");
            sb.AppendLine($"                           *** CSTools *** {DateTime.Now} ***");
            sb.AppendLine("==========================================================================================");
            sb.AppendLine("Alignment: " + cantMaster.alignment.Name);
            sb.AppendLine($"SpeedScheme: {speed_scheme_index}");
            sb.AppendLine("Cants Found Names: " + cants_names);
            sb.AppendLine();

            // These widths match PrintRow: a 20-wide station part, "  | ", a 10-wide type and a
            // 10-wide distance.
            sb.Append($"{String.Format("{0,-10}{1,-10}  | {2,-10}{3,10}", "Geometry", "CantPoints", "Type", "Distance") }");

            string head2 = "--------------------------------------------------------------------------------";

            foreach (Cant cant in cantMaster.speed_schemes_cants[speed_scheme_index])
            {
                // One 15-wide column per cant, in the same order as slots 1..n of each row.
                sb.Append($"{String.Format("{0,15}", $"{cant.Name}") }");
                head2 = head2 + "---------------";
            }

            sb.Append($"{String.Format("{0,15}", $"Conclusion") }");
            sb.Append($"{String.Format("{0,5}", $"") }");
            sb.Append($"{String.Format("{0,-15}", $"Point reference") }");

            sb.AppendLine();
            sb.AppendLine(head2);

            foreach (CantReviewRow cr_row in rows)
            {
                sb.AppendLine(cr_row.PrintRow());
            }
            GG.NotepadInfo(sb.ToString());
        }
    }

    public class CantReviewRow
    {
        private int dimension;

        public int dim_idx;
        public double station;
        public string pointReference;
        public double predecessor_distance;
        public MyCantStationPoint[] myCSP;

        public string point_type;

        public CantReviewRow(int dimension)
        {
            this.dimension = dimension;
            myCSP = new MyCantStationPoint[dimension];
            for (int i = 0; i < dimension; i++)
            {
                myCSP[i] = new MyCantStationPoint();
            }
            predecessor_distance = 0;
        }

        public class MyCantStationPoint
        {
            public CantStationPoint csp;
            public Cant cant;
        }

        public string PrintRow()
        {
            try
            {
                string row_string;

                //GENERAL
                string stationing_value = GG.CvD2S(station, 3) ?? "";
                // Geometry rows put the station on the left; cant-only rows pad it on the left
                // with dots to 20 characters, so a station of 150.000 takes 12 dots.
                if (dim_idx == 0)
                    row_string = String.Format("{0,-10}{1,10}", stationing_value, ""); //ALIGNMENT
                else
                {
                    stationing_value = " " + stationing_value;
                    row_string = stationing_value.PadLeft(20, '.'); //CANTS
                }

                row_string += "  | ";
                row_string += String.Format("{0,-10}", $"{point_type}");
                row_string += String.Format("{0,10}", $"{GG.CvD2S(predecessor_distance, 3)}");

                int failure_suma = 0;
                // Starts at 1 to skip the geometry slot; failure_suma counts cants that have a
                // station point here.
                for (int i = 1; i < dimension; i++)
                {
                    string value = "";
                    if (myCSP[i] != null && myCSP[i].csp != null)
                    {
                        // Cant in metres is shown in whole millimetres, rounded up: 0.1005 gives
                        // 101 mm; the product is first rounded to 0.001 mm against binary noise.
                        value = $"{Math.Ceiling(Math.Round(myCSP[i].csp.Cant * 1000, 3))} mm";
                        failure_suma++;
                    }
                    row_string += String.Format("{0,15}", $"{value}");
                }

                string conclusion = $"OK";
                // A geometry node that no cant reaches is Absence; a station shared by two or more
                // cants is Duplicity.
                if (failure_suma == 0)
                    conclusion = $"Absence";
                if (failure_suma > 1)
                    conclusion = $"Duplicity";
                row_string += String.Format("{0,15}", $"{conclusion}");

                row_string += String.Format("{0,5}", $"");

                row_string += String.Format("{0,-15}", $"{pointReference}");
                return row_string;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
