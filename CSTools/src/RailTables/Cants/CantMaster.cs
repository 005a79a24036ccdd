/*
 * Gathers an alignment's speed schemes, linear elements, nodes and cants, sorting the cants into
 * one list per scheme by DesignSpeedIndex, and answers per-station questions against those lists.
 * valid and error_message record whether schemes and cants exist; problems are logged but the
 * constructor still completes, so callers check cantCount or valid. GetCantPointAtStation takes
 * the first cant of a scheme that covers a station and joins its applied cant with equilibrium
 * cant from CantHelper. The lookup and check methods find station points lying exactly at a
 * station, and use them to count nodes with absent or duplicated cant definitions.
 */
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using CSTools.Common;
using CSToolib;
using System.Collections.Generic;
using System.Linq;

namespace CSTools.RailTables.Cants
{
    public class CantMaster
    {
        public string error_message;
        public bool valid = false;

        public Alignment alignment;
        /// <summary>
        /// Counts only cants whose DesignSpeedIndex is between 0 and the scheme count minus 1; any
        /// other index is dropped.
        /// </summary>
        public int cantCount = 0;

        public SpeedSchemes speedSchemes;

        public List<MyLinearElement> myLinearElements;

        public List<AlignmentNode> alignmentNodes;

        /// <summary>
        /// Index i holds the cants with DesignSpeedIndex i, in alignment.Cants order.
        /// </summary>
        public List<Cant>[] speed_schemes_cants;

        public CantMaster(Alignment alignment)
        {
            error_message = string.Empty;

            this.alignment = alignment;
            speedSchemes = new SpeedSchemes(alignment);

            myLinearElements = MyLinearElement.GetAllMyLinearElements(alignment);
            alignmentNodes = AlignmentHelper.GetAlignmentNodes(alignment);

            //Bins for all Cants existing in Alignment.cants according to the speedSchemes.Count
            speed_schemes_cants = new List<Cant>[speedSchemes.Count];
            for (int i = 0; i < speedSchemes.Count; i++)
            {
                speed_schemes_cants[i] = new List<Cant>();
                foreach (Cant cant in alignment.Cants)
                {
                    if (cant.DesignSpeedIndex != i)
                        continue;

                    speed_schemes_cants[i].Add(cant);
                    cantCount++;
                }
            }

            valid = true;

            if (speedSchemes.Count == 0)
            {
                error_message = $"{Properties.Resources.Geometria} '{alignment.Name}': {Properties.Resources.Nie_je_definovaná_žiadna_rýchlostná_schéma}";
                valid = false;
            }

            // Both messages can build up together, joined by CRLF.
            if (cantCount == 0)
            {
                if (error_message.Length > 0) error_message += "\r\n";
                error_message += $"{Properties.Resources.Geometria} '{alignment.Name}': {Properties.Resources.Nie_je_definované_žiadne_prevýšenie}";
                valid = false;
            }

            // When invalid, the per-scheme check below is skipped.
            if (!valid)
            {
                Logger.Instance.Write(false, error_message);
                return;
            }

            // Every scheme without a cant is logged and added to error_message, and each one makes
            // the master invalid.
            for (int i = 0; i < speedSchemes.Count; i++)
            {
                if (speed_schemes_cants[i].Count == 0)
                {
                    string message = $"{Properties.Resources.Pre} {i + 1}. {Properties.Resources.rýchlostnú_schému_geometrie} '{alignment.Name}' {Properties.Resources.nie_je_definované_prevýšenie}.";
                    Logger.Instance.Write(false, message);

                    if (this.error_message.Length > 0) error_message += "\r\n";
                    error_message += message;

                    valid = false;
                }
            }
        }

        /// <summary>
        /// Samples exactly at the station, with no approach offset.
        /// </summary>
        public CantPoint GetCantPointAtStation(int speed_scheme_index, double station)
        {
            return GetCantPointAtStation(
                speed_scheme_index,
                station,
                ApproachToSingularity.Medias);
        }

