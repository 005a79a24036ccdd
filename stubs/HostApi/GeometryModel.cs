// Stand-in for the host's civil model (Bentley.CifNET.GeometryModel.SDK, Bentley.CifNET.SDK):
// alignments with their geometry, cants and speed table, as loaded from the drawing file.
// Cant values between two station points are interpolated linearly; speeds, radii, equilibrium
// cant, deficiency and lateral acceleration of a station point are computed from the alignment.
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.SDK;
using Bentley.DgnPlatformNET.Elements;

namespace Bentley.CifNET.GeometryModel.SDK
{
    public class ConsensusItem { }

    public class NamedModelEntity : ConsensusItem
    {
        public string Name { get; internal set; }
    }

    public class Alignment : NamedModelEntity
    {
        internal Element element;
        internal readonly List<Cant> cants = new List<Cant>();
        public string FeatureName { get; internal set; }
        public bool IsFinalElement { get; internal set; } = true;
        public LinearElement LinearGeometry { get; internal set; }
        public IEnumerable<Cant> Cants => cants;
        public SpeedTable ActiveSpeedTable { get; internal set; }

        public static Alignment CreateFromElement(ConsensusConnection connection, Element element) =>
            connection.Model.Alignments.FirstOrDefault(a => a.element.ElementId.Equals(element.ElementId));
    }

    public class GeometricModel
    {
        internal readonly List<Alignment> alignments = new List<Alignment>();
        public IEnumerable<Alignment> Alignments => alignments;
    }

    public class DesignSpeed
    {
        /// <summary>Speeds in m/s.</summary>
        public double Start { get; internal set; }
        public double End { get; internal set; }
    }

    public class SpeedSection
    {
        public double Station { get; internal set; }
        internal readonly List<DesignSpeed> speeds = new List<DesignSpeed>();
        public IEnumerable<DesignSpeed> DesignSpeeds => speeds;
    }

    public class SpeedTable
    {
        internal readonly List<SpeedSection> sections = new List<SpeedSection>();
        public IEnumerable<SpeedSection> SpeedSections => sections;
    }

    public class Cant
    {
        internal Alignment alignment;
        internal readonly List<CantStationPoint> points = new List<CantStationPoint>();
        public string Name { get; internal set; }
        public int DesignSpeedIndex { get; internal set; }
        public double EquilibriumConstant { get; internal set; }
        public double CenterToCenter { get; internal set; }
        public IEnumerable<CantStationPoint> CantStationPoints => points;

        /// <summary>Applied cant (m) at a station between the first and the last station point.</summary>
        public bool ComputeCantAtStation(double station, out double cant)
        {
            cant = 0;
            var sorted = points.OrderBy(p => p.Station).ToList();
            if (sorted.Count == 0 || station < sorted[0].Station - 1e-6 || station > sorted.Last().Station + 1e-6) return false;
            for (int i = 0; i < sorted.Count; i++)
            {
                if (Math.Abs(sorted[i].Station - station) <= 1e-6) { cant = sorted[i].Cant; return true; }
                if (i > 0 && station < sorted[i].Station)
                {
                    CantStationPoint a = sorted[i - 1], b = sorted[i];
                    cant = a.Cant + (b.Cant - a.Cant) * (station - a.Station) / (b.Station - a.Station);
                    return true;
                }
            }
            return true;
        }
    }

    public class CantStationPoint
    {
        internal Cant cant;
        public double Station { get; internal set; }
        /// <summary>Applied cant in m.</summary>
        public double Cant { get; internal set; }
        public ICantPoint.TransitionType Transition { get; internal set; }

        double Curvature => Math.Abs(cant.alignment.LinearGeometry.GetPointAtDistanceOffset(Station, 0).Curvature);

        /// <summary>Speed of the cant's design speed index in the speed section at the station, m/s.</summary>
        public double DesignSpeed
        {
            get
            {
                SpeedTable table = cant.alignment.ActiveSpeedTable;
                SpeedSection section = table?.sections.LastOrDefault(s => s.Station <= Station + 1e-6) ?? table?.sections.FirstOrDefault();
                return section == null || section.speeds.Count <= cant.DesignSpeedIndex ? 0 : section.speeds[cant.DesignSpeedIndex].Start;
            }
        }
        /// <summary>Radius at the station, 0 on a straight.</summary>
        public double Radius => Curvature == 0 ? 0 : 1 / Curvature;
        /// <summary>Equilibrium cant in m: constant * V[km/h]^2 / R / 1000.</summary>
        public double EquilibriumCant => cant.EquilibriumConstant * Math.Pow(DesignSpeed * 3.6, 2) * Curvature / 1000;
        public double CantDeficiency => EquilibriumCant - Cant;
        /// <summary>Unbalanced lateral acceleration in m/s2.</summary>
        public double LateralAcceleration => DesignSpeed * DesignSpeed * Curvature - 9.81 * Cant / cant.CenterToCenter;
        public double GetLength(CantStationPoint other) => Math.Abs(other.Station - Station);
    }
}

namespace Bentley.CifNET.SDK
{
    using Bentley.CifNET.GeometryModel.SDK;
    using Bentley.DgnPlatformNET;

    public class ConsensusConnection : IDisposable
    {
        internal GeometricModel Model;
        public ConsensusConnection(DgnModelRef modelRef) { Model = modelRef?.Model.Geometry; }
        public GeometricModel GetActiveGeometricModel() => Model;
        public void Close() { }
        public void Dispose() { }
    }
}

namespace Bentley.CifNET.SDK.Edit
{
    using Bentley.MstnPlatformNET;

    public class ConsensusConnectionEdit : ConsensusConnection
    {
        private ConsensusConnectionEdit() : base(Session.Instance.GetActiveDgnModelRef()) { }
        public static ConsensusConnectionEdit GetActive() => new ConsensusConnectionEdit();
    }
}
