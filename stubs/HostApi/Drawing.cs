// The host's part that no API call stands for: loading the active drawing from a small text
// file, passing data points and resets to the active tool, and listing the added elements.
// Drawing file format (one statement a line, '#' starts a comment; README.md describes it):
//   uor N | scale N | level NAME | textstyle NAME | cfg NAME VALUE
//   alignment [NAME]        then: feature NAME | draft | start X Y HEADING_DEG
//     line L | arc R L left|right | clothoid L R1 R2 left|right | parabola L R1 R2 left|right
//     speed STATION KMH [KMH ...] | cant NAME INDEX CONSTANT CENTER_TO_CENTER
//     point STATION CANT_MM [TRANSITION]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.GeometryNET;
using Bentley.MstnPlatformNET;

namespace HostStandIn
{
    public static class Drawing
    {
        static double D(string s) => double.Parse(s, CultureInfo.InvariantCulture);

        public static void Load(string path)
        {
            var file = new DgnFile { name = Path.GetFullPath(path) };
            var model = new DgnModel(file);
            ConfigurationManager.Variables.Clear();
            Alignment alignment = null;
            Cant cant = null;
            var parts = new List<LinearElement>();
            DPoint3d position = default;
            double heading = 0;

            void Finish()
            {
                if (alignment == null) return;
                alignment.LinearGeometry = parts.Count == 1 ? parts[0] : new LinearComplex(parts);
                alignment.element = new Element { ElementId = new ElementId { Value = model.Geometry.alignments.Count + 1 } };
                model.Geometry.alignments.Add(alignment);
                parts = new List<LinearElement>();
            }

            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0) continue;
                string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string rest = line.Substring(w[0].Length).Trim();
                double sign = w.Last() == "right" ? -1 : 1;
                switch (w[0])
                {
                    case "uor": model.info.UorPerMeter = D(w[1]); break;
                    case "scale": model.info.AnnotationScaleFactor = D(w[1]); break;
                    case "level": file.levels.CreateLevel(rest); break;
                    case "textstyle": new DgnTextStyle { Name = rest }.Add(file); break;
                    case "cfg": ConfigurationManager.Variables[w[1]] = line.Substring(line.IndexOf(w[1]) + w[1].Length).Trim(); break;
                    case "alignment":
                        Finish();
                        alignment = new Alignment { Name = rest, FeatureName = "", ActiveSpeedTable = null };
                        cant = null; heading = 0; position = default;
                        break;
                    case "feature": alignment.FeatureName = rest; break;
                    case "draft": alignment.IsFinalElement = false; break;
                    case "start": position = new DPoint3d(D(w[1]), D(w[2])); heading = D(w[3]) * Math.PI / 180; break;
                    case "line": Add(new Line(), D(w[1]), 0, 0); break;
                    case "arc": Add(new CircularArc(), D(w[2]), sign / D(w[1]), sign / D(w[1])); break;
                    case "clothoid":
                    case "parabola":
                        Add(new Spiral { SpiralType = w[0] == "clothoid" ? SpiralType.Clothoid : SpiralType.Parabola },
                            D(w[1]), D(w[2]) == 0 ? 0 : sign / D(w[2]), D(w[3]) == 0 ? 0 : sign / D(w[3]));
                        break;
                    case "speed":
                        if (alignment.ActiveSpeedTable == null) alignment.ActiveSpeedTable = new SpeedTable();
                        var section = new SpeedSection { Station = D(w[1]) };
                        // a section holds five design speeds; the ones not given are 0
                        foreach (string v in w.Skip(2).Concat(Enumerable.Repeat("0", 5)).Take(5)) section.speeds.Add(new DesignSpeed { Start = D(v) / 3.6, End = D(v) / 3.6 });
                        alignment.ActiveSpeedTable.sections.Add(section);
                        break;
                    case "cant":
                        cant = new Cant { alignment = alignment, Name = w[1], DesignSpeedIndex = int.Parse(w[2]), EquilibriumConstant = D(w[3]), CenterToCenter = D(w[4]) };
                        alignment.cants.Add(cant);
                        break;
                    case "point":
                        cant.points.Add(new CantStationPoint
                        {
                            cant = cant, Station = D(w[1]), Cant = D(w[2]) / 1000,
                            Transition = w.Length > 3 ? (ICantPoint.TransitionType)Enum.Parse(typeof(ICantPoint.TransitionType), w[3]) : ICantPoint.TransitionType.Normal
                        });
                        break;
                    default: throw new FormatException("unknown drawing statement: " + line);
                }
            }
            Finish();
            Session.Instance.model = model;
            reported = 0;

            void Add(LinearElement element, double length, double k1, double k2)
            {
                element.Place(position, heading, length, k1, k2);
                position = element.EndPoint.Coordinates;
                heading = element.EndHeading;
                parts.Add(element);
            }
        }

        /// <summary>A data point (drawing units) for the active tool; false when no tool is active.</summary>
        public static bool DataPoint(double x, double y)
        {
            DgnTool tool = DgnTool.Active;
            if (tool == null) return false;
            tool.DataButton(new DgnButtonEvent(new DPoint3d(x, y)));
            return true;
        }

        public static bool Reset()
        {
            DgnTool tool = DgnTool.Active;
            if (tool == null) return false;
            tool.ResetButton(new DgnButtonEvent(default));
            return true;
        }

        /// <summary>Elements added to the model, each once, as printable lines.</summary>
        public static IEnumerable<string> TakeAdded()
        {
            List<Element> all = Session.Instance.GetActiveDgnModel().elements;
            while (reported < all.Count) yield return all[reported++].ToString();
        }
        static int reported;
    }
}
