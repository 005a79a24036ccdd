/*
 * Draws a rotated table beside a run of horizontal alignment elements. The table has a header cell
 * with the table name and one row per segment, showing A and L for spirals and R for arcs.
 * DrawTable fills the shared fields Origin, angl, transformInfo, textStyle and levelId, and
 * DrawTableLines and DrawTableText read them, so both must run after DrawTable sets them. The
 * layout is built unrotated in table units around Origin and scaled to UORs by EfKoef. Each
 * element is then rotated by transformInfo, added to the active model and placed in two named
 * groups.
 */
namespace CSTools.CesTabs
{
    using Bentley.CifNET.LinearGeometry;
    using Bentley.DgnPlatformNET;
    using Bentley.DgnPlatformNET.Elements;
    using Bentley.GeometryNET;
    using Bentley.MstnPlatformNET;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class FlexiTable
    {
        private const double headerWidht = 16.0;
        /// <summary>
        /// Height of the header and of every segment row in table units. Row i spans from y -7-7i
        /// down to y -14-7i.
        /// </summary>
        private const double rowHight = 7.0;
        private const double rowWidht = 30.0;
        public string AliNamedGroup;
        public string Name;
        public Angle angl;
        private Bentley.DgnPlatformNET.DgnModel model;
        public List<FlxSegment> segments;
        public Bentley.GeometryNET.DPoint3d Origin;
        private double Scale;
        private double UORkoef;
        /// <summary>
        /// Converts table units to UORs as UorPerMeter times Scale. With an annotation scale factor
        /// of 500, Scale is 0.5, so one table unit covers 0.5 m of the model.
        /// </summary>
        private double EfKoef;
        TransformInfo transformInfo;
        DgnTextStyle textStyle;
        LevelId levelId;
        /// <summary>
        /// The template text element and the property setter are built once in DrawTableText and
        /// reused by every SetText call.
        /// </summary>
        TextBlock textBlockPatern;
        TextBlockProperties textBlockProperties;
        ElementPropertiesSetter pSetter;
        TextHandlerBase thb_patern;

        /// <summary>
        /// The model and the scale factors are captured once here, so later changes to the
        /// annotation scale do not affect EfKoef. The constructor also turns the annotation scale
        /// lock on.
        /// </summary>
        public FlexiTable()
        {
            this.segments = new List<FlxSegment>();
            this.Name = string.Empty;
            this.model = Session.Instance.GetActiveDgnModel();
            Scale = this.model.GetModelInfo().AnnotationScaleFactor / 1000;
            Locks.AnnotationScaleLockEnabled = true;
            UORkoef = this.model.GetModelInfo().UorPerMeter;
            EfKoef = UORkoef * Scale;
        }

        /// <summary>
        /// Places the origin at the midpoint of the chord from the first segment's start to the
        /// last segment's end, offset sideways by tab_offset. The side is flipped by the sign from
        /// GetLinearElementSpin. The result is scaled by UorPerMeter so it matches the UOR
        /// geometry. Needs at least one segment.
        /// </summary>
        private DPoint3d GetOrigin()
        {
            double flexiTableOffsetDegree = Vars.Instance().tab_offset
                * TabOblukovCiest.GetLinearElementSpin(this.segments[0].linEle);

            DPoint3d origin = HorAliHelper.OrthoFu(this.segments[0].linEle.StartPoint.Coordinates,
                this.segments[this.segments.Count - 1].linEle.EndPoint.Coordinates,
                flexiTableOffsetDegree);
            origin.X *= UORkoef;
            origin.Y *= UORkoef;
            origin.Z *= UORkoef;
            return origin;
        }
        /// <summary>
        /// Returns without drawing when there are no segments. Otherwise the rotation is the chord
        /// direction of the whole run, plus 180 degrees unless the first element's spin is
        /// negative.
        /// </summary>
        public void DrawTable()
        {
            if (this.segments.Count == 0)
                return;

            this.angl = new Angle() { Degrees = HorAliHelper.GetChordDirectionDeg(this.segments[0].linEle.StartPoint,
            this.segments[this.segments.Count - 1].linEle.EndPoint) };
            this.angl.Degrees += TabOblukovCiest.GetLinearElementSpin(this.segments[0].linEle)<0 ? 0: 180;

            this.Origin = GetOrigin();


            // The rotation's fixed point is Origin, so layout built around Origin stays centred
            // there after rotation.
            DMatrix3d rot = DMatrix3d.Rotation(AxisIndex.Z, new Angle() { Degrees = this.angl.Degrees });

            DTransform3d trans = DTransform3d.FromMatrixAndFixedPoint(rot, Origin);
            transformInfo = new TransformInfo(trans);


            textStyle = GetTextStyle();
            levelId = GetLevelId();
            DrawTableLines();
            DrawTableText();
        }

        /// <summary>
        /// Searches for the style named tab_textstyle in the active file first, then in the
        /// workspace DgnLibs, importing the style when a library has it. If neither has it, a
        /// warning balloon is shown and the model file's default text settings are returned.
        /// </summary>
        private DgnTextStyle GetTextStyle()
        {
            DgnTextStyle textStyle = DgnTextStyle.GetSettings(this.model.GetDgnFile());

            //text style v parameters
            DgnFile dgnFile = Session.Instance.GetActiveDgnFile();
            TextStyleCollection collection = dgnFile.GetTextStyles();
            foreach (DgnTextStyle dgnTextStyle in collection)
            {
                if (dgnTextStyle.Name == Vars.Instance().tab_textstyle)
                {
                    textStyle = dgnTextStyle;
                    return textStyle;
                }
            }

            //text style v DgnLibraries
            DgnLibIterator dgnLibIterator = new DgnLibIterator(DgnLibSelector.Workspace);
            foreach (DgnFile file in dgnLibIterator)
            {
                collection = file.GetTextStyles();
                foreach (DgnTextStyle dgnTextStyle in collection)
                {
                    if (dgnTextStyle.Name == Vars.Instance().tab_textstyle)
                    {
                        textStyle = dgnTextStyle;
                        textStyle.Add(dgnFile);
                        DgnTextStyle.ReplaceSettings(dgnTextStyle, this.model.GetDgnFile());
                        return textStyle;
                    }
                }
            }

            NotificationManager.OutputMessage(new NotifyMessageDetails(OutputMessagePriority.Warning,
                "Textový štýl sa nenašiel",
                "Textový štýl " + Vars.Instance().tab_textstyle + " sa nenašiel",
                NotifyTextAttributes.None, OutputMessageAlert.Balloon));
            return textStyle;
        }
        /// <summary>
        /// Finds the level named tab_level, creating it and writing the level cache when it is
        /// missing. If creation fails, the active level is used so drawing still goes ahead.
        /// </summary>
        private LevelId GetLevelId()
        {
            FileLevelCache flc = this.model.GetFileLevelCache();
            string levelName = Vars.Instance().tab_level;
            LevelHandle lh = flc.GetLevelByName(levelName, true);
            if (!lh.IsValid)
            {
                EditLevelHandle newLevel = flc.CreateLevel(levelName);
                if (newLevel.Status != DgnLevelError.Success)
                {
                    return Settings.ActiveLevelId;
                }
                flc.Write();
                lh = newLevel;
            }

            return lh.LevelId;
        }
        /// <summary>
        /// Builds every line unrotated. The header has its top edge and sides at x -8 and +8, and a
        /// rule at y -7 spans x -15 to +15. Each row then gets a left side, a bottom and a right
        /// side, plus a middle divider only for spirals because they hold two values. For example,
        /// row 1 runs from y -14 to y -21.
        /// </summary>
        private void DrawTableLines()
        {
            List<DSegment3d> lines = new List<DSegment3d>();

            //spolocné
            lines.Add(PreciseLine(-8, 0, +8, 0));
            lines.Add(PreciseLine(-8, 0, -8, -rowHight));
            lines.Add(PreciseLine(8, 0, 8, -rowHight));
            lines.Add(PreciseLine(-15, -rowHight, +15, -rowHight));

            //pre segmenty, ríadkové
            for (int i = 0; i < segments.Count; i++)
            {
                double x1 = -15;
                double x2 = 0;
                double x3 = +15;
                double y1 = -rowHight - rowHight * i;
                double y2 = -14 - rowHight * i;
                lines.Add(PreciseLine(x1, y1, x1, y2));
                lines.Add(PreciseLine(x1, y2, x3, y2));
                lines.Add(PreciseLine(x3, y1, x3, y2));
                if (this.segments[i].linEle is Spiral)
                {
                    lines.Add(PreciseLine(x2, y1, x2, y2));
                }
            }


            // This zero-length template line carries weight, style, colour and level, and every
            // real line copies them through the template constructor.
            DSegment3d pSeg = new DSegment3d();
            pSeg.StartPoint = new DPoint3d();
            pSeg.EndPoint = new DPoint3d();
            LineElement line;
            ElementPropertiesSetter pSetter;

            line = new LineElement(this.model, null, pSeg);
            pSetter = new ElementPropertiesSetter();
            pSetter.SetColor(3);
            pSetter.SetWeight(0);
            pSetter.SetLinestyle(0, null);

            pSetter.SetColor(Vars.Instance().tab_color);
            pSetter.SetLevel(this.levelId);
            pSetter.Apply(line);

            foreach (DSegment3d ds in lines)
            {
                // Each line is rotated about Origin, added to the model, then put in the
                // alignment's named group and in the table's named group.
                LineElement el = new LineElement(model, line, ds);
                el.ApplyTransform(transformInfo);
                el.AddToModel();
                NamedGroups.AddToNamedGroup(el, this.AliNamedGroup, "Alignment");
                NamedGroups.AddToNamedGroup(el, this.Name, "FlexiTable");
            }

        }
        /// <summary>
        /// Maps table units to a UOR segment around Origin, with Z left at zero. With EfKoef 5000,
        /// the point (-15, -7) becomes Origin plus (-75000, -35000).
        /// </summary>
        private DSegment3d PreciseLine(double ax, double ay, double bx, double by)
        {
            return new DSegment3d(ax * EfKoef + Origin.X, ay * EfKoef + Origin.Y,
                bx * EfKoef + Origin.X, by * EfKoef + Origin.Y);
        }
        /// <summary>
        /// Builds a pattern text element with the table's colour and level to serve as the template
        /// for every label. The name is centred in the header at y -3.5. Row i's text sits at y
        /// -7(1.5+i), the vertical middle of the row, for example -10.5 for row 0. Spirals put A
        /// and L at x -7.5 and +7.5, the centres of the two half-cells. Arcs put R at the centre,
        /// and other element types leave their row empty.
        /// </summary>
        private void DrawTableText()
        {
            textBlockPatern = new TextBlock(textStyle, model);
            textBlockProperties = new TextBlockProperties(model);
            textBlockPatern.SetProperties(textBlockProperties);
            textBlockPatern.SetUserOrigin(Origin);
            textBlockPatern.AppendText("Patern");
            thb_patern = TextHandlerBase.CreateElement(null, textBlockPatern);
            pSetter = new ElementPropertiesSetter();
            pSetter.SetColor(Vars.Instance().tab_color);
            pSetter.SetLevel(this.levelId);
            pSetter.Apply(thb_patern);

            SetText(0, -3.5, Name);
            for (int i = 0; i < this.segments.Count; i++)
            {
                double x1 = -7.5;
                double x2 = +7.5;

                double y = -rowHight * (1.5 + i);

                LinearElement le = this.segments[i].linEle;

                if (le is Spiral)
                {
                    Spiral spiral = (Spiral)le;
                    SetText(x1, y, "A=" + ConvertDoubleToString(spiral.Constant));
                    SetText(x2, y, "L=" + ConvertDoubleToString(spiral.Length));
                }
                else if (le is CircularArc)
                {
                    CircularArc arc = (CircularArc)le;
                    SetText(0, y, "R=" + ConvertDoubleToString(arc.Radius));
                }
            }


        }
        /// <summary>
        /// Formats with two decimals and a dot separator whatever the user's culture, so 123.456
        /// gives "123.46".
        /// </summary>
        private string ConvertDoubleToString(double d)
        {
            return String.Format(CultureInfo.InvariantCulture, "{0:F2}", d);
        }
        /// <summary>
        /// Places one label at table position (x, y) using the pattern's properties, applies colour
        /// and level, rotates it with the table and adds it to both named groups. Relies on
        /// DrawTableText having set thb_patern and pSetter first.
        /// </summary>
        private void SetText(double x, double y, string text)
        {
            TextBlock tbPatern = new TextBlock(textStyle, model);
            DPoint3d pt = new DPoint3d(Origin.X + x * EfKoef, Origin.Y + y * EfKoef);
            tbPatern.SetUserOrigin(pt);
            tbPatern.AppendText(text);
            TextHandlerBase h = TextHandlerBase.CreateElement(thb_patern, tbPatern);
            pSetter.Apply(h);
            h.ApplyTransform(transformInfo);

            h.AddToModel();
            NamedGroups.AddToNamedGroup(h, this.AliNamedGroup, "Alignment");
            NamedGroups.AddToNamedGroup(h, this.Name, "FlexiTable");
        }
    }
    /// <summary>
    /// Holds one linear element of the run that FlexiTable draws.
    /// </summary>
    public class FlxSegment
    {
        public Bentley.CifNET.LinearGeometry.LinearElement linEle;
    }
}
