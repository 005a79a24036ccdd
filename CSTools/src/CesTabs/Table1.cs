/*
 * Draws one framed curve table at a given point in the active model. The frame is a narrow header
 * cell above a three-row body, with the name in the header and the A1/L1, R and A2/L2 values in
 * the rows. The constructor fixes scale, origin and rotation and precomputes the frame lines.
 * Kresli then adds the lines and six texts, each rotated about the origin, coloured and levelled
 * from the configuration, and placed in the named group.
 */
using System.Collections.Generic;
using Bentley.GeometryNET;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;

using Bentley.MstnPlatformNET;
using System.Windows.Forms;

namespace CSTools.CesTabs
{
    public class Table1
    {

        public DPoint3d origin;
        public double scale;
        public double angle;
        private TransformInfo transformInfo;
        
        private double UORkoef;

        private DgnModel model;

        private List<DSegment3d> tbLines;

        public string txNa;
        public string txR;
        public string txA1;
        public string txL1;
        public string txA2;
        public string txL2;

        private string NamedGroupName;

        private DgnTextStyle style;

        private double efkoef;

        //textove bloky a ich patern
        TextBlock textBlockPatern;
        TextBlockProperties textBlockProperties;

        ElementPropertiesSetter pSetter;
        TextHandlerBase thb_patern;

        /// <summary>
        /// orgn is in meters and is converted to UORs. Frame offsets are multiplied by efkoef =
        /// UorPerMeter × AnnotationScaleFactor / 1000, so at annotation scale 500 the 30-unit body
        /// is 15 m wide. angl is in degrees and turns the table about the Z axis through origin.
        /// </summary>
        public Table1(string NmdGroupName, DPoint3d orgn, double angl, double scl, string Na, string A1, string L1, string R, string A2, string L2)
        {
            NamedGroupName = NmdGroupName;

            txNa = Na;
            txA1 = A1;
            txL1 = L1;
            txR = R;
            txA2 = A2;
            txL2 = L2;

            model = Session.Instance.GetActiveDgnModel();

            scale = model.GetModelInfo().AnnotationScaleFactor / 1000.0;
            UORkoef = model.GetModelInfo().UorPerMeter;

            origin.X = orgn.X * UORkoef;
            origin.Y = orgn.Y * UORkoef;
            angle = angl;
            
            efkoef = UORkoef * scale;

            Bentley.GeometryNET.DMatrix3d rotmatrix = Bentley.GeometryNET.DMatrix3d.Rotation(
                2, new Bentley.GeometryNET.Angle() { Degrees = angle });
            Bentley.GeometryNET.DTransform3d dTransform = Bentley.GeometryNET.DTransform3d.FromMatrixAndFixedPoint(
                rotmatrix, origin);

            transformInfo = new TransformInfo(dTransform);
            
            tbLines = new List<DSegment3d>();
            // The header runs from x -8 to 8 down to y -7. The body runs from x -15 to 15 down to
            // y -28 in three 7-unit rows, with a split at x 0 in the first and third rows only.
            SetLine(-8.0, 0.0, 8.0, 0.0);
            SetLine(-15.0, -7.0, 15.0, -7.0);
            SetLine(-15.0, -14.0, 15.0, -14.0);
            SetLine(-15.0, -21.0, 15.0, -21.0);
            SetLine(-15.0, -28.0, 15.0, -28.0);

            SetLine(-15.0, -7.0, -15.0, -28.0);
            SetLine(-8.0, 0.0, -8.0, -7.0);
            SetLine(0.0, -7.0, 0.0, -14.0);
            SetLine(0.0, -21.0, 0.0, -28.0);
            SetLine(8.0, 0.0, 8.0, -7.0);
            SetLine(15.0, -7.0, 15.0, -28.0);

        }

        /// <summary>
        /// Stores the segment already scaled and shifted to origin; the rotation is added later,
        /// when the line is drawn.
        /// </summary>
        private void SetLine(double ax, double ay, double bx, double by)   // posuny a zoskalovanie odbasov 
        {
            tbLines.Add(new DSegment3d(ax * efkoef + origin.X, ay * efkoef + origin.Y, bx * efkoef + origin.X, by * efkoef + origin.Y));
        }

