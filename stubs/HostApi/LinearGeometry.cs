// Stand-in for the host's horizontal geometry (Bentley.CifNET.LinearGeometry). Every value the
// add-in reads is computed from the element data of the drawing file: a start point, a start
// heading and, per element, its length and its radius at both ends. Curvature runs linearly
// along a spiral (clothoid and cubic parabola alike); points come from integrating the heading.
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.GeometryNET;

namespace Bentley.CifNET.LinearGeometry
{
    public enum Hand { None, Left, Right }

    public enum SpiralType { Clothoid, Parabola }

    public interface ICantPoint
    {
        public enum TransitionType { NONE, Normal, BeginTransition, FullCant, EndFullCant }
    }

    public class LinearPoint
    {
        public DPoint3d Coordinates { get; internal set; }
        public double Curvature { get; internal set; }
    }

    public abstract class LinearElement
    {
        protected DPoint3d start;
        protected double heading;     // radians, counter-clockwise from +X
        protected double length, k1, k2; // signed curvature at start and end, left turn positive

        internal void Place(DPoint3d startPoint, double startHeading, double len, double curvature1, double curvature2)
        {
            start = startPoint; heading = startHeading; length = len; k1 = curvature1; k2 = curvature2;
        }

        public virtual double Length => length;
        public LinearPoint StartPoint => GetPointAtDistanceOffset(0, 0);
        public LinearPoint EndPoint => GetPointAtDistanceOffset(Length, 0);
        internal double EndHeading => HeadingAt(length);

        internal double CurvatureAt(double s) => length == 0 ? k1 : k1 + (k2 - k1) * s / length;
        internal double HeadingAt(double s) => heading + k1 * s + (k2 - k1) * s * s / (2 * (length == 0 ? 1 : length));

        /// <summary>Point at a distance along the element and an offset to its right.</summary>
        public virtual LinearPoint GetPointAtDistanceOffset(double distance, double offset)
        {
            int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(distance) / 0.5)) * 2;
            double h = distance / steps, x = 0, y = 0;
            for (int i = 0; i <= steps; i++) // Simpson's rule on cos/sin of the heading
            {
                double w = i == 0 || i == steps ? 1 : (i % 2 == 1 ? 4 : 2), t = HeadingAt(i * h);
                x += w * Math.Cos(t); y += w * Math.Sin(t);
            }
            double hd = HeadingAt(distance);
            var p = new DPoint3d(start.X + x * h / 3 + offset * Math.Sin(hd), start.Y + y * h / 3 - offset * Math.Cos(hd), 0);
            return new LinearPoint { Coordinates = p, Curvature = CurvatureAt(distance) };
        }

        /// <summary>Total change of heading, counter-clockwise positive.</summary>
        public double SweepAngle => HeadingAt(length) - heading;
    }

    public class Line : LinearElement { }

    public class CircularArc : LinearElement
    {
        public double Radius => 1 / Math.Abs(k1);
    }

    public class Spiral : LinearElement
    {
        public SpiralType SpiralType { get; internal set; }
        /// <summary>Radius at the start; 0 stands for an infinite radius.</summary>
        public double StartRadius => k1 == 0 ? 0 : 1 / Math.Abs(k1);
        public double EndRadius => k2 == 0 ? 0 : 1 / Math.Abs(k2);
        /// <summary>Spiral parameter A = sqrt(L / |k2 - k1|), i.e. sqrt(R*L) from a straight.</summary>
        public double Constant => Math.Sqrt(length / Math.Abs(k2 - k1));
        public double LongChord
        {
            get
            {
                DPoint3d a = StartPoint.Coordinates, b = EndPoint.Coordinates;
                return Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
            }
        }
        public static bool IsCubicParabola(SpiralType type) => type == SpiralType.Parabola;
    }

    /// <summary>A chain of elements; distances run along the whole chain.</summary>
    public class LinearComplex : LinearElement
    {
        private readonly List<LinearElement> parts;
        internal LinearComplex(List<LinearElement> parts) { this.parts = parts; }
        public LinearElement[] GetSubLinearElements() => parts.ToArray();
        public override double Length => parts.Sum(p => p.Length);

        public override LinearPoint GetPointAtDistanceOffset(double distance, double offset)
        {
            double begin = 0;
            for (int i = 0; i < parts.Count; i++)
            {
                if (distance < begin + parts[i].Length || i == parts.Count - 1)
                    return parts[i].GetPointAtDistanceOffset(distance - begin, offset);
                begin += parts[i].Length;
            }
            return null;
        }
    }
}
