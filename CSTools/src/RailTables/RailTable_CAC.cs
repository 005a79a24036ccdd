/*
 * Produces the annotation text for a curve made of a transition spiral, a circular arc and a
 * second spiral, read from table.meelements at indexes 0, 1 and 2, and optionally draws it.
 * DrawOrPrint runs Essential first, which loads geometry and, when vertical data is requested,
 * cant values into static fields. It then picks GetEscTextVRT for table types 2 and 3, or
 * GetEscText otherwise. Both builders read only those fields, so their output is valid just after
 * Essential has run for the same table.
 */
using System.Linq;
using Bentley.CifNET.LinearGeometry;
using CSTools.RailTables.Cants;
using CSToolib;
using Res = CSTools.Properties.Resources;
using static CSToolib.Texting;

namespace CSTools.RailTables
{
    public partial class RailTable_CAC
    {
        /// <summary>
        /// Every field is static and overwritten on each DrawOrPrint call, so values from one table
        /// remain here until the next Essential replaces them.
        /// </summary>
        static Table table;
        static SpeedSchemes speedSchemes;
        /// <summary>
        /// True when both spirals match. The symmetric layout then prints one Lk, one n and one m
        /// instead of a value for each side.
        /// </summary>
        static bool symetria;
        static double station;
        static double R, Li, Lk1, Lk2;
        static string R_, Li_, Lk1_, Lk2_;
        /// <summary>
        /// medzi1 and medzi2 extend the spiral label subscripts when cant is nonzero at the outer
        /// spiral end. tend1 and tend2 hold the direction of the cant change across each spiral.
        /// </summary>
        static string medzi1, tend1, medzi2, tend2;
        /// <summary>
        /// n1 and n2 are cant ramp ratios and nI1 and nI2 are deficiency ramp ratios for each
        /// spiral. Dpr and Ipr are the cant and deficiency at the arc station.
        /// </summary>
        static double n1, n2, nI1, nI2, Dpr, Ipr;
        static string n1_, n2_;
        static double m1, m2;
        static string m_, m1_, m2_;
        static double alpha_g;
        static string alpha_g_;

        public static string DrawOrPrint(Table _table, bool draw)
        {
            if (!Essential(_table)) throw new Common.CSToolsException(false, _table.alignName + " - Prevýšenia nie sú k dispozícii");
            // The table starts at the first spiral and ends at the second, with the arc as the
            // middle element.
            table.BegPointIdx = 0;
            table.EndPointIdx = 2;
            table.MiddleElementIdx = 1;

            // Type 2 is the left-side VRT layout and type 3 the right-side one. Every other type
            // goes through GetEscText, which returns empty text unless the type is 0 or 1.
            if (table.Typ == 2 || table.Typ == 3)
            {
                table.leftRightSide = table.Typ == 2 ? LeftRightSide.left : LeftRightSide.right;
                table.escText = GetEscTextVRT(table);
            }
            else table.escText = GetEscText(table);

            if (draw) DrawRailTable.Draw(table);
            return Texting.GetPlainText(table.escText);
        }

        /// <summary>
        /// Element 1 must be a CircularArc and elements 0 and 2 must be Spirals, or the casts throw
        /// InvalidCastException. The method returns false only when vertical data is requested and
        /// there is no cant master. After logging that no speed scheme exists, it continues anyway.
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
            Spiral sp2 = (Spiral)table.meelements[2].element;
            Lk1 = sp1.Length;
            Lk1_ = GG.CvD2S_(Lk1, 3);
            Lk2 = sp2.Length;
            Lk2_ = GG.CvD2S_(Lk2, 3);
            // Both the lengths and the spiral constants must agree within the Thresholds tolerance
            // for the curve to count as symmetric.
            symetria = Thresholds.AreLengthsSame(Lk1, Lk2) && Thresholds.AreLengthsSame(sp1.Constant, sp2.Constant);
            tend1 = tend2 = medzi1 = medzi2 = "";
            // m1 and m2 come from each spiral's length and the arc radius. m_ is used by the
            // symmetric layout, and m1_ and m2_ by the two-sided layout.
            m1 = AlignmentHelper.OdsadenieKrOblukaKlotoidy(Lk1, R);
            m2 = AlignmentHelper.OdsadenieKrOblukaKlotoidy(Lk2, R);
            m_ = N2("; ") + I2N2("m", "=" + GG.CvD2S(m1, 3) + "m");
            m1_ = N2("; ") + I23N2("m", "1", "=" + GG.CvD2S(m1, 3) + "m");
            m2_ = N2("; ") + I23N2("m", "2", "=" + GG.CvD2S(m2, 3) + "m");