        /// <summary>
        /// KresliTexty must run before any SetText, because it builds the text template and setter
        /// that SetText uses.
        /// </summary>
        public void Kresli()
        {
            KresliCiary();
            KresliTexty();
        }

        /// <summary>
        /// One template line carries weight, line style, colour and level and is copied for every
        /// frame segment. Each copy is rotated before it is added, so the stored geometry is
        /// already turned.
        /// </summary>
        private void KresliCiary()
        {
            LineElement patern = new LineElement(model, null, new DSegment3d());
            ElementPropertiesSetter setter = new ElementPropertiesSetter();
            setter.SetColor(3);
            setter.SetWeight(0);
            setter.SetLinestyle(0, null); setter.SetColor(Vars.Instance().tab_color);
            setter.SetLevel(model.GetLevelCache().GetLevelByName(Vars.Instance().tab_level).LevelId);

            setter.Apply(patern);

            

            foreach (DSegment3d seg in tbLines)
            {
                LineElement line = new LineElement(model, patern, seg);
                
                
                line.ApplyTransform(transformInfo);
                line.AddToModel();
                line.AddToNamedGroup(NamedGroupName, "CSTools");
            }
        }

        private void KresliTexty()
        {
            // Starts from the file's active text style settings and switches to the style named by
            // tab_textstyle when the file has one.
            style = DgnTextStyle.GetSettings(model.GetDgnFile());

            TextStyleCollection tsc = model.GetDgnFile().GetTextStyles();

            bool style_found = false;
            foreach (DgnTextStyle sty in tsc)
            {
                string stynam = sty.Name;
                if (stynam == Vars.Instance().tab_textstyle)
                {
                    style = sty;
                    style_found = true;
                    break;
                }
            }
            if (!style_found)
            {
                MessageBox.Show("Požadovaný textový štýl " + Vars.Instance().tab_textstyle + " sa nenanšiel.", "Upozornenie a ukončenie funkcie");
                
            }
            textBlockPatern = new TextBlock(style, model);

            textBlockProperties = new TextBlockProperties(model);
            textBlockProperties.AnnotationScale = 3.0;
            textBlockProperties.ClearAnnotationScale();
            
            textBlockPatern.SetProperties(textBlockProperties);
            textBlockPatern.SetUserOrigin(origin);
            textBlockPatern.AppendText("Template_text");

            thb_patern = TextHandlerBase.CreateElement(null, textBlockPatern);

            pSetter = new ElementPropertiesSetter();
            pSetter.SetColor(Vars.Instance().tab_color);
            pSetter.SetLevel(model.GetLevelCache().GetLevelByName(Vars.Instance().tab_level).LevelId);

            
            pSetter.Apply(thb_patern);

            // Each text sits at the centre of its cell, e.g. the header at (0, -3.5), halfway down
            // the 7-unit header.
            SetText(0.0, -3.5, txNa);
            SetText(-7.5, -10.5, txA1);
            SetText(7.5, -10.5, txL1);
            SetText(0.0, -17.5, txR);
            SetText(-7.5, -24.5, txA2);
            SetText(7.5, -24.5, txL2);
        }

        /// <summary>
        /// The local origin hides the field: it is the cell centre, scaled by efkoef from the table
        /// origin. The new element copies thb_patern and takes colour and level from pSetter.
        /// </summary>
        private void SetText(double x, double y, string text)
        {
            TextBlock tb = new TextBlock(style, model);
            DPoint3d origin = new DPoint3d(this.origin.X + x * efkoef, this.origin.Y + y * efkoef);
            tb.SetUserOrigin(origin);

            tb.AppendText(text);


            TextHandlerBase thb2 = TextHandlerBase.CreateElement(thb_patern, tb);
            pSetter.Apply(thb2);
            thb2.ApplyTransform(transformInfo);
            thb2.AddToModel();

            thb2.AddToNamedGroup(NamedGroupName, "CSTools");
        }

        /// <summary>
        /// Picks the fixed style name when the file has it, else keeps the active settings.
        /// </summary>
        private void NastavTextovyStyl()
        {
            style = DgnTextStyle.GetSettings(model.GetDgnFile());

            foreach (DgnTextStyle sty in model.GetDgnFile().GetTextStyles())
            {
                string stynam = sty.Name;
                if (stynam == "0025 ArialN SS")
                {
                    style = sty;
                    break;
                }
            }
        }
    }
}
