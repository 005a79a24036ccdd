/*
 * Reads horizontal alignments from the active civil geometric model and either lists their names
 * or draws parameter tables for them. HorAliTables walks each final alignment and uses
 * ProcessAlignment to split its geometry into line, spiral and arc segments. PrintTables then
 * draws one table for every spiral-arc-spiral run. HorAliHelper supplies the shared geometry:
 * chord direction, a point offset sideways from a chord's midpoint, and sign choices taken from
 * sweep angles.
 */
namespace CSTools.CesTabs
{
    using Bentley.CifNET.GeometryModel.SDK;
    using Bentley.CifNET.LinearGeometry;
    using Bentley.CifNET.SDK;
    using Bentley.GeometryNET;
    using Bentley.MstnPlatformNET;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Forms;
    public class HorAlignment
    {
        /// <summary>
        /// Alignments Info
        /// </summary>
        public void HorAliInfo()
        {
            ConsensusConnection cc = new ConsensusConnection(Session.Instance.GetActiveDgnModelRef());
            if (cc == null)
                return;


            GeometricModel gm = cc.GetActiveGeometricModel();
            if (gm == null) return;


            // Maps each named final alignment to its feature name, or to an empty string when it
            // has none. Alignments without a name are skipped, and when names repeat the first one
            // is kept.
            Dictionary<string, string> horAli = new Dictionary<string, string>();
            foreach (Alignment al in gm.Alignments)
            {
                if (!al.IsFinalElement) continue;

                string alignmentName = "Unnamed";
                string alignmentFeaturename = "";
                if ((al.Name != null) && (al.Name != ""))
                    alignmentName = al.Name;
                else
                {
                    continue;
                }

                if (al.FeatureName != null)
                    alignmentFeaturename = al.FeatureName;

                if (!horAli.ContainsKey(alignmentName))
                    horAli.Add(alignmentName, alignmentFeaturename);
            }


            new AlisInfoForm(horAli).ShowDialog();


        }

        public void HorAliTables()
        {
            // One list is reused and cleared for each alignment, so tables are matched only within
            // a single alignment.
            List<TableSegment> tableSegments = new List<TableSegment>();

            // Null means there is no active geometric model or no final alignment. The returned
            // collection still holds non-final alignments, hence the filter below.
            IEnumerable <Alignment> alignments = HorAliHelper.GetAlignments();
            if (alignments == null)
            {
                MessageBox.Show("Žiadna geometria sa nenašla", "Oznam");
                return;
            }
            foreach (Alignment al in alignments)
            {
                if (!al.IsFinalElement) continue;

                string alignmentName = "Unnamed";
                string alignmentFeaturename = "";
                if ((al.Name != null) && (al.Name != ""))
                    alignmentName = al.Name;
                if (al.FeatureName != null)
                    alignmentFeaturename = al.FeatureName;

                tableSegments.Clear();
                ProcessAlignment(al, tableSegments);
                PrintTables(tableSegments);

            }


        }
        /// <summary>
        /// Complex geometry is split into its sub-elements; when the cast or the split throws, the
        /// whole geometry is treated as one element. Only lines, spirals and arcs are kept, so any
        /// other type is dropped and its neighbours become adjacent for matching in PrintTables.
        /// </summary>
        private void ProcessAlignment(Alignment al, List<TableSegment> tableSegments)
        {
            LinearElement[] subLinEles = new LinearElement[0];
            try
            {
                LinearComplex lc = (LinearComplex)al.LinearGeometry;
                subLinEles = lc.GetSubLinearElements();
            }
            catch
            {
                subLinEles = new LinearElement[1];
                subLinEles[0] = al.LinearGeometry;
            }


            foreach (LinearElement ss in subLinEles)
            {
                TableSegment segment = new TableSegment();
                if (ss is Line)
                {
                    segment.Type = SegmentType.Line;
                    tableSegments.Add(segment);
                }
                else if (ss is Spiral)
                {
                    segment.Type = SegmentType.Spiral;
                    segment.spiral = ss as Spiral;
                    tableSegments.Add(segment);
                }
                else if (ss is CircularArc)
                {
                    segment.Type = SegmentType.CircularArc;
                    segment.circularArc = ss as CircularArc;
                    tableSegments.Add(segment);
                }
            }




        }
        private void ProcessSpiral(Spiral spiral)
        {
            double sec = HorAliHelper.GetChordDirectionDeg(spiral.StartPoint, spiral.EndPoint);
            sec += HorAliHelper.Zakrivenie(spiral.SweepAngle);
            DPoint3d origin = HorAliHelper.OrthoFu(spiral.StartPoint.Coordinates, spiral.EndPoint.Coordinates,
                HorAliHelper.Zakrivenie(spiral.SweepAngle, 60));
            new Table1("ABC", origin, sec, 1, spiral.SpiralType.ToString(),
                String.Format(CultureInfo.InvariantCulture, "A={0:F2}",  spiral.Constant),
                String.Format(CultureInfo.InvariantCulture, "L={0:F2}",  spiral.Length),
                "R=0", "A=0", "L=0").Kresli();
        }
        private void ProcessCircularArc(CircularArc arc)
        {
            double sec = HorAliHelper.GetChordDirectionDeg(arc.StartPoint, arc.EndPoint);
            sec += HorAliHelper.Zakrivenie(arc.SweepAngle);
            DPoint3d origin = HorAliHelper.OrthoFu(arc.StartPoint.Coordinates, arc.EndPoint.Coordinates,
                HorAliHelper.Zakrivenie(arc.SweepAngle, 60));
            new Table1("ABC", origin, sec, 1, "Arc",
                "A=0",
                "L=0", String.Format("R={0}", arc.Radius),
                "A=0", "L=0").Kresli();
        }