            // The summed sweep of all three elements is converted from radians to gon, where 200/π
            // gon equals one radian. For example, a total sweep of π/2 gives 100g. Abs drops the
            // sign that depends on turn direction.
            alpha_g = System.Math.Abs((sp1.SweepAngle + arc.SweepAngle + sp2.SweepAngle) * 200 / System.Math.PI);
            alpha_g_ = "; α=" + GG.CvD2S(alpha_g, 6) + "g";
            if (table.VerticalThings)
            {
                if (table.cantMaster == null)
                {
                    Logger.Instance.Write(false, table.alignName + " - Prevýšenia nie sú k dispozícii");
                    return false;
                }
                // Index 0 selects the first cluster. Proj_cant and Defi_cant at the arc station
                // are the reference values that both spiral ends are compared against.
                CantPoint cPoint = table.cantMaster.GetCantPointAtStation(0, station);
                Dpr = cPoint.Proj_cant;
                Ipr = cPoint.Defi_cant;
                // poslaný parameter index (nula) udáva prvú konštrukčnú rýchlosť
                cPoint = table.cantMaster.GetCantPointAtStation(0, table.meelements[0].station);
                double predPoc1 = cPoint.Proj_cant;
                double predInik1 = cPoint.Defi_cant;
                // When the cant at the spiral's outer end is above zero, ",m" is appended to the
                // spiral label subscript, so "k1" becomes "k,m1".
                medzi1 = (predPoc1 > 0) ? ",m" : "";
                // The second comparison point is the end of the second spiral, which is its start
                // station plus its length.
                cPoint = table.cantMaster.GetCantPointAtStation(0, table.meelements[2].station + sp2.Length);
                double predPoc2 = cPoint.Proj_cant;
                double predInik2 = cPoint.Defi_cant;
                medzi2 = (predPoc2 > 0) ? ",m" : "";
                double Dif1 = System.Math.Abs(Dpr - predPoc1);
                double Dif2 = System.Math.Abs(Dpr - predPoc2);
                double Iif1 = System.Math.Abs(Ipr - predInik1);
                double Iif2 = System.Math.Abs(Ipr - predInik2);
                // The two symbols are swapped for the second spiral because that spiral is passed
                // in the opposite direction relative to the arc.
                tend1 = (Dpr - predPoc1 > 0) ? "/ " : "\\ ";
                tend2 = (Dpr - predPoc2 > 0) ? "\\ " : "/ ";
                // The spiral length in metres times 1000, divided by the cant change, gives the
                // ramp ratio 1:n. For example, Lk1 = 100 m and a change of 100 gives n1 = 1000.
                n1 = (Lk1 * 1000 / Dif1);
                n1_ = GG.CvD2S_(n1, 1);
                n2 = (Lk2 * 1000 / Dif2);
                n2_ = GG.CvD2S_(n2, 1);
                
                // The same ratio, computed from the change in cant deficiency instead of cant.
                nI1 = (Lk1 * 1000 / Iif1);
                nI2 = (Lk2 * 1000 / Iif2);
            }
            return true;
        }

