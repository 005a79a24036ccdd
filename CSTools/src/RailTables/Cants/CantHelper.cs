/*
 * Computes equilibrium cant at a station as speed squared times a constant times the absolute
 * curvature at zero offset. A station past the geometry length raises a CSToolsException, which is
 * rewrapped with the method name.
 */
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using CSTools.Common;
using System;

namespace CSTools.RailTables.Cants
{
    public class CantHelper
    {
        public static double GetEqiCantAtStation(Alignment alignment, double station, double speed, double equiConstant)
        {
            try
            {
                LinearElement linearGeometry = alignment.LinearGeometry;
                if (linearGeometry.Length < station)
                    throw new CSToolsException(false, $"Requested stationing {station}m exceeds Geometry");

                LinearPoint linearPoint = linearGeometry.GetPointAtDistanceOffset(station, 0);

                double curvature = linearPoint.Curvature;
                // With speed 100, constant k and curvature -0.002 this gives 10000 · k · 0.002 =
                // 20k.
                double equi_cant = Math.Pow(speed, 2) * equiConstant * Math.Abs(curvature);

                return equi_cant;
            }
            catch (CSToolsException ex) { throw new CSToolsException(true, "GetEqiCantAtStation()", ex); }
        }
    }
}