        /// <summary>
        /// Slides a window of three over the segments and draws a table for each spiral-arc-spiral
        /// run, and draws nothing when there are fewer than three segments. Windows overlap, so
        /// spiral, arc, spiral, arc, spiral yields two tables that share the middle spiral.
        /// </summary>
        private void PrintTables(List<TableSegment> tableSegments)
        {
            if (tableSegments.Count < 3)
                return;
            for (int i = 0; i < tableSegments.Count - 2; i++)
            {
                if (tableSegments[i].Type == SegmentType.Spiral &&
                    tableSegments[i + 1].Type == SegmentType.CircularArc &&
                    tableSegments[i + 2].Type == SegmentType.Spiral)
                {
                    // The table follows the chord from the first spiral's start to the last
                    // spiral's end, turned by 180 degrees unless the first spiral's sweep is
                    // positive. It is placed tab_offset from the chord's midpoint, on the side
                    // chosen by the sign of the arc's sweep.
                    double sec = HorAliHelper.GetChordDirectionDeg(tableSegments[i].spiral.StartPoint,
                                                                     tableSegments[i + 2].spiral.EndPoint);
                    sec += HorAliHelper.Zakrivenie(tableSegments[i].spiral.SweepAngle);
                    DPoint3d origin = HorAliHelper.OrthoFu(tableSegments[i].spiral.StartPoint.Coordinates,
                                                             tableSegments[i + 2].spiral.EndPoint.Coordinates,
                                                             HorAliHelper.Zakrivenie(tableSegments[i + 1].circularArc.SweepAngle, Vars.Instance().tab_offset));
                    // Values are the entry spiral's A and L, the arc radius and the exit spiral's
                    // A and L, each with two decimals and a dot separator.
                    new Table1("ABCD", origin, sec, 1, "VA",
                        String.Format(CultureInfo.InvariantCulture, "A={0:F2}", tableSegments[i].spiral.Constant),
                        String.Format(CultureInfo.InvariantCulture, "L={0:F2}", tableSegments[i].spiral.Length),
                        String.Format(CultureInfo.InvariantCulture, "R={0:F2}", tableSegments[i + 1].circularArc.Radius),
                        String.Format(CultureInfo.InvariantCulture, "A={0:F2}", tableSegments[i + 2].spiral.Constant),
                        String.Format(CultureInfo.InvariantCulture, "L={0:F2}", tableSegments[i + 2].spiral.Length)).Kresli();

                }
            }

        }
    }