        /// <summary>
        /// Schemes 0, 1 and 2 are read by position, so at least three speed schemes must exist, or
        /// ElementAt throws. Without vertical data, only the radius and the spiral and arc lengths
        /// are produced.
        /// </summary>
        static string GetEscTextVRT(Table table)
        {
            string escText = string.Empty;
            // This overwrites the shared symetria using lengths only, so the spiral constants
            // checked in Essential have no effect here.
            symetria = Thresholds.AreLengthsSame(Lk1, Lk2);
            UseItalic(false);
            escText = N121("R", string.Format("{0}({1})", table.alignment_number, table.arc_number), "=" + R_ + "m") + @"^Br";
            if (!table.VerticalThings)
            {
                if (symetria)
                    escText += N232("L", "k", "=" + Lk1_ + "m; ") + N232("L", "i", "=" + Li_ + "m") + @"^Br";
                else
                    escText += N232("L", "k1", "=" + Lk1_ + "m; ") + N232("L", "k2", "=" + Lk2_ + "m; ") + N232("L", "i", "=" + Li_ + "m") + @"^Br";
                return escText;
            }
            // designSpeed.Start times 3.6 gives km/h, so 25 becomes 90 km/h.
            double vmax = speedSchemes.items.ElementAt(0).GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
            string vmaxS = speedSchemes.items.ElementAt(0).GetDesignSpeedAtStation(station).V;
            Bentley.CifNET.GeometryModel.SDK.CantStationPoint cantStationPoint = table.cantMaster.GetCantStationPointForSpeedSchemeAtStation(0, station);
            // Cant times 1000 is rounded up, while deficiency is rounded to the nearest value. For
            // example, 0.0751 gives Dv = 76. The product is first rounded to 0.001 mm, so binary
            // noise such as 120.00000000000001 stays 120.
            double Dv = System.Math.Ceiling(System.Math.Round(cantStationPoint.Cant * 1000, 3));
            double Iv = System.Math.Round(cantStationPoint.CantDeficiency * 1000, 0);

            // These are ramp values for scheme 0 at element 0 (the first spiral) and element 2
            // (the second spiral). Each is also printed divided by vmax, as a multiple of V.
            double nDvL = GG.Get_nD(table, 0, 0);
            string nDvLs = GG.CvD2S_(nDvL, 1);
            string nDvLvs = GG.CvD2S_(nDvL / vmax, 1);
            double nIvL = GG.Get_nI(table, 0, 0);
            string nIvLvs = GG.CvD2S_(nIvL / vmax, 1);

            double nDvP = GG.Get_nD(table, 0, 2);
            string nDvPs = GG.CvD2S_(nDvP, 1);
            string nDvPvs = GG.CvD2S_(nDvP / vmax, 1);
            double nIvP = GG.Get_nI(table, 0, 2);
            string nIvPvs = GG.CvD2S_(nIvP / vmax, 1);

            // The same quantities are computed for scheme 2, which fill the block headed
            // Res.Výhľad.
            double vmax1 = speedSchemes.items.ElementAt(2).GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
            string vmaxS1 = speedSchemes.items.ElementAt(2).GetDesignSpeedAtStation(station).V;
            cantStationPoint = table.cantMaster.GetCantStationPointForSpeedSchemeAtStation(2, station);
            double Dv1 = System.Math.Ceiling(System.Math.Round(cantStationPoint.Cant * 1000, 3));
            double Iv1 = System.Math.Round(cantStationPoint.CantDeficiency * 1000, 0);

            double nDvLp = GG.Get_nD(table, 2, 0);
            string nDvLps = GG.CvD2S_(nDvLp, 1);
            string nDvLpvs = GG.CvD2S_(nDvLp / vmax1, 1);
            double nIvLp = GG.Get_nI(table, 2, 0);
            string nIvLpvs = GG.CvD2S_(nIvLp / vmax1, 1);

            double nDvPp = GG.Get_nD(table, 2, 2);
            string nDvPps = GG.CvD2S_(nDvPp, 1);
            string nDvPpvs = GG.CvD2S_(nDvPp / vmax1, 1);
            double nIvPp = GG.Get_nI(table, 2, 2);
            string nIvPpvs = GG.CvD2S_(nIvPp / vmax1, 1);

            // Scheme 1 supplies V_pom. Its equilibrium cant times 1000, minus Dv or Dv1, gives the
            // V_pom figure printed after each block.
            string vmaxS2 = speedSchemes.items.ElementAt(1).GetDesignSpeedAtStation(station).V;
            cantStationPoint = table.cantMaster.GetCantStationPointForSpeedSchemeAtStation(1, station);
            double Iv2 = cantStationPoint.EquilibriumCant * 1000 - Dv;
            double Iv3 = cantStationPoint.EquilibriumCant * 1000 - Dv1;

            escText += I2N2("D", $"={Dv}mm; ");
            // In the asymmetric case, each spiral carries its own medzi marker before its side
            // number.
            if (symetria) escText += N232("L", "k" + medzi1, "=" + Lk1_ + "m; ");
            else escText += N232("L", "k" + medzi1 + "1", "=" + Lk1_ + "m; ") + N232("L", "k" + medzi2 + "2", "=" + Lk2_ + "m; ");
            escText += N232("L", "i", "=" + Li_ + "m") + @"^Br";
            escText += N2("V=" + vmaxS + "km/h; " + GG.IE(Iv) + "=" + GG.IEAbs(Iv) + "; ");
            if (symetria) escText += N2("n =" + nDvLvs + "V=" + nDvLs + "; ") + N232("n", "I", "=" + nIvLvs + "V") + @"^Br";
            else
            {
                escText += N232("n", "1", "=" + nDvLvs + "V=" + nDvLs + "; ") + N232("n", "I1", "=" + nIvLvs + "V; ");
                escText += N232("n", "2", "=" + nDvPvs + "V=" + nDvPs + "; ") + N232("n", "I2", "=" + nIvPvs + "V") + @"^Br";
            }
            escText += N232("V", "pom", "=" + vmaxS2 + "km/h; ") + N232(GG.IE(Iv2), "pom", "=" + GG.IEAbs(Iv2) + "mm") + @"^Br^Br";
            escText += N2($"{Res.Výhľad}: D={Dv1}mm") + @"^Br";
            escText += N2("V=" + vmaxS1 + "km/h; " + GG.IE(Iv1) + "=" + GG.IEAbs(Iv1) + "; ");
            if (symetria) escText += N2("n =" + nDvLpvs + "V =" + nDvLps + "; ") + N232("n", "I", " =" + nIvLpvs + "V") + @" ^Br";
            else
            {
                escText += N232("n", "1", "=" + nDvLpvs + "V=" + nDvLps + "; ") + N232("n", "I1", "=" + nIvLpvs + "V; ");
                escText += N232("n", "2", "=" + nDvPpvs + "V=" + nDvPps + "; ") + N232("n", "I2", "=" + nIvPpvs + "V") + @"^Br";
            }
            escText += N232("V", "pom", "=" + vmaxS2 + "km/h; ") + N232(GG.IE(Iv3), "pom", "=" + GG.IEAbs(Iv3) + "mm");
            return escText;
        }

