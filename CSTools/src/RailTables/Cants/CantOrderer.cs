/*
 * Builds, for one speed scheme, a station-ordered table whose column 0 holds alignment-node
 * transitions and whose column k holds the transitions of cant k's station points. Raw rows from
 * all sources are sorted by station and merged when their stations agree within the Thresholds
 * tolerance. CantOrdererRow.PrintRow then labels each merged row by how many cant columns are
 * filled.
 */
using CSTools.Common;
using Bentley.CifNET.GeometryModel.SDK;
using System;
using System.Collections.Generic;
using System.Linq;
using static Bentley.CifNET.LinearGeometry.ICantPoint;

namespace CSTools.RailTables.Cants
{
    public class CantOrderer
    {
        private CantMaster cantMaster;

        public List<CantOrdererRow> rows;

        public CantOrderer(CantMaster cantMaster, int speedschemeindex)
        {
            this.cantMaster = cantMaster;
            rows = new List<CantOrdererRow>();
            SetUpOrderer(speedschemeindex);
        }


        private void SetUpOrderer(int speedschemeindex)
        {
            // One column per cant of the scheme plus column 0 for the alignment nodes.
            int cantscount = cantMaster.speed_schemes_cants[speedschemeindex].Count + 1;
            int dim_idx = 0;

            foreach (AlignmentNode alignmentNode in cantMaster.alignmentNodes)
            {
                CantOrdererRow cantOrdererRow = new CantOrdererRow(cantscount);

                cantOrdererRow.Station = alignmentNode.Station;
                // dim_idx is still 0 here, so every node row fills only column 0.
                cantOrdererRow.Transitions[dim_idx] = alignmentNode.Transition;
                rows.Add(cantOrdererRow);
            }
            dim_idx++;

            foreach (Cant cant_ in cantMaster.speed_schemes_cants[speedschemeindex])
            {
                foreach (var cantStationPoint in cant_.CantStationPoints)
                {
                    CantOrdererRow cantOrdererRow = new CantOrdererRow(cantscount);

                    cantOrdererRow.Station = cantStationPoint.Station;
                    // Each cant writes only its own column, numbered from 1 in list order.
                    cantOrdererRow.Transitions[dim_idx] = cantStationPoint.Transition;
                    cantOrdererRow.R = cantStationPoint.Radius;
                    rows.Add(cantOrdererRow);
                }
                dim_idx++;
            };

            // OrderBy is a stable sort, so at equal stations node rows stay ahead of cant rows.
            List<CantOrdererRow> sorted_rows = rows.OrderBy(o => o.Station).ToList();
            rows.Clear();

            CantOrdererRow cantOrdererRowZero = new CantOrdererRow(cantscount);
            cantOrdererRowZero.Station = sorted_rows.First().Station;

            foreach (CantOrdererRow sorted_orderer_row in sorted_rows)
            {
                // Stations are compared with the first station of the current group, and a group
                // is stored only once a row falls outside it.
                if (!Thresholds.AreLengthsSame(cantOrdererRowZero.Station, sorted_orderer_row.Station))
                {
                    rows.Add(cantOrdererRowZero);

                    cantOrdererRowZero = new CantOrdererRow(cantscount);
                    cantOrdererRowZero.Station = sorted_orderer_row.Station;
                }

                for (int ca = 0; ca < cantscount; ca++)
                {
                    // Only set transitions are copied, so a NONE never clears a column; if two
                    // rows of a group set the same column, the later one wins.
                    if (sorted_orderer_row.Transitions[ca] != TransitionType.NONE)
                        cantOrdererRowZero.Transitions[ca] = sorted_orderer_row.Transitions[ca];
                }
            }
            // The last group is stored here because the loop only stores a group when the next one
            // begins.
            rows.Add(cantOrdererRowZero);
        }
    }

    public class CantOrdererRow
    {
        public double Station;

        public TransitionType[] Transitions;

        private int cantscount;

        public double R;

        public CantOrdererRow(int cantscount)
        {
            // Every column starts as NONE, which PrintRow prints as "-".
            Transitions = new TransitionType[cantscount];
            this.cantscount = cantscount;
            for (int i = 0; i < cantscount; i++)
            {
                Transitions[i] = TransitionType.NONE;
            }
        }

        /// <summary>
        /// Prints the station 25 wide, then one 20-wide column per transition, then a conclusion.
        /// </summary>
        public string PrintRow()
        {
            string row_string = String.Format("{0,-25}", $"{GG.CvD2S(Station, 3)}");

            int failure = 0;
            for (int i = 0; i < cantscount; i++)
            {
                string transstring = $"-";
                if (Transitions[i] != TransitionType.NONE)
                {
                    transstring = String.Format("{0}", Transitions[i]);
                    // Column 0 is the alignment node and is not counted; failure counts cant
                    // columns that are set.
                    if (i > 0)
                        failure++;
                }
                row_string += String.Format("{0,-20}", $"{transstring}");
            }

            string conclusion = $"OK";
            // With no cant column set the row is marked as absence, with more than one as
            // duplication; exactly one gives OK.
            if (failure == 0)
                conclusion = $"Absencia prevýšenia";
            if (failure > 1)
                conclusion = $"Duplicita prevýšenia";
            row_string += String.Format("{0,-20}", $"{conclusion}");

            return row_string;
        }
    }
}