        public CantPoint GetCantPointAtStation(int speed_scheme_index, double station, ApproachToSingularity approachToSingularity)
        {
            CantPoint cantPoint = new CantPoint();

            var cant_group = speed_schemes_cants.ElementAt(speed_scheme_index);

            // The ±1e-7 offset moves only the curvature and equilibrium sampling just before or
            // after the station, so a singular node gives different values on its two sides;
            // applied cant is always taken at the exact station.
            double approach_offset = 0.0;
            if (approachToSingularity == ApproachToSingularity.Ante)
                approach_offset = -0.0000001;
            if (approachToSingularity == ApproachToSingularity.Post)
                approach_offset = +0.0000001;

            foreach (Cant cant in cant_group)
            {
                // The first cant in the scheme's list that covers the station decides the result;
                // any later cant is ignored.
                if (!cant.ComputeCantAtStation(station, out double projected_cant))//we do not take the offset
                    continue;

                cantPoint.PointType = AlignmentHelper.GetPointTypeOnDistance(alignment, station);
                cantPoint.Singularity = AlignmentHelper.GetPointSingularityAtDistance(alignment, station);
                cantPoint.Station = station;
                // The scheme's design speed Start is multiplied by 3.6, the factor from m/s to
                // km/h, so 25 gives 90 km/h.
                cantPoint.Speed = speedSchemes.items.ElementAt(speed_scheme_index).GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;

                // Applied cant in metres is turned into millimetres and rounded up: 0.1203 gives
                // 120.3, then 121 mm; the product is first rounded to 0.001 mm against binary
                // noise, and a value within the zero-length tolerance becomes 0.
                if (Thresholds.IsNonZeroLength(projected_cant))
                    cantPoint.Proj_cant = System.Math.Ceiling(System.Math.Round(projected_cant * 1000, 3));
                else
                    cantPoint.Proj_cant = 0;

                cantPoint.Equi_cant = CantHelper.GetEqiCantAtStation(alignment, station + approach_offset, cantPoint.Speed, cant.EquilibriumConstant);

                // Defi_cant uses the unrounded millimetre value, so it can differ from Equi_cant
                // minus Proj_cant by under 1 mm.
                cantPoint.Defi_cant = cantPoint.Equi_cant - projected_cant * 1000;
                cantPoint.Curvature = alignment.LinearGeometry.GetPointAtDistanceOffset(station + approach_offset, 0).Curvature;

                return cantPoint;
            }

            // Reached only when no cant of the scheme covers the station.
            throw new Common.CSToolsException(false, "CantMaster.GetCantPointAtStation()", $"Missing Cant at requested station, Alignment={alignment.Name}, Station={station}m");
        }

        /// <summary>
        /// Uses scheme 0 only; -1000 marks a station with no station point, otherwise
        /// CantDeficiency is scaled by 1000.
        /// </summary>
        public double GetProjectedCantDeficiency(double station)
        {
            CantStationPoint cantSP = GetCantStationPointForSpeedSchemeAtStation(0, station);
            if (cantSP == null)
                return -1000;
            else
                return cantSP.CantDeficiency * 1000;
        }

        /// <summary>
        /// Returns the station point of the first cant that has one at this station, or null.
        /// </summary>
        public CantStationPoint GetCantStationPointForSpeedSchemeAtStation(int speed_scheme_index, double station)
        {
            var cant_group = speed_schemes_cants.ElementAt(speed_scheme_index);
            foreach (Cant cant in cant_group)
            {
                CantStationPoint cantSP = GetCantStationPointAtStation(station, cant);
                if (cantSP != null)
                    return cantSP;
            }

            return null;
        }

        /// <summary>
        /// Matches a station point whose station equals the given one within the Thresholds
        /// tolerance.
        /// </summary>
        public static CantStationPoint GetCantStationPointAtStation(double station, Cant cant)
        {
            foreach (var cantSP in cant.CantStationPoints)
                if (Thresholds.AreLengthsSame(cantSP.Station, station))
                    return cantSP;
            return null;
        }
        public static CantStationPoint GetPrevCantStationPointAtStation(double station, Cant cant)
        {
            for (int ind = 0; ind < cant.CantStationPoints.Count(); ind++)
            {
                var cantSP = cant.CantStationPoints.ElementAt(ind);
                // Returns null at once when the first station point already lies past the station;
                // otherwise it acts as an exact-station match.
                if (ind == 0 && cantSP.Station > station)
                        return null;
                if (Thresholds.AreLengthsSame(cantSP.Station, station))
                    return cantSP;
            }
            return null;
        }

        /// <summary>
        /// Counts alignment nodes at which no cant of the scheme has a station point.
        /// </summary>
        public int CheckAbsence(int ssindex)
        {
            int over_failure_sum = 0;
            foreach (AlignmentNode alNode in alignmentNodes)
            {
                int failure = 0;

                foreach (Cant cant in speed_schemes_cants[ssindex])
                {
                    if (GetCantStationPointAtStation(alNode.Station, cant) != null)
                        failure++;
                }

                if (failure == 0)
                    over_failure_sum++;
            }

            return over_failure_sum;
        }

        /// <summary>
        /// Counts alignment nodes at which more than one cant of the scheme has a station point.
        /// </summary>
        public int CheckDuplicity(int ssindex)
        {
            int over_failure_sum = 0;
            foreach (AlignmentNode alNode in alignmentNodes)
            {
                int failure = 0;

                foreach (Cant cant in speed_schemes_cants[ssindex])
                {
                    if (GetCantStationPointAtStation(alNode.Station, cant) != null)
                        failure++;
                }

                if (failure > 1)
                    over_failure_sum++;
            }

            return over_failure_sum;
        }

        /// <summary>
        /// Medias samples at the station, Ante just before it and Post just after it.
        /// </summary>
        public enum ApproachToSingularity
        {
            Medias,
            Ante,
            Post
        }
    }

    public class CantPoint
    {
        public double Station;
        public AlignmentHelper.Singularity Singularity;
        public double Curvature;
        public string PointType;
        public double Speed; // v km/h
        public double Equi_cant; // v mm

        public double Proj_cant;//applied_cant v mm
        public double Defi_cant;
    }
}
