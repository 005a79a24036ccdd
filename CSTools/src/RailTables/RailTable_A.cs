/*
 * Produces the annotation text for a single circular arc with no transitions, taken from
 * table.meelements[0], and optionally draws it. Essential loads the radius, length, turning angle
 * and, when vertical data is requested, the cant into static fields. GetEscText then builds the
 * text from them, so the two must run in that order for the same table.
 */
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using Bentley.GeometryNET;
using CSTools.RailTables.Cants;
using CSToolib;
using static CSToolib.Texting;

namespace CSTools.RailTables
{
    public class RailTable_A
    {
        static Table table;
        static SpeedSchemes speedSchemes;
        static double station;
        static double R, Li;
        static string R_, Li_;
        static double alpha_g;
        static string alpha_g_;
        static double Dpr;

        public static string DrawOrPrint(Table _table, bool draw)
        {
            // Unlike the spiral tables, this ignores Essential's result, because this version
            // returns nothing.
            Essential(_table);
            // Begin and end both point at the only element.
            table.BegPointIdx = 0;
            table.EndPointIdx = 0;
            table.escText = GetEscText(table);
            if (draw) DrawRailTable.Draw(table);
            return CSToolib.Texting.GetPlainText(table.escText);
        }

        static void Essential(Table table)
        {
            RailTable_A.table = table;
            speedSchemes = table.speedSchemes;
            if (speedSchemes.Count == 0)
                Logger.Instance.Write(false, "Create table: can't create '" + table.tableName + "' - no SpeedScheme defined");

            // Element 0 must be a CircularArc, or the cast throws InvalidCastException.
            CircularArc arc = (CircularArc)table.meelements[0].element;
            station = table.meelements[0].station;

            R = arc.Radius;
            R_ = GG.CvD2S_(R, 3);
            Li = arc.Length;
            Li_ = GG.CvD2S_(Li, 3);

            // Radians are converted to gon with 200/π. For example, a sweep of 0.1 rad gives about
            // 6.366198g.
            alpha_g = System.Math.Abs(arc.SweepAngle * 200 / System.Math.PI);
            alpha_g_ = "; α=" + GG.CvD2S(alpha_g, 6) + "g";

            if (table.VerticalThings)
            {
                // The Post approach reads cant just after the station. The value is rounded up, so
                // 75.2 is shown as 76mm.
                Dpr = System.Math.Ceiling(table.cantMaster.GetCantPointAtStation(0, station, CantMaster.ApproachToSingularity.Post).Proj_cant);
            }
        }

        static string GetEscText(Table table)
        {
            string escText = string.Empty;
            int typ = table.Typ;
            // Types 2 and 3 set the side and return only the radius line plus "VRT", skipping
            // speeds and cant.
            if (typ == 2 || typ == 3)
            {
                table.leftRightSide = table.Typ == 2 ? LeftRightSide.left : LeftRightSide.right;
                escText = I12N1("R", string.Format("{0}({1})", table.alignment_number, table.arc_number), "=" + R_ + "m") + @"^Br";
                escText += N2("VRT");
                return escText;
            }
            if (typ != 0 && typ != 1) return escText;
            // Type 0 omits the turning angle. Any type other than 0 to 3 returns empty text.
            if (table.Typ == 0)
            {
                alpha_g_ = "";
            }
            UseItalic(table.catq.setts.rlItalic);
            escText = I12N1("R", string.Format("{0}({1})", table.alignment_number, table.arc_number), "=" + R_ + "m") + @"^Br";
            if (table.VerticalThings) escText += I2N2("D", $"={Dpr}mm; ");
            escText += I23N2("L", "i", "=" + Li_ + "m" + alpha_g_) + @"^Br";
            int count = 0;
            foreach (SpeedScheme item in speedSchemes.items)
            {
                if (count++ > 0) escText += "; ";
                escText += I23N2("V", item.NameIndex, "=" + item.GetDesignSpeedAtStation(station).V + "km/h");
            }
            escText += @"^Br";
            if (table.VerticalThings)
            {
                count = 0;
                int i = 0; // sposobuje trochu nekonzistentnu indexaciu; pri rychlostných schémach je i clusterov totozne s i rychlostnýcj schém; pri tuneloch je iba jeden cluster inak by sme tu mali podobnú podmienku ako v metóde NarrowTunelClearence (...index... == 0)
                foreach (SpeedScheme speedScheme in speedSchemes.items)
                {
                    if (count++ > 0) escText += "; ";
                    // The same Post approach is used here, so the equilibrium cant is taken at the
                    // same point as Dpr.
                    CantPoint cP = table.cantMaster.GetCantPointAtStation(i, station, CantMaster.ApproachToSingularity.Post);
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
            return escText;
        }
    }
}
