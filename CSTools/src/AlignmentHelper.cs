/*
 * Static helpers that read alignments from the active model and answer questions about their
 * geometry. Most methods start from GetAllLinearElements, which turns an alignment into its
 * ordered sub-elements. Stations are found by adding up element lengths along that list, and
 * joints are checked by sampling curvature just before and after them. GetLinearElements accepts
 * the list only if it holds nothing but lines, arcs and spirals, and GetAlignmentNodes turns
 * MyLinearElement data into station nodes. The remaining methods compute chord directions, curve
 * offset values and perpendicular points, and ask the user to confirm a found set of alignments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using Bentley.GeometryNET;
using CSToolib;
using CSTools.Common;
using Bentley.CifNET.SDK;

namespace CSTools
{
    public partial class AlignmentHelper
    {
        /// <summary>
        /// Collects only final, named alignments. It returns null when there is no active geometric
        /// model, but an empty list when the model has no qualifying alignment, so callers must
        /// handle both.
        /// </summary>
        public static List<Alignment> GetAlignments()
        {
            List<Alignment> alignments = new List<Alignment>();
            var conn = new ConsensusConnection(Session.Instance.GetActiveDgnModelRef());
            if (conn == null) return null;
            GeometricModel geometryM = conn.GetActiveGeometricModel();
            if (geometryM == null )
                return null;

            foreach (var alignment in geometryM.Alignments)
            {
                if (!alignment.IsFinalElement)
                    continue;

                if (alignment.Name == null || alignment.Name == "")
                {
                    continue;
                }
                alignments.Add(alignment);
            }
            return alignments;
        }

        /// <summary>
        /// Atan2(dx, dy) measures the chord angle from +Y toward +X. When p2 is not to the right of
        /// p1, 2π is added. The result is a quarter turn minus that angle, in degrees, plus 180.
        /// </summary>
        public static double GetChordDirectionDeg(LinearPoint p1, LinearPoint p2)
        {
            double Azimuth1 = 0;
            if (p1.Coordinates.X == p2.Coordinates.X) Azimuth1 = p2.Coordinates.Y < p1.Coordinates.Y ? Math.PI : 0;
            double Azimuth2 = Math.Atan2(p2.Coordinates.X - p1.Coordinates.X, p2.Coordinates.Y - p1.Coordinates.Y);
            // Example: p1 (0,0) and p2 (1,1) give π/4, so 45 + 180 = 225. The result is not
            // wrapped: for p2 (0,1), the angle 0 becomes 2π, and π/2 − 2π = −270°, plus 180 gives
            // −90.
            if (p2.Coordinates.X > p1.Coordinates.X) Azimuth1 = Azimuth2; else Azimuth1 = Azimuth2 + 2 * Math.PI;
            double Azimuth = Math.PI / 2 - Azimuth1;
            return Azimuth * 180 / Math.PI + 180;
        }
        /// <summary>
        /// Two-term series in Lk and R. Example: Lk = 60 and R = 300 give 0.5 minus about 0.00018,
        /// so about 0.4998.
        /// </summary>
        public static double OdsadenieKrOblukaKlotoidy(double Lk, double R)
        {
            return Math.Pow(Lk, 2) / 24 / R - Math.Pow(Lk, 4) / 2688 / Math.Pow(R, 3);
        }
        public static double OdsadenieKrOblukaKubickejParaboly(double Lp, double R)
        {
            // Asin needs Lp/2/R between −1 and 1, so an Lp above 2R gives NaN. Example: Lp = 60
            // and R = 300 give delta ≈ 0.10017, y2 ≈ 2.0101 and R(1 − cos delta) ≈ 1.5038, so the
            // result is ≈ 0.5063.
            double delta = Math.Asin(Lp / 2 / R);
            double y2 = Lp / 3 * Math.Tan(delta);
            double y = y2 - R * (1 - Math.Cos(delta));
            return y;
        }

        /// <summary>
        /// Метод возвращяет точку сдвигнутую относительно середины отрезка на b.
        /// </summary>
        public static DPoint3d OrthoFu(DPoint3d A, DPoint3d B, double b)
        {
            // C is the midpoint. F is A→B turned a quarter turn clockwise, so a positive b moves
            // the point to the right of A→B. Example: A (0,0), B (10,0) and b = 2 give a unit
            // vector of (0,−1), so the result is (5,−2). If A equals B, the result is NaN.
            var C = new DPoint3d((A.X + B.X) / 2, (A.Y + B.Y) / 2);
            var F = new DPoint3d(B.Y - A.Y, A.X - B.X);
            var FF = new DPoint3d(b * F.X / Math.Sqrt(F.X * F.X + F.Y * F.Y), b * F.Y / Math.Sqrt(F.X * F.X + F.Y * F.Y));
            var CC = new DPoint3d(C.X + FF.X, C.Y + FF.Y);
            return CC;
        }

        public static DPoint3d OriginForTable(LinearElement linearElement, double offset)
        {
            // Samples the centreline at half the element's length, with zero offset, and passes
            // the coordinates to GG.DPoint3dToUOR.
            LinearPoint pp = linearElement.GetPointAtDistanceOffset(linearElement.Length / 2, 0);
            return GG.DPoint3dToUOR(pp.Coordinates);
        }

        /// <summary>
        /// Возвращает лист линейных элементов вида линия и спираль
        /// </summary>
        public static List<LinearElement> GetAllLinearElements(Alignment alignment)
        {
            LinearElement[] arrLinearElements = new LinearElement[0];
            try
            {
                // When the geometry is not a LinearComplex, the cast throws, and the catch wraps
                // that single geometry in a one-element array. Either way the elements keep
                // alignment order, which the station sums depend on.
                LinearComplex lc = (LinearComplex)alignment.LinearGeometry;
                arrLinearElements = lc.GetSubLinearElements();
            }
            catch
            {
                arrLinearElements = new LinearElement[1]; arrLinearElements[0] = alignment.LinearGeometry;
            }
            var elements = new List<LinearElement>();
            foreach (var el in arrLinearElements)
            {
                elements.Add(el);
            }
            return elements;
        }

        /// <summary>
        /// Возвращает лист AlignmentNode
        /// </summary>
        public static List<AlignmentNode> GetAlignmentNodes(Alignment alignment)
        {
            // Gives one node per element, then a closing node with no element. Example: if the
            // last element starts at 1200 and is 150 long, the end node is at 1350. Last() needs
            // at least one element.
            var alinodes = new List<AlignmentNode>();
            List<MyLinearElement> melements = MyLinearElement.GetAllMyLinearElements(alignment);
            foreach (MyLinearElement melement in melements)
            {
                AlignmentNode alinode = new AlignmentNode();
                alinode.myLinearElement = melement;
                alinode.Station = melement.station;
                alinode.Transition = melement.transition;
                alinodes.Add(alinode);
            }
            AlignmentNode endNode = new AlignmentNode();
            endNode.Transition = ICantPoint.TransitionType.Normal;
            endNode.Station = melements.Last().station + melements.Last().element.Length;
            alinodes.Add(endNode);
            return alinodes;
        }

        public static List<LinearElement> GetLinearElements(Alignment al)
        {

            List<LinearElement> allLinearElements = GetAllLinearElements(al);
            List<LinearElement> linearElements = new List<LinearElement>();

            foreach (LinearElement lel in allLinearElements)
            {
                // The first element that is not a line, spiral or circular arc shows an error,
                // logs the alignment name and makes the method return null, which discards what
                // was already collected.
                if (lel is Line || lel is Spiral || lel is CircularArc)
                {
                    linearElements.Add(lel);
                }
                else
                {
                    var str = Properties.Resources.Nepodporovaný_LinearElement_v_geometrii + " '" + lel.ToString() + "'";
                    MessageBox.Show(str, Properties.Resources.Upozornenie, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Instance.Write(false, str + " '" + al.Name + "'");
                    return null;
                }
            }
            return linearElements;
        }

        /// <summary>
        /// Beg is returned at distance 0, End at the end of the last element, Yes or No at a joint
        /// with or without a curvature jump, No inside an element, and Ndf past the total length.
        /// </summary>
        public enum Singularity
        {
            No,
            Yes,
            Beg,
            End,
            Ndf
        }

        /// <summary>
        /// Возвращает singularityState ON Distance
        /// </summary>
        public static Singularity GetPointSingularityAtDistance(Alignment alignment, double distance)
        {
            List<LinearElement> linearElements = GetAllLinearElements(alignment);

            double lengths = 0;
            for (int n = 0; n < linearElements.Count; ++n)
            {
                if (distance == 0) return Singularity.Beg;
                lengths += linearElements[n].Length;

                // Example with elements 100 and 50 long: 40 gives No, 100 checks the joint, 150
                // gives End, and 160 gives Ndf. An empty element list gives Ndf even at 0.
                if ((distance < lengths) && (!Thresholds.AreLengthsSame(distance, lengths))) return Singularity.No;
                else if (Thresholds.AreLengthsSame(distance, lengths))
                {
                    if (n + 1 == linearElements.Count) return Singularity.End;
                    // Curvature is sampled 1e-7 on each side of the joint and compared with the
                    // same tolerance that is used for lengths.
                    double kr1 = alignment.LinearGeometry.GetPointAtDistanceOffset(lengths - 0.0000001, 0).Curvature;
                    double kr2 = alignment.LinearGeometry.GetPointAtDistanceOffset(lengths + 0.0000001, 0).Curvature;
                    return Thresholds.AreLengthsSame(kr1, kr2) ? Singularity.No : Singularity.Yes;
                }
            }
            return Singularity.Ndf;
        }

        /// <summary>
        /// Example with a 100 line followed by a 50 arc: 0 gives "    0-Lin", 40 gives "@ Lin", 100
        /// gives "  Lin-Cir", 150 gives "  Cir-0", and anything beyond gives "?".
        /// </summary>
        public static string GetPointTypeOnDistance(Alignment alignment, double distance)
        {
            List<LinearElement> linearElements = GetAllLinearElements(alignment);

            double lengths = 0;
            for (int n = 0; n < linearElements.Count; ++n)
            {
                if (distance == 0) return "    0-" + GetElementPointType(linearElements[n]);
                lengths += linearElements[n].Length;

                if ((distance < lengths) && (!Thresholds.AreLengthsSame(distance, lengths))) return "@ " + GetElementPointType(linearElements[n]);
                else if (Thresholds.AreLengthsSame(distance, lengths))
                {
                    if (n + 1 == linearElements.Count) return "  " + GetElementPointType(linearElements[n]) + "-0";
                    return "  " + GetElementPointType(linearElements[n]) + "-" + GetElementPointType(linearElements[n + 1]);
                }
            }
            return "?";
        }
        private static string GetElementPointType(LinearElement le)
        {
            if (le is Line) return "Lin";
            if (le is CircularArc) return "Cir";
            if (le is Spiral) return "Spi";
            return "N/A";
        }

        /// <summary>
        /// A missing or empty list shows an error and returns false. Otherwise the message wording
        /// depends on the count (1, 2 to 4, or 5 and more), and the method returns true only for Yes.
        /// </summary>
        public static bool AlignmentsQuestion(List<Alignment> alignments)
        {
            int n = alignments == null ? 0 : alignments.Count;
            if (n == 0)
            {
                System.Windows.Forms.MessageBox.Show("Nenašla sa žiadna geometria",
                                     Properties.Resources.Upozornenie ?? "",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            string str = string.Format("Našla sa {0} geometria.", n);
            if (n >= 2 && n <= 4) str = string.Format("Našli sa {0} geometrie.", n);
            if (n >= 5) str = string.Format("Našlo sa {0} geometrií.", n);

            return System.Windows.Forms.MessageBox.Show(str + " Pokračovať?", "CSTools",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;
        }

    }
}
