/*
 * Builds one curve table beside an alignment and either draws it into the active model or only
 * returns its text. The constructor takes the chord from the first element's start point to the
 * last element's end point. DrawPrint derives the table angle from that chord, places Origin at a
 * side offset, builds a rotation about Origin, and picks the text style and level. DrawTableLines
 * and DrawRoadTableText lay out lines and text in fixed table units around Origin, scale them by
 * EfKoef and turn them with the shared transform. The loop that places the text also fills the
 * returned report, one line per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.MstnPlatformNET;
using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.GeometryNET;
using CSToolib;

namespace CSTools.RoadTables
{
    public class DrawRoadTable
    {
        //Uživateľom nastaviteľný parametre
        private Table table;
        // globálne atribúty
        private LinearPoint linearPoint1;       // Počiatočný bod (objekt)
        private LinearPoint linearPoint2;       // Koncový bod (objekt)

        private const double headerWidht = 16;  // šírka popisnej časti
        private const double rowWidht = 30;     // Šírka riadku
        /// <summary>
        /// Vertical step between element rows: row i spans y from -7 - 7i down to -14 - 7i, right
        /// below the 0..-7 header row.
        /// </summary>
        private const double rowHight = 7;      // Výška riadku;		

        public DPoint3d Origin; // Referenčný bod pre orientáciu aj pre insert text
        public Angle angl;      // Hlavná orientácia celého objektu
        private DgnModel model;

        private double Scale;       // M
        private double UORkoef;     // M   == 100
        private double EfKoef;      // M * 100

        #region pomocné premenné
        /// <summary>
        /// These helpers are set only inside DrawPrint, so DrawTableLines and SetText must not run
        /// before it.
        /// </summary>
        private TransformInfo transformInfo;
        private DgnTextStyle textStyle;
        private LevelId levelId;
        private TextBlock textBlockPatern;
        private TextBlockProperties textBlockProperties;
        private ElementPropertiesSetter pSetter;
        private TextHandlerBase thb_patern;
        #endregion

        /// <summary>
        /// With no elements both chord points stay null, which is why DrawPrint returns before it
        /// uses them.
        /// </summary>
        public DrawRoadTable(Table table)
        {
            this.table = table;

            if (table.meelements.Count > 0)
            {
                linearPoint1 = table.meelements.ElementAt(0).element.StartPoint;
                linearPoint2 = table.meelements.ElementAt(table.meelements.Count - 1).element.EndPoint;
            }

            model = Session.Instance.GetActiveDgnModel();
            Scale = GG.Scale();
            UORkoef = GG.UORkoef();
            EfKoef = GG.EfKoef();

            // This runs on every construction, so creating a table object also turns the
            // annotation scale lock on for the session.
            Locks.AnnotationScaleLockEnabled = true;
        }


        /// <summary>
        /// Výpocet počiatckového bodu
        /// </summary>
        /// <returns></returns>
        private DPoint3d ComputeOrigin()
        {
            // On the left hand the offset is negated so the table lands on the other side of the
            // chord; for example, an offset of 80 becomes -80.
            double offset1 = table.catq.setts.rdOffset;

            if (table.GetHand() == Hand.Left)
                offset1 = offset1 * -1;

            DPoint3d point = AlignmentHelper.OrthoFu(linearPoint1.Coordinates, linearPoint2.Coordinates, offset1);

            // All three coordinates, Z included, are multiplied by UORkoef here; every line and
            // text position is then built as an offset from this point.
            point.X *= UORkoef;
            point.Y *= UORkoef;
            point.Z *= UORkoef;

            return point;
        }

        /// <summary>
        /// Returns the table text and, when draw is true, also writes lines and text to the model;
        /// with draw false nothing is added to the model. An empty element list gives an empty
        /// string.
        /// </summary>
        public string DrawPrint(bool draw)
        {
            if (table.meelements.Count == 0)
                return ("");

            //  Smer osi oblúka α(A)
            angl = new Angle
            {
                Degrees = AlignmentHelper.GetChordDirectionDeg(linearPoint1, linearPoint2)
            };

            // For the right hand the angle turns by 180 degrees, so the table's local +X points
            // against the chord; a chord at 30 degrees gives a table angle of 210 degrees.
            if (table.GetHand() == Hand.Right)
                angl.Degrees += 180;

            // Vypočítame počiatočný bod zvolíme podla Offsetu a tiež pripravíme konvérzny faktor
            Origin = ComputeOrigin();  // Orthogonal projection from the arc direction position on chord line

            // Vytvoríme transform informáciu TI
            DMatrix3d dm = DMatrix3d.Rotation(2, angl);
            // The rotation is about axis index 2, Z, and Origin is its fixed point, so geometry
            // built around Origin turns about Origin and not about the model origin.
            DTransform3d dtt = DTransform3d.FromMatrixAndFixedPoint(dm, Origin);
            transformInfo = new TransformInfo(dtt);

            string txtItemStyleName = Cfgvars.Instance.Cst_rdtab_textstyle;
            textStyle = TextStyleMaster.GetTextStyle(txtItemStyleName);
            // If the configured style name gives null, the active file's default text settings are
            // used, so drawing still goes ahead.
            if (textStyle == null)
            {
                textStyle = DgnTextStyle.GetSettings(Session.Instance.GetActiveDgnModel().GetDgnFile());
                
            }

            // Uchovávame si pre globálne použitie - potrebujeme 
            levelId = GetLevelId();   // Tak isto potrebujeme identifikátor levela.

            // Nakreslime čiary hlavnej tabuľky
            if (draw)  // ak draw potom kreslme (nieje to textový report)
                DrawTableLines();
            // A text tabuľky
            return DrawRoadTableText(draw);
        }

        private DgnTextStyle GetTextStyle()
        {
            DgnTextStyle par = DgnTextStyle.GetSettings(model.GetDgnFile());
            DgnFile df = Session.Instance.GetActiveDgnFile();
            TextStyleCollection tscr = df.GetTextStyles();
            foreach (DgnTextStyle dgnt in tscr)
            {
                if (dgnt.Name == Cfgvars.Instance.Cst_rdtab_textstyle)
                {
                    par = dgnt;
                    return par;
                }
            }
            var libs = new DgnLibIterator(DgnLibSelector.ElementStyles);
            foreach (DgnFile dgnLib in libs)
            {
                tscr = dgnLib.GetTextStyles();
                foreach (DgnTextStyle dgnt in tscr)
                {
                    if (dgnt.Name == Cfgvars.Instance.Cst_rdtab_textstyle)
                    {
                        par = dgnt;
                        par.Add(df);
                        DgnTextStyle.ReplaceSettings(dgnt, model.GetDgnFile());
                        return par;
                    }
                }
            }
            // Textový štýl sa nenašiel
            NotificationManager.OutputMessage(new NotifyMessageDetails(OutputMessagePriority.Warning,
                "Textový štýl sa nenašiel", "Textový štýl " + Cfgvars.Instance.Cst_rdtab_textstyle + " sa nenašiel", 
                NotifyTextAttributes.None, OutputMessageAlert.Balloon));
            return par;
        }

        /// <summary>
        /// Looks up the configured level name in the model's level cache and creates the level when
        /// it is missing. If creation fails, the active level is returned and the table is drawn
        /// there; after a successful creation the cache is written before the new level id is used.
        /// </summary>
        private LevelId GetLevelId()
        {
            //Zistíme Identifikátor levela v dgn súbore koncovom
            FileLevelCache flc = model.GetFileLevelCache();
            //Úroveň taktiež z CFG
            string lname = table.catq.setts.rdLevel;
            LevelHandle lh = flc.GetLevelByName(lname, true);
            if (!lh.IsValid)
            {
                EditLevelHandle elh = flc.CreateLevel(lname);
                if (elh.Status != DgnLevelStatus.Success)
                {
                    return Settings.ActiveLevelId;
                }
                flc.Write();
                lh = elh;
            }
            return lh.LevelId;
        }

        /// <summary>
        /// Collects every segment in table units first, then draws each one as a line copied from a
        /// single template. The header cell spans x -8..8 and y 0..-7, the full table spans x
        /// -15..15, and each element adds one 7-unit row below.
        /// </summary>
        private void DrawTableLines()
        {
            // Postup je len jeden
            // najskôr zistíme koordináty vrcholu objektu aplikácie
            // tie upravíme o počiatočný bod celého objektu
            // a žiada vykresliť do modelu koncového.

            List<DSegment3d> s3d = new List<DSegment3d>();

            // Prvý horný riadok
            s3d.Add(PreciseLine(-8, 0, 8, 0));
            // Prvý ľavý riadok
            s3d.Add(PreciseLine(-8, 0, -8, -rowHight));
            // Pravý stredný
            s3d.Add(PreciseLine(8, 0, 8, -rowHight));

            // Dolný riadok
            s3d.Add(PreciseLine(-15, -rowHight, 15, -rowHight));

            // Druhý a dalšie
            for (int i = 0; i < table.meelements.Count; i++)
            {
                LinearElement le = table.meelements[i].element;

                double leftX = -15;
                double middA = 0;
                double middP = 15;
                // For example, i = 0 gives a row from -7 to -14 and i = 2 gives one from -21 to
                // -28, so the rows stack without gaps.
                double y0 = -rowHight - rowHight * i;
                double y1 = -14 - rowHight * i;

                // Lave bocne
                s3d.Add(PreciseLine(leftX, y0, leftX, y1));
                //mid
                s3d.Add(PreciseLine(leftX, y1, middP, y1));
                // pravá strana
                s3d.Add(PreciseLine(middP, y0, middP, y1));
                //Stredná strana
                if (le is Spiral)
                {
                    // Only spiral rows get a divider at x = 0, because they show A and L side by
                    // side while arc rows show one centred R value.
                    s3d.Add(PreciseLine(middA, y0, middA, y1));
                }
            }

            // Nakeslíme s atribútmi uloženými v indexe 0 poľa tables
            LineElement lel = new LineElement(model, null, new DSegment3d());
            // Colour, weight 0, line style 0 and the level are applied once to the template line;
            // each segment below is created from that template and takes these properties from it.
            ElementPropertiesSetter pSetter = new ElementPropertiesSetter();
            pSetter.SetColor(table.catq.setts.rdColor);
            pSetter.SetWeight(0);
            pSetter.SetLinestyle(0, null);
            pSetter.SetLevel(levelId);


            // Zapíšeme to čo sme pripravili
            pSetter.Apply(lel);
            foreach (DSegment3d dSeg in s3d)
            {
                LineElement el = new LineElement(model, lel, dSeg);

                // Segments are built unrotated around Origin, so the transform has to be applied
                // before AddToModel to turn the table to the chord angle.
                el.ApplyTransform(transformInfo);
                el.AddToModel();
                // When named groups are enabled in the configuration, each line joins one group
                // named after the alignment and one named after the full table name.
                if (Cfgvars.Instance.Cst_rdtab_ngroups)
                {
                    NamedGroups.AddToNamedGroup(el, table.alignName, "RoadTables");
                    NamedGroups.AddToNamedGroup(el, table.fullTableName, "RoadTable");
                }
            }
        }

        /// <summary>
        /// Each value is multiplied by EfKoef and shifted by Origin's X and Y; Origin.Z is not
        /// used. For example, if EfKoef were 100, PreciseLine(-15, -7, 15, -7) would run from
        /// Origin.X - 1500 to Origin.X + 1500 at Origin.Y - 700.
        /// </summary>
        private DSegment3d PreciseLine(double ax, double ay, double bx, double by)
        {
            // prepočet s konštantou Offsetu a priblížime inicializačný bod projekcie
            return new DSegment3d(ax * EfKoef + Origin.X, ay * EfKoef + Origin.Y, bx * EfKoef + Origin.X, by * EfKoef + Origin.Y);
        }

        /// <summary>
        /// Builds one report line for the header and one for each spiral or arc row, and places the
        /// same strings as text when draw is true. It sets thb_patern and pSetter, which SetText
        /// reuses, so it must run before any SetText call.
        /// </summary>
        private string DrawRoadTableText(bool draw)
        {
            StringBuilder sb = new StringBuilder();

            // Používame pôvodný Patern
            textBlockPatern = new TextBlock(textStyle, model);
            textBlockProperties = new TextBlockProperties(model);
            textBlockPatern.SetProperties(textBlockProperties);
            textBlockPatern.SetUserOrigin(Origin);
            textBlockPatern.AppendText("Patern");
            // The pattern element is never added to the model; after it gets the colour and level,
            // SetText creates every text element from it as a template.
            thb_patern = TextHandlerBase.CreateElement(null, textBlockPatern);
            pSetter = new ElementPropertiesSetter();
            pSetter.SetColor(table.catq.setts.rdColor);
            pSetter.SetLevel(levelId);
            pSetter.Apply(thb_patern); // apply properties


            // Popisu numer nastavime popis. Posledny len číslo
            string s = String.Format("{0}", table.table_number);

            // Ak nejaké to je vlastné potom aj s menom funkcie
            if (table.Typ == 1)
                s = String.Format("{0}-{1}", table.alignment.Name, table.table_number);

            // The header text comes first in the report; it is the table number alone, or
            // "name-number" when Typ is 1, and it is centred at y = -3.5, halfway down the header
            // row.
            sb.AppendLine(s);
            // Umiestnime na miesto.
            if (draw)
                SetText(0, -3.5, s);

            // Potom Alfa a L v piatich riadkoch
            for (int i = 0; i < table.meelements.Count; i++)
            {
                LinearElement le0 = table.meelements[i].element;
                // Parameter
                double po1 = -7.5;   // Alfa Ak má oblúk
                // The two cell centres -7.5 and 7.5 lie halfway across the left (-15..0) and right
                // (0..15) halves of a row.
                double po2 = 7.5;    // Lk
                // ry is the middle of row i: i = 0 gives -10.5, between -7 and -14, and i = 1
                // gives -17.5.
                double ry = -rowHight * (1.5 + i);

                // Elements that are neither Spiral nor CircularArc still get a framed row from
                // DrawTableLines, but they get no text here and no report line.
                if (le0 is Spiral)
                {
                    Spiral spi = (Spiral)le0;
                    // Math.Abs keeps only the magnitude of the spiral constant, so the printed A
                    // value never has a minus sign.
                    string txtAli = "A=" + GG.CvD2S(Math.Abs(spi.Constant), 2);
                    sb.Append(txtAli);
                    if (draw)
                        SetText(po1, ry, txtAli);
                    // In the report a spiral row reads "A=... | L=..." on one line, while the
                    // drawing places the two values in separate cells.
                    sb.Append(" | ");
                    string txtLk = "L=" + GG.CvD2S_(spi.Length, 2);
                    sb.AppendLine(txtLk);
                    if (draw)
                        SetText(po2, ry, txtLk);
                }
                else if (le0 is CircularArc)
                {
                    CircularArc ca = (CircularArc)le0;
                    string txtraR = "R=" + GG.CvD2S_(ca.Radius, 2);
                    sb.AppendLine(txtraR);
                    if (draw)
                        SetText(0, ry, txtraR);
                }
            }

            return sb.ToString();
        }
        // Konverzne metódy
        private string ConvertDoubleToString(double d)
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F2}", d);
        }

        /// <summary>
        /// Only X and Y go into the position, scaled and shifted the same way PreciseLine does it.
        /// The element is cloned from the pattern, given the stored properties, turned with the
        /// table transform and then added to the model.
        /// </summary>
        private void SetText(double x, double y, string text)
        {
            // Vlastná metóda generovania textu.!!!!
            TextBlock tbl = new TextBlock(textStyle, model);
            // Namiesto inicializačného bodu definujeme nový point z parametrov
            // tie sú zle lebo sa ukladajú s ohladom na Scale=100 preto sa násobia pomerom 1:100
            // je to EfKoef
            DPoint3d p = new DPoint3d(Origin.X + x * EfKoef, Origin.Y + y * EfKoef);
            tbl.SetUserOrigin(p);
            tbl.AppendText(text);

            TextHandlerBase thbe = TextHandlerBase.CreateElement(thb_patern, tbl);

            //Apply all properties to the text element
            pSetter.Apply(thbe);

            thbe.ApplyTransform(transformInfo); // transform text element
            thbe.AddToModel(); // add element to model

            // Text joins the same two named groups as the lines, so a table's lines and text end
            // up in the same groups.
            if (Cfgvars.Instance.Cst_rdtab_ngroups)
            {
                NamedGroups.AddToNamedGroup(thbe, table.alignName, "RoadTables");
                NamedGroups.AddToNamedGroup(thbe, table.fullTableName, "RoadTable");
            }
        }


    }
}