    public static class HorAliHelper
    {
        /// <summary>
        /// Returns the model's whole Alignments collection when at least one alignment is final,
        /// otherwise null.
        /// </summary>
        public static IEnumerable<Alignment> GetAlignments()
        {
            ConsensusConnection cc = new ConsensusConnection(Session.Instance.GetActiveDgnModelRef());
            if (cc == null)
                return null;


            GeometricModel gm = cc.GetActiveGeometricModel();
            if (gm == null)
                return null;

            foreach (Alignment al in gm.Alignments)
            {
                if (!al.IsFinalElement) continue;
                return gm.Alignments;
            }
            return null;
        }
        /// <summary>
        /// Returns the midpoint of AB moved by b along the unit normal (B.Y-A.Y, A.X-B.X), which
        /// points to the right of the direction A to B; a negative b moves left. For example,
        /// A=(0,0), B=(2,0) and b=3 give (1,-3). The result's Z is zero, and coincident A and B
        /// give a zero-length normal, so the division produces NaN coordinates.
        /// </summary>
        public static DPoint3d OrthoFu(DPoint3d A, DPoint3d B, double b)
        {
            //stred vzdialenosti medzi A a B
            DPoint3d C = new DPoint3d((A.X + B.X) / 2, (A.Y + B.Y) / 2);
            //vektor kolmy na AB
            DPoint3d V = new DPoint3d(B.Y - A.Y, A.X - B.X);

            //A-[b]>D
            DPoint3d d = new DPoint3d(b * V.X / Math.Sqrt(V.X * V.X + V.Y * V.Y),
                                        b * V.Y / Math.Sqrt(V.X * V.X + V.Y * V.Y));
            //súčet stredu a d
            DPoint3d E = new DPoint3d(C.X + d.X, C.Y + d.Y);
            return E;
        }

        /// <summary>
        /// Returns +offset for a negative angle and -offset otherwise, zero included, which picks
        /// the side of a chord from the curve's direction.
        /// </summary>
        public static double Zakrivenie(double angle, double offset)
        {
            //Bentley angle v radianoch
            double sign;
            sign = angle < 0 ? 1 : -1;
            return offset * sign;
        }
        /// <summary>
        /// Returns 0 for a positive angle and 180 for zero or negative, as a turn in degrees added
        /// to a direction.
        /// </summary>
        public static double Zakrivenie(double angle)
        {
            //Bentley angle v radianoch
            double add;
            add = angle > 0 ? 0 : 180;
            return add;
        }

        /// <summary>
        /// Takes atan2(dx, dy), adds 2π when dx is not positive, then converts π/2 minus that to
        /// degrees and adds 180. The result is the counterclockwise angle of p1→p2 from +X plus
        /// 180, up to a multiple of 360, and is not normalised. For example, (0,0)→(1,0) gives 180
        /// and (0,0)→(0,1) gives -90.
        /// </summary>
        public static double GetChordDirectionDeg(LinearPoint p1, LinearPoint p2)
        {
            double od = 0;
            if (p1.Coordinates.X == p2.Coordinates.X) od = p2.Coordinates.Y >= p1.Coordinates.Y ? 0 : Math.PI;

            double od1 = Math.Atan2(p2.Coordinates.X - p1.Coordinates.X, p2.Coordinates.Y - p1.Coordinates.Y);
            if (p2.Coordinates.X > p1.Coordinates.X)
                od = od1;
            else
                od = od1 + 2 * Math.PI;

            double od1val = Math.PI / 2 - od;

            return od1val * 180 / Math.PI + 180;


        }
    }
}
