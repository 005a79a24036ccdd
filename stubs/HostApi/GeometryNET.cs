// Stand-in for the host's geometry library (Bentley.GeometryNET): points, segments, angles and
// rotations about the Z axis, with only the members the add-in calls.
using System;

namespace Bentley.GeometryNET
{
    public struct DPoint3d
    {
        public double X, Y, Z;
        public DPoint3d(double x, double y) : this(x, y, 0) { }
        public DPoint3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public override string ToString() => $"{X:0.###},{Y:0.###}";
    }

    public struct DSegment3d
    {
        public DPoint3d StartPoint, EndPoint;
        public DSegment3d(DPoint3d start, DPoint3d end) { StartPoint = start; EndPoint = end; }
        public DSegment3d(double x0, double y0, double x1, double y1) : this(new DPoint3d(x0, y0), new DPoint3d(x1, y1)) { }
    }

    public struct Angle
    {
        public double Radians;
        public double Degrees { get => Radians * 180 / Math.PI; set => Radians = value * Math.PI / 180; }
    }

    public enum RotaxisT { rotaxisTX = 0, rotaxisTY = 1, rotaxisTZ = 2 }
    public enum AxisIndex { X = 0, Y = 1, Z = 2 }

    /// <summary>A rotation about one axis; only the Z axis turns plan geometry.</summary>
    public struct DMatrix3d
    {
        public double Cos, Sin;
        /// <summary>
        /// For the X or Y axis this stub ignores the angle and returns Cos 1, Sin 0, so Multiply
        /// leaves points unturned. A real rotation about X or Y does turn them, moving them out of
        /// the XY plane.
        /// </summary>
        public static DMatrix3d Rotation(int axis, Angle angle) =>
            axis == 2 ? new DMatrix3d { Cos = Math.Cos(angle.Radians), Sin = Math.Sin(angle.Radians) } : new DMatrix3d { Cos = 1 };
        public static DMatrix3d Rotation(RotaxisT axis, Angle angle) => Rotation((int)axis, angle);
        public static DMatrix3d Rotation(AxisIndex axis, Angle angle) => Rotation((int)axis, angle);
    }

    public struct DTransform3d
    {
        public DMatrix3d Matrix;
        public DPoint3d FixedPoint;
        public static DTransform3d FromMatrixAndFixedPoint(DMatrix3d matrix, DPoint3d fixedPoint) =>
            new DTransform3d { Matrix = matrix, FixedPoint = fixedPoint };

        public DPoint3d Multiply(DPoint3d p)
        {
            double dx = p.X - FixedPoint.X, dy = p.Y - FixedPoint.Y;
            return new DPoint3d(FixedPoint.X + Matrix.Cos * dx - Matrix.Sin * dy, FixedPoint.Y + Matrix.Sin * dx + Matrix.Cos * dy, p.Z);
        }

        public double RotationDegrees => Math.Atan2(Matrix.Sin, Matrix.Cos) * 180 / Math.PI;
    }
}
