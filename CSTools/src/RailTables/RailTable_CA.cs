/*
 * Produces the annotation text for one transition spiral followed by a circular arc, with the
 * spiral at meelements index 0 and the arc at index 1, and optionally draws it. Essential fills
 * static fields with the geometry and, when vertical data is requested, cant values and ramp
 * ratios. GetEscText formats those fields, so its output is valid only right after Essential for
 * the same table. DrawOrPrint runs the two in order, stores the text in table.escText, and returns
 * it as plain text.
 */
using System.Linq;
using Bentley.CifNET.LinearGeometry;
using CSTools.RailTables.Cants;
using CSToolib;
using static CSToolib.Texting;

namespace CSTools.RailTables
{
    public class RailTable_CA
    {
        static Table table;
        static SpeedSchemes speedSchemes;
        static double station;
        static double R, Li, Lk1;
        static string R_, Li_, Lk1_;
        static string medzi1, tend1;
        static double n1;
        static string n1_;
        static double nI1;
        /// <summary>
        /// Projected cant and cant deficiency at the arc station, taken from the first cluster.
        /// </summary>
        static double Dpr,Ipr;
        static double m1;
        static string m_, m1_;
        static double alpha_g;
        static string alpha_g_;

        /// <summary>
        /// Element 1 must be a CircularArc and element 0 a Spiral, or the casts throw. The method
        /// returns false only when vertical data is requested and no cant master exists, and
        /// DrawOrPrint then stops with an exception instead of building the text.
        /// </summary>
        static bool Essential(Table _table)
        {
            table = _table;
            speedSchemes = table.speedSchemes;
            if (speedSchemes.Count == 0)
            {
                Logger.Instance.Write(false, "Create table: can't create '" + table.tableName + "' - no SpeedScheme defined");
            }
            CircularArc arc = (CircularArc)table.meelements[1].element;
            station = table.meelements[1].station;

            R = arc.Radius;
            R_ = GG.CvD2S_(R, 3);
            Li = arc.Length;
            Li_ = GG.CvD2S_(Li, 3);
            Spiral sp1 = (Spiral)table.meelements[0].element;
            Lk1 = sp1.Length;
            Lk1_ = GG.CvD2S_(Lk1, 3);
            // m1 is derived from the spiral length and the radius. m_ and m1_ wrap it in the two
            // label forms, but only m_ is printed.
            m1 = AlignmentHelper.OdsadenieKrOblukaKlotoidy(Lk1, R);
            m_ = N2("; ") + I2N2("m", "=" + GG.CvD2S(m1, 3) + "m");
            m1_ = N2("; ") + I23N2("m", "1", "=" + GG.CvD2S(m1, 3) + "m");

            // Only the spiral and arc sweeps are summed before the conversion to gon.
            alpha_g = System.Math.Abs((sp1.SweepAngle + arc.SweepAngle) * 200 / System.Math.PI);
            alpha_g_ = "; α=" + GG.CvD2S(alpha_g, 6) + "g";
            if (table.VerticalThings)
            {
                if (table.cantMaster == null) { Logger.Instance.Write(false, table.alignName + " - Prevýšenia nie sú k dispozícii"); return false; }
                CantPoint cPoint = table.cantMaster.GetCantPointAtStation(0, station);
                Dpr = cPoint.Proj_cant;
                Ipr = cPoint.Defi_cant;
                // poslaný parameter index (nula) udáva prvú konštrukčnú rýchlosť
                cPoint = table.cantMaster.GetCantPointAtStation(0, table.meelements[0].station);
                // The cant at the spiral start is compared with the cant at the arc.
                double predPoc1 = cPoint.Proj_cant;

                // A nonzero cant at the spiral start adds ",m" to the label subscript, but the
                // printed Lk label here uses plain "k".
                medzi1 = (predPoc1 > 0) ? ",m" : "";

                double Dif1 = System.Math.Abs(Dpr - predPoc1);
                tend1 = (Dpr - predPoc1 > 0) ? "/ " : "\\ ";
                // For example, a 90 m spiral with a cant change of 60 gives n1 = 90000 / 60 =
                // 1500.
                n1 = (Lk1 * 1000 / Dif1);
                n1_ = GG.CvD2S_(n1, 1);
                // Here the deficiency ratio divides by the arc's deficiency Ipr directly, not by a
                // difference between two points.
                nI1 = (Lk1 * 1000 / Ipr);
            }
            return true;
        }
        static string GetEscText(Table table)
        {
            string escText = string.Empty;
            int typ = table.Typ;
            if (typ != 0 && typ != 1) return escText;
            // Type 0 drops the angle and m from the text. Types other than 0 and 1 return empty
            // text.
            if (table.Typ == 0)
            {
                alpha_g_ = "";
                m_ = "";
            }
            UseItalic(table.catq.setts.rlItalic);
            escText = I12N1("R", string.Format("{0}({1})", table.alignment_number, table.arc_number), "=" + R_ + "m") + @"^Br";
            if (table.VerticalThings) escText += I2N2("D", $"={Dpr}mm; ");
            escText += I23N2("L", "i", "=" + Li_ + "m" + alpha_g_) + @"^Br";
            int count = 0;
            foreach (var item in speedSchemes.items)
            {
                if (count++ > 0) escText += "; ";
                escText += I23N2("V", item.NameIndex, "=" + item.GetDesignSpeedAtStation(station).V + "km/h");
            }
            if (speedSchemes.items.Count > 0) escText += @"^Br";
            if (table.VerticalThings)
            {
                count = 0;
                int i = 0; // sposobuje trochu nekonzistentnu indexaciu; pri rychlostných schémach je i clusterov totozne s i rychlostnýcj schém; pri tuneloch je iba jeden cluster inak by sme tu mali podobnú podmienku ako v metóde NarrowTunelClearence (...index... == 0)
                foreach (var speedScheme in speedSchemes.items)
                {
                    if (count++ > 0) escText += "; ";
                    CantPoint cP = table.cantMaster.GetCantPointAtStation(i, station);
                    double Ie = cP.Equi_cant;
                    double Ieif = Ie - Dpr;
                    string zn = "I";
                    if (Ieif < 0)
                    {
                        Ieif *= -1;
                        zn = "E";
                    }
                    escText += I23N2(zn, speedScheme.NameIndex, $"={System.Math.Ceiling(Ieif)}mm");
                    i++;
                }
                escText += @"^Br";
            }
            SpeedScheme speedScheme_last = null;
            if (speedSchemes.items.Count > 0) speedScheme_last = speedSchemes.items.Last();
            // esctext posledné n
            escText += I23N2("L", "k", "=" + Lk1_ + "m");
            // Each scheme adds n1 divided by its speed in km/h. The nI ratio follows only after
            // the last scheme, divided by that scheme's speed.
            if (table.VerticalThings)
            {
                escText += N2("; n =" + n1_);
                foreach (var speedScheme in speedSchemes.items)
                {
                    double vmax = speedScheme.GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
                    escText += N2("=" + GG.CvD2S_(n1 / vmax, 1)) + I23("V", speedScheme.NameIndex);
                    if (speedScheme == speedScheme_last)
                    {
                        escText += I23N2("; n", "I", "=" + GG.CvD2S_(nI1 / vmax, 1)) + I23("V", speedScheme.NameIndex);
                    }
                }
            }
            escText += m_ + @"^Br";
            return escText;
        }
        public static string DrawOrPrint(Table _table, bool draw)
        {
            if (!Essential(_table)) throw new Common.CSToolsException(false, _table.alignName + " - Prevýšenia nie sú k dispozícii");
            table.BegPointIdx = 0;
            // The table ends at the arc, which is element 1.
            table.EndPointIdx = 1;
            table.escText = GetEscText(table);
            if (draw) DrawRailTable.Draw(table);
            return Texting.GetPlainText(table.escText);
        }
    }
}
