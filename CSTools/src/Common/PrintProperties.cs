/*
 * Builds a multi-line Slovak description of one linear element. Type-specific lines come first,
 * then the start and end coordinates. Numbers go through GG.CvD2S_ with 3 or 6 as the second
 * argument, and angles first go through GG.CvRad2Grad.
 */
using System.Text;
using Bentley.CifNET.LinearGeometry;

namespace CSTools.Common
{
    /// <summary>
    /// Textový výpis parametrov prvku geometrie (priama, kružnicový oblúk, špirála).
    /// </summary>
    public class PrintProperties
    {
        public static string LinearElementProps(LinearElement element)
        {
            StringBuilder sb = new StringBuilder();
            // Spirals are tested first, then arcs. Any other element falls to the last branch,
            // which prints "Line" for a Line and the runtime type name for anything else, so every
            // element still gets a length and endpoints.
            if (element is Spiral)
            {
                Spiral spiral = (Spiral)element;
                sb.AppendLine("Typ: Spiral (" + spiral.SpiralType + ")");
                sb.AppendLine("Dĺžka: " + GG.CvD2S_(spiral.Length, 3) + " m");
                // A radius that Thresholds.IsSpiralRadiusInfinity accepts is printed as ∞, without
                // a unit, instead of as a number.
                sb.AppendLine("Polomer na začiatku: " + (Thresholds.IsSpiralRadiusInfinity(spiral.StartRadius) ? "∞" : GG.CvD2S_(spiral.StartRadius, 3) + " m"));
                sb.AppendLine("Polomer na konci: " + (Thresholds.IsSpiralRadiusInfinity(spiral.EndRadius) ? "∞" : GG.CvD2S_(spiral.EndRadius, 3) + " m"));
                // The sweep angle is converted by GG.CvRad2Grad and shown with six as the
                // precision argument and the unit g.
                sb.AppendLine("Uhol: " + GG.CvD2S_(GG.CvRad2Grad(spiral.SweepAngle), 6) + " g");
                sb.AppendLine("Parameter A: " + GG.CvD2S_(spiral.Constant, 3));
                sb.AppendLine("Dlhá tetiva: " + GG.CvD2S_(spiral.LongChord, 3) + " m");
            }
            else if (element is CircularArc)
            {
                CircularArc arc = (CircularArc)element;
                sb.AppendLine("Typ: CircularArc");
                sb.AppendLine("Dĺžka: " + GG.CvD2S_(arc.Length, 3) + " m");
                sb.AppendLine("Polomer: " + GG.CvD2S_(arc.Radius, 3) + " m");
                sb.AppendLine("Uhol: " + GG.CvD2S_(GG.CvRad2Grad(arc.SweepAngle), 6) + " g");
            }
            else
            {
                sb.AppendLine("Typ: " + (element is Line ? "Line" : element.GetType().Name));
                sb.AppendLine("Dĺžka: " + GG.CvD2S_(element.Length, 3) + " m");
            }
            sb.AppendLine("Začiatok: " + Point(element.StartPoint));
            // Append is used instead of AppendLine, so the result has no trailing newline.
            sb.Append("Koniec: " + Point(element.EndPoint));
            return sb.ToString();
        }

        private static string Point(LinearPoint point)
        {
            // Only X and Y are printed; Z is left out.
            return "X=" + GG.CvD2S_(point.Coordinates.X, 3) + ", Y=" + GG.CvD2S_(point.Coordinates.Y, 3);
        }
    }
}
