using System;

namespace CSTools {
	/// <summary>
	/// Tolerance tests for lengths and radii that the alignment checks use. Values are compared by
	/// magnitude, and a spiral radius of zero or beyond 1e9 stands for an infinite radius.
	/// </summary>
	public class Thresholds {
		/// <summary>
		/// 0.000001 m
		/// </summary>
		public const double Length_zero = 0.000001;
		public const double Radian_zero = 0.000_000_1;
		public const double Spiral_radius_infinity = 1_000_000_000;

		/// <summary>
		/// private funcion
		/// </summary>
		/// <param name="d1"></param>
		/// <param name="d2"></param>
		/// <param name="threshold"></param>
		/// <returns></returns>
		private static bool _Difference(double d1, double d2, double threshold) {
			// The sign is ignored, so _Difference(-500, 500, t) is false for any nonnegative t.
			return Math.Abs(Math.Abs(Math.Abs(d1) - Math.Abs(d2))) > threshold;
		}

		public static bool IsLengthDifference(double d1, double d2) {
			return _Difference(d1, d2, Length_zero);
		}

		public static bool AreLengthsSame(double d1, double d2) {
			return !_Difference(d1, d2, Length_zero);
		}

		public static bool IsNonZeroLength(double d1) {
			return _Difference(d1, 0, Length_zero);
		}

		public static bool IsSpiralRadiusInfinity(double d) {
			// Zero also counts as infinite, as does any value whose magnitude exceeds 1e9, such as
			// -2e9.
			if (d == 0.0) return true;
			return Math.Abs(d) - Spiral_radius_infinity > 0;
		}

		public static bool IsSpiralCurvated(double radius) {
			return !IsSpiralRadiusInfinity(radius);
		}
	}
}