        /// <summary>
        /// Builds the standard layout, but only for types 0 and 1. Type 0 omits the turning angle
        /// and every m offset. Blanking those static strings lasts only until the next Essential,
        /// which rebuilds them.
        /// </summary>
        static string GetEscText(Table table)
        {
            string escText = string.Empty;
            int typ = table.Typ;
            if (typ != 0 && typ != 1) return escText;
            if (table.Typ == 0)
            {
                alpha_g_ = "";
                m_ = ""; m1_ = ""; m2_ = "";
            }
            UseItalic(table.catq.setts.rlItalic);
            escText = I12N1("R", string.Format("{0}({1})", table.alignment_number, table.arc_number), "=" + R_ + "m") + @"^Br";
            // Dpr is printed unrounded here, unlike the rounded cant in the single-arc table.
            if (table.VerticalThings) escText += I2N2("D", $"={Dpr}mm; ");
            escText += I23N2("L", "i", "=" + Li_ + "m" + alpha_g_) + @"^Br";
            int count = 0;
            // Design speeds of every scheme at the arc station are joined by "; " on one line.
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
            // The deficiency ratio is printed only once, after the value for the last scheme, and
            // is divided by that scheme's speed.
            SpeedScheme speedScheme_last = null;
            if (speedSchemes.items.Count > 0) speedScheme_last = speedSchemes.items.Last();
            // esctext posledné n
            if (symetria)
            {
                escText += I23N2("L", "k", "=" + Lk1_ + "m");
                if (table.VerticalThings)
                {
                    escText += N2("; n =" + n1_);
                    foreach (var speedScheme in speedSchemes.items)
                    {
                        double vmax = speedScheme.GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
                        // Each scheme adds n divided by its speed in km/h. For example, n1 = 1000
                        // at 100 km/h prints 10 followed by that scheme's V label.
                        escText += N2("=" + GG.CvD2S_(n1 / vmax, 1)) + I23("V", speedScheme.NameIndex);
                        if (speedScheme == speedScheme_last)
                        {
                            escText += I23N2("; n", "I", "=" + GG.CvD2S_(nI1 / vmax, 1)) + I23("V", speedScheme.NameIndex);
                        }
                    }
                }
                escText += m_ + @"^Br";
            }
            else
            {
                // The asymmetric layout gives each spiral its own row, with its own n, nI and m
                // values.
                escText += I23N2("L", "k" + medzi1 + "1", "=" + Lk1_ + "m");
                if (table.VerticalThings)
                {
                    escText += N2("; ") + I23N2("n", "1", "=" + n1_);
                    foreach (var speedScheme in speedSchemes.items)
                    {
                        double vmax = speedScheme.GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
                        escText += N2("=" + GG.CvD2S_(n1 / vmax, 1)) + I23("V", speedScheme.NameIndex);
                        if (speedScheme == speedScheme_last)
                        {
                            escText += I23N2("; n", "I1", "=" + GG.CvD2S_(nI1 / vmax, 1)) + I23("V", speedScheme.NameIndex);
                        }
                    }
                }
                escText += m1_ + @"^Br";
                escText += I23N2("L", "k" + medzi2 + "2", "=" + Lk2_ + "m");
                if (table.VerticalThings)
                {
                    escText += N2("; ") + I23N2("n", "2", "=" + n2_);
                    foreach (var speedScheme in speedSchemes.items)
                    {
                        double vmax = speedScheme.GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
                        escText += N2("=" + GG.CvD2S_(n2 / vmax, 1)) + I23("V", speedScheme.NameIndex);
                        if (speedScheme == speedScheme_last)
                        {
                            escText += I23N2("; n", "I2", "=" + GG.CvD2S_(nI2 / vmax, 1)) + I23("V", speedScheme.NameIndex);
                        }
                    }
                }
                escText += m2_ + @"^Br";
            }
            return escText;
        }
    }
}
