/*
 * Four static label builders, one per element layout (arc then spiral, arc with a clothoid
 * transition, spiral then arc, spiral–arc–spiral), read the geometry of a Table and compose an
 * escaped label string. Every class runs in the same order. DrawOrPrint calls Essential, which
 * fills the class's static fields from the table's elements, its speed schemes and, when vertical
 * data is wanted, its cant source. GetEscText then reads those fields to build the label rows, and
 * the result is stored on the table, drawn on request and returned as plain text. The classes
 * differ in where the arc and spirals sit in meelements, which station they sample, which shift
 * helper they call and, for three elements, whether both spirals share one row.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Bentley.GeometryNET;

namespace CSTools.RailTables {
    /// <summary>
    /// RAIL tables as described by Slovak guideline ŽSR S10/5
    /// </summary>
    public class RailTable_AP {
        /// <summary>
        /// Static state shared by every call on this class. Essential overwrites these fields from
        /// the current table and GetEscText reads them, so the two must run in that order for the
        /// same table.
        /// </summary>
        static Table table;
        static SpeedSchemes speedSchemes;


        /// <summary>
        /// Station at which cant points and design speeds are sampled. In this class it is the
        /// station recorded for meelements[1], the spiral.
        /// </summary>
        static double station;
        static double R; static string R_;
        static double Li; static string Li_;
        static double Lp1; static string Lp1_;
        static string medzi1, tend1;
        static double n1; static string n1_;
        static double nI1;
        static double Dpr;
        static double Ipr;
        static double m1; static string m_;
        static double alpha_g; static string alpha_g_;


        /// <summary>
        /// Casts meelements[0] to a circular arc and meelements[1] to a spiral, so the casts throw
        /// if the table holds other element types. It then fills radius, lengths, shift, total
        /// angle and, optionally, cant values. It returns false only when vertical data is
        /// requested without a cant source; an empty speed-scheme list is merely logged and
        /// processing goes on.
        /// </summary>
        static bool Essential(Table _table) {
            table = _table;
            speedSchemes = table.speedSchemes;
            if (speedSchemes.Count == 0)
                CSToolib.Logger.Instance.Write(false, "Create table: can't create '" + table.tableName + "' - no SpeedScheme defined");

            var arc = (Bentley.CifNET.LinearGeometry.CircularArc)(table.meelements[0].element);
            var sp1 = (Bentley.CifNET.LinearGeometry.Spiral)(table.meelements[1].element);
            station = table.meelements[1].station;
            // The ?? keeps each text field non-null if the call returns null, so later
            // concatenation never sees null.
            R = arc.Radius; R_ = GG.CvD2S_(R, 3)??"";
            Li = arc.Length; Li_ = GG.CvD2S_(Li, 3)??"";
            Lp1 = sp1.Length; Lp1_ = GG.CvD2S_(Lp1, 3) ?? "";
            // Shift from transition length and radius via OdsadenieKrOblukaKubickejParaboly. m_
            // holds the finished label piece, which GetEscText blanks when Typ is 0.
            m1 = AlignmentHelper.OdsadenieKrOblukaKubickejParaboly(Lp1, R);
            m_ = CSToolib.Texting.N2("; ") + CSToolib.Texting.I2N2("m", "=" + GG.CvD2S(m1, 3) + "m; kubická parabola");
            // Both sweep angles in radians are summed and converted to gon (200 gon = π rad), made
            // positive so left and right curves read alike. For example, 0.3 + 0.2 rad gives 0.5 ×
            // 200 / π ≈ 31.830989 g.
            alpha_g = Math.Abs((sp1.SweepAngle + arc.SweepAngle) * 200 / Math.PI);
            alpha_g_ = "; α=" + GG.CvD2S(alpha_g, 6) + "g";

            if (table.VerticalThings) {

                // No cant values can be read without a cant source, so this case is logged and
                // Essential returns false before any cant field is set.
                if (table.cantMaster == null) {
                    CSToolib.Logger.Instance.Write(false, table.alignName + " - Prevýšenia nie sú k dispozícii");
                    return false;
                }

                // Projected cant Dpr and the Defi_cant value Ipr are read at the label station,
                // always with 0 as the first argument.
                var cPoint = table.cantMaster.GetCantPointAtStation(0, station);
                Dpr = cPoint.Proj_cant;
                Ipr = cPoint.Defi_cant;
                // Projected cant at the far end of the spiral, the reference against which the
                // cant change D is measured.
                var predPoc1 = table.cantMaster.GetCantPointAtStation(0, table.meelements[1].station + sp1.Length).Proj_cant;
                // medzi1 is ",m" only when the reference cant is positive, otherwise empty.
                medzi1 = predPoc1 > 0.0 ? ",m" : "";
                var D = Math.Abs(Dpr - predPoc1);
                // tend1 records the direction: "/ " when the cant rises from the reference to Dpr,
                // "\\ " when it falls or stays equal.
                tend1 = Dpr - predPoc1 > 0.0 ? "/ " : "\\ ";
                // Gradient: transition length in metres times 1000 over the cant change D, which
                // the label shows in mm, so both terms are in mm. For example, Lp1 = 60 m and D =
                // 120 mm give n1 = 60000 / 120 = 500.
                n1 = Lp1 * 1000.0 / D; n1_ = GG.CvD2S_(n1, 1)??"";
                // Same ratio taken against Ipr. For example, Lp1 = 60 m and Ipr = 80 mm give nI1 =
                // 750, which GetEscText later divides by speed.
                nI1 = Lp1 * 1000.0 / Ipr;
            }
            return true;
        }


        /// <summary>
        /// Builds the escaped label from the static fields. The parameter shadows the static table
        /// field, but DrawOrPrint passes the same object. Any Typ other than 0 or 1 reaches default
        /// and returns an empty string.
        /// </summary>
        static string GetEscText(Table table) {

            var escText = string.Empty;
            switch (table.Typ) {
                // Typ 0 blanks the angle and shift pieces, then jumps into case 1 so the rest of
                // the label is the same. Essential rebuilds both strings on every DrawOrPrint, so
                // the blanking does not carry into the next call.
                case 0: alpha_g_ = ""; m_ = ""; goto case 1;
                case 1:
                    CSToolib.Texting.UseItalic(table.catq.setts.rlItalic);
                    // Radius row: R is indexed by alignment and arc number. For example, alignment
                    // 2 and arc 5 give the index "2(5)".
                    escText = (CSToolib.Texting.I12N1("R", string.Format("{0}({1})", table.alignment_number, table.arc_number), "=" + R_ + "m"))
                                + "^Br";
                    // Cant D leads the arc-length row only when vertical data is included. Its
                    // trailing "; " separates it from the L_i entry.
                    if (table.VerticalThings)
                        escText += (CSToolib.Texting.I2N2("D", string.Format("={0}mm; ", Dpr)));
                    escText = escText + (CSToolib.Texting.I23N2("L", "i", "=" + Li_ + "m" + alpha_g_)) + "^Br";


                    // Speed row: one V entry per scheme at the label station, joined by "; " after
                    // the first.
                    var i = 0; foreach (var speedScheme in speedSchemes.items) {
                        if (i++ > 0) escText += "; ";
                        escText += CSToolib.Texting.I23N2("V", speedScheme.NameIndex ?? "", "=" + speedScheme.GetDesignSpeedAtStation(station).V + "km/h");
                    }
                    // The row marker is added only when at least one scheme produced an entry.
                    if (speedSchemes.items.Count > 0) escText += "^Br";

                    if (table.VerticalThings) {
                        i = 0;
                        // Cant-difference row. index advances in step with the scheme order, so the
                        // n-th scheme is paired with the cant point requested with index n,
                        // whereas Essential always uses 0.
                        var index = 0; foreach (var speedScheme in speedSchemes.items) {
                            if (i++ > 0) escText += "; ";
                            var cP = table.cantMaster.GetCantPointAtStation(index, station);
                            var Erov = cP.Equi_cant;
                            // Equilibrium cant minus projected cant. For example, 142.3 − 100 =
                            // 42.3 is rounded up and written as I=43mm.
                            var Dpot = Erov - Dpr;

                            var zn = "I";
                            // A negative difference is made positive and labelled E instead. For
                            // example, 80 − 100 gives E=20mm.
                            if (Dpot < 0) { Dpot *= -1; zn = "E"; }
                            escText += CSToolib.Texting.I23N2(zn, speedScheme.NameIndex ?? "", string.Format("={0}mm", Math.Ceiling(Dpot)));
                            index++;
                        }
                        escText += "^Br";
                    }


                    // Kept so the nI entry is written once, after the gradient of the final
                    // scheme.
                    SpeedScheme lastSpeedScheme = null; if (speedSchemes.items.Count > 0)
                        lastSpeedScheme = speedSchemes.items.Last();

                    escText += CSToolib.Texting.I23N2("L", "p", "=" + Lp1_ + "m");
                    if (table.VerticalThings) {

                        // The overall gradient comes first, followed by one n/V value per scheme.
                        escText += CSToolib.Texting.N2("; n =" + n1_);

                        foreach (var speedScheme2 in speedSchemes.items) {
                            // designSpeed.Start times 3.6, the m/s to km/h factor. For example,
                            // Start = 25 gives V = 90, and n1 = 500 gives n/V = 500 / 90 ≈ 5.6.
                            var V = speedScheme2.GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
                            escText = escText + CSToolib.Texting.N2("=" + GG.CvD2S_(n1 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex ?? "");
                            // Reference comparison, so only the final scheme appends nI/V using
                            // the same V. With nI1 = 750 and V = 90 it shows 8.3.
                            if (speedScheme2 == lastSpeedScheme)
                                escText = escText + CSToolib.Texting.I23N2("; n", "I", "=" + GG.CvD2S_(nI1 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex ?? "");
                        }

                    }
                    // The shift piece closes the transition row. For Typ 0 it is empty, so only
                    // the row marker is added.
                    escText = escText + m_ + "^Br";
                    goto default;
                default:
                    break;
            }
            return escText;
        }


        /// <summary>
        /// Public entry point. It fills the static fields, sets the element span, builds and stores
        /// escText on the table, draws when draw is true and returns the plain-text form of the
        /// same label.
        /// </summary>
        public static string DrawOrPrint(Table _table, bool draw) {
            if (!Essential(_table)) throw new Common.CSToolsException(false, _table.alignName + " - Prevýšenia nie sú k dispozícii");

            // Span is the first and last element index of this two-element layout, set before the
            // table reaches DrawRailTable.Draw.
            table.BegPointIdx = 0;
            table.EndPointIdx = 1;

            table.escText = GetEscText(table);

            if (draw)
                DrawRailTable.Draw(table);

            // Returned whether or not the label was drawn.
            return CSToolib.Texting.GetPlainText(table.escText);
        }



    }

    /// <summary>
    /// RAIL tables as described by Slovak guideline ŽSR S10/5
    /// </summary>
    public partial class RailTable_AC {
        /// <summary>
        /// Same shared static state as the other builders, filled by this class's Essential and
        /// read by its GetEscText.
        /// </summary>
        static Table table;
        static SpeedSchemes speedSchemes;


        static double station;
        static double R; static string R_;
        static double Li; static string Li_;
        static double Lk1; static string Lk1_;
        static string medzi1, tend1;
        static double n1; static string n1_;
        static double nI1;
        static double Dpr;
        static double Ipr;
        static double m1; static string m_, m1_;
        static double alpha_g; static string alpha_g_;


        /// <summary>
        /// Same steps as the arc-then-spiral builder, but the shift comes from
        /// OdsadenieKrOblukaKlotoidy and the transition is labelled with subscript k.
        /// </summary>
        static bool Essential(Table _table) {
            table = _table;
            speedSchemes = table.speedSchemes;
            if (speedSchemes.Count == 0)
                CSToolib.Logger.Instance.Write(false, "Create table: can't create '" + table.tableName + "' - no SpeedScheme defined");

            var arc = (Bentley.CifNET.LinearGeometry.CircularArc)(table.meelements[0].element);
            var sp1 = (Bentley.CifNET.LinearGeometry.Spiral)(table.meelements[1].element);
            // Label station here is that of meelements[0], the arc, so speeds and cant are sampled
            // there; the cant reference is the far end of the spiral.
            station = table.meelements[0].station;
            R = arc.Radius; R_ = GG.CvD2S_(R, 3)??"";
            Li = arc.Length; Li_ = GG.CvD2S_(Li, 3)??"";
            Lk1 = sp1.Length; Lk1_ = GG.CvD2S_(Lk1, 3) ?? "";
            // Shift from the clothoid length and the arc radius. m_ carries no parabola note in
            // this class.
            m1 = AlignmentHelper.OdsadenieKrOblukaKlotoidy(Lk1, R);
            m_ = CSToolib.Texting.N2("; ") + CSToolib.Texting.I2N2("m", "=" + GG.CvD2S(m1, 3) + "m");
            // Shift piece with subscript 1, built from the same m1 value as m_.
            m1_ = CSToolib.Texting.N2("; ") + CSToolib.Texting.I23N2("m", "1", "=" + GG.CvD2S(m1, 3) + "m");
            // Total angle in gon from both sweep angles, as in the other builders.
            alpha_g = Math.Abs((sp1.SweepAngle + arc.SweepAngle) * 200 / Math.PI);
            alpha_g_ = "; α=" + GG.CvD2S(alpha_g, 6) + "g";

            if (table.VerticalThings) {

                if (table.cantMaster == null) {
                    CSToolib.Logger.Instance.Write(false, table.alignName + " - Prevýšenia nie sú k dispozícii");
                    return false;
                }

                var cPoint = table.cantMaster.GetCantPointAtStation(0, station);
                Dpr = cPoint.Proj_cant;
                Ipr = cPoint.Defi_cant;
                var predPoc1 = table.cantMaster.GetCantPointAtStation(0, table.meelements[1].station + sp1.Length).Proj_cant;
                medzi1 = predPoc1 > 0.0 ? ",m" : "";
                var D = Math.Abs(Dpr - predPoc1);
                tend1 = Dpr - predPoc1 > 0.0 ? "/ " : "\\ ";
                // Gradient from the clothoid length over the absolute cant change, both in mm.
                n1 = Lk1 * 1000.0 / D; n1_ = GG.CvD2S_(n1, 1)??"";
                nI1 = Lk1 * 1000.0 / Ipr;
            }
            return true;
        }


        static string GetEscText(Table table) {

            var escText = string.Empty;
            switch (table.Typ) {
                // Typ 0 blanks only alpha_g_ and m_ before falling into case 1.
                case 0: alpha_g_ = ""; m_ = ""; goto case 1;
                case 1:
                    CSToolib.Texting.UseItalic(table.catq.setts.rlItalic);
                    escText = (CSToolib.Texting.I12N1("R", string.Format("{0}({1})", table.alignment_number, table.arc_number), "=" + R_ + "m"))
                                + "^Br";
                    if (table.VerticalThings)
                        escText += (CSToolib.Texting.I2N2("D", string.Format("={0}mm; ", Dpr)));
                    escText = escText + (CSToolib.Texting.I23N2("L", "i", "=" + Li_ + "m" + alpha_g_)) + "^Br";

                    var i = 0; foreach (var speedScheme in speedSchemes.items) {
                        if (i++ > 0) escText += "; ";
                        escText += CSToolib.Texting.I23N2("V", speedScheme.NameIndex ?? "", "=" + speedScheme.GetDesignSpeedAtStation(station).V + "km/h");
                    }
                    if (speedSchemes.items.Count > 0) escText += "^Br";


                    if (table.VerticalThings) {
                        i = 0;
                        var index = 0; foreach (var speedScheme in speedSchemes.items) {
                            if (i++ > 0) escText += "; ";
                            // Cant point requested with the scheme's position in the list as
                            // index.
                            var cP = table.cantMaster.GetCantPointAtStation(index, station);
                            var Erov = cP.Equi_cant;
                            var Dpot = Erov - Dpr;

                            var zn = "I";
                            if (Dpot < 0) { Dpot *= -1; zn = "E"; }
                            escText += CSToolib.Texting.I23N2(zn, speedScheme.NameIndex ?? "", string.Format("={0}mm", Math.Ceiling(Dpot)));
                            index++;
                        }
                        escText += "^Br";
                    }


                    SpeedScheme lastSpeedScheme = null; if (speedSchemes.items.Count > 0)
                        lastSpeedScheme = speedSchemes.items.Last();

                    // Transition row with subscript k for the clothoid length.
                    escText += CSToolib.Texting.I23N2("L", "k", "=" + Lk1_ + "m");
                    if (table.VerticalThings) {

                        escText += CSToolib.Texting.N2("; n =" + n1_);
                        foreach (var speedScheme2 in speedSchemes.items) {
                            // Scheme start speed converted to km/h for the n/V values.
                            var V = speedScheme2.GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
                            escText = escText + CSToolib.Texting.N2("=" + GG.CvD2S_(n1 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex ?? "");
                            if (speedScheme2 == lastSpeedScheme)
                                escText = escText + CSToolib.Texting.I23N2("; n", "I", "=" + GG.CvD2S_(nI1 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex ?? "");
                        }

                    }
                    // m_ ends the row; m1_ is not appended here.
                    escText = escText + m_ + "^Br";
                    goto default;
                default:
                    break;
            }
            return escText;
        }


        /// <summary>
        /// Same entry flow as the other builders; the span again runs from element 0 to 1.
        /// </summary>
        public static string DrawOrPrint(Table _table, bool draw) {
            if (!Essential(_table)) throw new Common.CSToolsException(false, _table.alignName + " - Prevýšenia nie sú k dispozícii");

            table.BegPointIdx = 0;
            table.EndPointIdx = 1;

            table.escText = GetEscText(table);

            if (draw)
                DrawRailTable.Draw(table);

            return CSToolib.Texting.GetPlainText(table.escText);
        }



    }


    /// <summary>
    /// RAIL tables as described by Slovak guideline ŽSR S10/5
    /// </summary>
    public class RailTable_PA {
        /// <summary>
        /// Static state for the spiral-then-arc layout, refreshed by Essential on each DrawOrPrint.
        /// </summary>
        static Table table;
        static SpeedSchemes speedSchemes;


        static double station;
        static double R; static string R_;
        static double Li; static string Li_;
        static double Lp1; static string Lp1_;
        static string medzi1, tend1;
        static double n1; static string n1_;
        static double nI1;
        static double Dpr;
        static double Ipr;
        static double m1; static string m_;
        static double alpha_g; static string alpha_g_;


        /// <summary>
        /// Element order is reversed compared with the arc-first builders: meelements[0] is the
        /// spiral and meelements[1] the arc.
        /// </summary>
        static bool Essential(Table _table) {
            table = _table;
            speedSchemes = table.speedSchemes;
            if (speedSchemes.Count == 0)
                CSToolib.Logger.Instance.Write(false, "Create table: can't create '" + table.tableName + "' - no SpeedScheme defined");

            // Casts throw unless meelements[1] is a circular arc and meelements[0] a spiral.
            var arc = (Bentley.CifNET.LinearGeometry.CircularArc)(table.meelements[1].element);
            var sp1 = (Bentley.CifNET.LinearGeometry.Spiral)(table.meelements[0].element);
            // Label station is that of the arc, while the cant reference below is read at the
            // spiral's station. D is therefore the change between those two stations.
            station = table.meelements[1].station;
            R = arc.Radius; R_ = GG.CvD2S_(R, 3)??"";
            Li = arc.Length; Li_ = GG.CvD2S_(Li, 3)??"";
            Lp1 = sp1.Length; Lp1_ = GG.CvD2S_(Lp1, 3) ?? "";
            m1 = AlignmentHelper.OdsadenieKrOblukaKubickejParaboly(Lp1, R);
            // Here the shift label includes the kubická parabola note.
            m_ = CSToolib.Texting.N2("; ") + CSToolib.Texting.I2N2("m", "=" + GG.CvD2S(m1, 3) + "m; kubická parabola");
            alpha_g = Math.Abs((sp1.SweepAngle + arc.SweepAngle) * 200 / Math.PI);
            alpha_g_ = "; α=" + GG.CvD2S(alpha_g, 6) + "g";

            if (table.VerticalThings) {

                if (table.cantMaster == null) {
                    CSToolib.Logger.Instance.Write(false, table.alignName + " - Prevýšenia nie sú k dispozícii");
                    return false;
                }

                var cPoint = table.cantMaster.GetCantPointAtStation(0, station);
                Dpr = cPoint.Proj_cant;
                Ipr = cPoint.Defi_cant;
                var predPoc1 = table.cantMaster.GetCantPointAtStation(0, table.meelements[0].station).Proj_cant;
                medzi1 = predPoc1 > 0.0 ? ",m" : "";
                var D = Math.Abs(Dpr - predPoc1);
                tend1 = Dpr - predPoc1 > 0.0 ? "/ " : "\\ ";
                // For example, Lp1 = 50 m and D = 100 mm give n1 = 500.
                n1 = Lp1 * 1000.0 / D; n1_ = GG.CvD2S_(n1, 1)??""; 
                nI1 = Lp1 * 1000.0 / Ipr; 
            }
            return true;
        }


        static string GetEscText(Table table) {

            var escText = string.Empty;
            switch (table.Typ) {
                // Typ 0 drops the angle and shift pieces, then continues with the common rows.
                case 0: alpha_g_ = ""; m_ = ""; goto case 1;
                case 1:
                    CSToolib.Texting.UseItalic(table.catq.setts.rlItalic);
                    escText = (CSToolib.Texting.I12N1("R", string.Format("{0}({1})", table.alignment_number, table.arc_number), "=" + R_ + "m"))
                                + "^Br";
                    if (table.VerticalThings)
                        escText += (CSToolib.Texting.I2N2("D", string.Format("={0}mm; ", Dpr)));
                    escText = escText + (CSToolib.Texting.I23N2("L", "i", "=" + Li_ + "m" + alpha_g_)) + "^Br";


                    var i = 0; foreach (var speedScheme in speedSchemes.items) {
                        if (i++ > 0) escText += "; ";
                        escText += CSToolib.Texting.I23N2("V", speedScheme.NameIndex??"", "=" + speedScheme.GetDesignSpeedAtStation(station).V + "km/h");
                    }
                    if (speedSchemes.items.Count > 0) escText += "^Br";


                    if (table.VerticalThings) {
                        i = 0;
                        // index picks the cant point for each scheme in list order.
                        var index = 0; foreach (var speedScheme in speedSchemes.items) {
                            if (i++ > 0) escText += "; ";
                            var cP = table.cantMaster.GetCantPointAtStation(index, station);
                            var Erov = cP.Equi_cant;
                            var Dpot = Erov - Dpr;

                            var zn = "I";
                            if (Dpot < 0) { Dpot *= -1; zn = "E"; }
                            escText += CSToolib.Texting.I23N2(zn, speedScheme.NameIndex??"", string.Format("={0}mm", Math.Ceiling(Dpot)));
                            index++;
                        }
                        escText += "^Br";
                    }



                    SpeedScheme lastSpeedScheme = null; if (speedSchemes.items.Count > 0)
                        lastSpeedScheme = speedSchemes.items.Last();

                    // Transition row with subscript p for the leading spiral.
                    escText += CSToolib.Texting.I23N2("L", "p", "=" + Lp1_ + "m");
                    if (table.VerticalThings) {

                        escText += CSToolib.Texting.N2("; n =" + n1_);

                        foreach (var speedScheme2 in speedSchemes.items) {
                            var V = speedScheme2.GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
                            escText = escText + CSToolib.Texting.N2("=" + GG.CvD2S_(n1 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex??"");
                            if (speedScheme2 == lastSpeedScheme)
                                escText = escText + CSToolib.Texting.I23N2("; n", "I", "=" + GG.CvD2S_(nI1 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex??"");
                        }

                    }
                    escText = escText + m_ + "^Br";
                    goto default;
                default:
                    break;
            }
            return escText;
        }


        /// <summary>
        /// Same entry flow; the span again runs from element 0 to 1.
        /// </summary>
        public static string DrawOrPrint(Table _table, bool draw) {
            if (!Essential(_table)) throw new Common.CSToolsException(false, _table.alignName + " - Prevýšenia nie sú k dispozícii");

            table.BegPointIdx = 0;
            table.EndPointIdx = 1;

            table.escText = GetEscText(table);

            if (draw)
                DrawRailTable.Draw(table);

            return CSToolib.Texting.GetPlainText(table.escText);
        }
    }





    /// <summary>
    /// RAIL tables as described by Slovak guideline ŽSR S10/5
    /// </summary>
    public partial class RailTable_PAP {
        static Table table;
        static SpeedSchemes speedSchemes;
        /// <summary>
        /// True when both spirals match in length and in Constant, as judged by
        /// Thresholds.AreLengthsSame. It decides between one shared transition row and two separate
        /// ones.
        /// </summary>
        static bool symetria;


        static double station;
        static double R; static string R_;
        static double Li; static string Li_;
        static double Lp1; static string Lp1_;
        static string medzi1, tend1;
        /// <summary>
        /// Length, label text and direction fields for the second spiral.
        /// </summary>
        static double Lp2; static string Lp2_;
        static string medzi2, tend2;
        static double n1; static string n1_;
        static double n2; static string n2_;
        static double nI1;
        static double nI2;
        static double Dpr;
        static double Ipr;
        static double m1, m2; static string m_, m1_, m2_;
        static double alpha_g; static string alpha_g_;


        /// <summary>
        /// Expects spiral, arc, spiral at meelements[0] to [2]; the casts throw for any other
        /// layout. The sweep angles of all three elements add into alpha_g.
        /// </summary>
        static bool Essential(Table _table) {
            table = _table;
            speedSchemes = table.speedSchemes;
            if (speedSchemes.Count == 0)
                CSToolib.Logger.Instance.Write(false, "Create table: can't create '" + table.tableName + "' - no SpeedScheme defined");

            var arc = (Bentley.CifNET.LinearGeometry.CircularArc)(table.meelements[1].element);
            var sp1 = (Bentley.CifNET.LinearGeometry.Spiral)(table.meelements[0].element);
            var sp2 = (Bentley.CifNET.LinearGeometry.Spiral)(table.meelements[2].element);
            station = table.meelements[1].station;
            R = arc.Radius; R_ = GG.CvD2S_(R, 3)??"";
            Li = arc.Length; Li_ = GG.CvD2S_(Li, 3)??"";
            Lp1 = sp1.Length; Lp1_ = GG.CvD2S_(Lp1, 3) ?? "";
            Lp2 = sp2.Length; Lp2_ = GG.CvD2S_(Lp2, 3) ?? "";
            symetria = Thresholds.AreLengthsSame(Lp1, Lp2) && Thresholds.AreLengthsSame(sp1.Constant, sp2.Constant);
            // Directions and markers are cleared first so they stay empty when no cant is
            // requested.
            tend1 = tend2 = medzi1 = medzi2 = "";

            m1 = AlignmentHelper.OdsadenieKrOblukaKubickejParaboly(Lp1, R);
            // Each spiral gets its own shift from its length and the shared radius, so equal
            // lengths give equal m1 and m2.
            m2 = AlignmentHelper.OdsadenieKrOblukaKubickejParaboly(Lp2, R);
            // m_, without a subscript, is used in the symmetric row; m1_ and m2_ are used in the
            // separate rows.
            m_ = CSToolib.Texting.N2("; ") + CSToolib.Texting.I2N2("m", "=" + GG.CvD2S(m1, 3) + "m");
            m1_ = CSToolib.Texting.N2("; ") + CSToolib.Texting.I23N2("m", "1", "=" + GG.CvD2S(m1, 3) + "m; kubická parabola");
            m2_ = CSToolib.Texting.N2("; ") + CSToolib.Texting.I23N2("m", "2", "=" + GG.CvD2S(m2, 3) + "m; kubická parabola");
            alpha_g = Math.Abs((sp1.SweepAngle + arc.SweepAngle + sp2.SweepAngle) * 200 / Math.PI);
            alpha_g_ = "; α=" + GG.CvD2S(alpha_g, 6) + "g";


            if (table.VerticalThings) {
                if (table.cantMaster == null) {
                    CSToolib.Logger.Instance.Write(false, table.alignName + " - Prevýšenia nie sú k dispozícii");
                    return false;
                }
                
                var cPoint = table.cantMaster.GetCantPointAtStation(0, station);
                Dpr = cPoint.Proj_cant;
                Ipr = cPoint.Defi_cant;
                var predPoc1 = table.cantMaster.GetCantPointAtStation(0, table.meelements[0].station).Proj_cant;
                medzi1 = predPoc1 > 0.0 ? ",m" : "";
                // Second reference cant, taken at the end of the second spiral: its station plus
                // its length.
                var predPoc2 = table.cantMaster.GetCantPointAtStation(0, table.meelements[2].station + sp2.Length).Proj_cant;
                medzi2 = predPoc2 > 0.0 ? ",m" : "";
                var D = Math.Abs(Dpr - predPoc1);
                var D2 = Math.Abs(Dpr - predPoc2);
                tend1 = Dpr - predPoc1 > 0.0 ? "/ " : "\\ ";
                // tend2 mirrors tend1. A cant higher on the arc than at the far end gives "\\ ",
                // because the cant falls when leaving the arc.
                tend2 = Dpr - predPoc2 > 0.0 ? "\\ " : "/ ";
                n1 = Lp1 * 1000.0 / D; n1_ = GG.CvD2S_(n1, 1)??"";
                // Each gradient uses its own spiral length and cant change. For example, Lp2 = 80
                // m and D2 = 120 mm give n2 ≈ 666.7.
                n2 = Lp2 * 1000.0 / D2; n2_ = GG.CvD2S_(n2, 1)??"";
                nI1 = Lp1 * 1000.0 / Ipr;
                // Both nI values share the single Ipr read at the arc station.
                nI2 = Lp2 * 1000.0 / Ipr;
            }
            return true;
        }


        static string GetEscText(Table table) {

            var escText = string.Empty;
            switch (table.Typ) {
                // Typ 0 also blanks m1_ and m2_, since the asymmetric branch appends those instead
                // of m_.
                case 0: alpha_g_ = ""; m_ = ""; m1_ = ""; m2_ = ""; goto case 1;
                case 1:
                    CSToolib.Texting.UseItalic(table.catq.setts.rlItalic);
                    escText = (CSToolib.Texting.I12N1("R", string.Format("{0}({1})", table.alignment_number, table.arc_number), "=" + R_ + "m"))
                                + "^Br";
                    if (table.VerticalThings)
                        escText += (CSToolib.Texting.I2N2("D", string.Format("={0}mm; ", Dpr)));
                    escText = escText + (CSToolib.Texting.I23N2("L", "i", "=" + Li_ + "m" + alpha_g_)) + "^Br";


                    var i = 0; foreach (var speedScheme in speedSchemes.items) {
                        if (i++ > 0) escText += "; ";
                        escText += CSToolib.Texting.I23N2("V", speedScheme.NameIndex ?? "", "=" + speedScheme.GetDesignSpeedAtStation(station).V + "km/h");
                    }
                    if (speedSchemes.items.Count > 0) escText += "^Br";


                    if (table.VerticalThings) {
                        i = 0;
                        var index = 0; foreach (var speedScheme in speedSchemes.items) {
                            if (i++ > 0) escText += "; ";
                            var cP = table.cantMaster.GetCantPointAtStation(index, station);
                            var Erov = cP.Equi_cant;
                            var Dpot = Erov - Dpr;

                            var zn = "I";
                            if (Dpot < 0) { Dpot *= -1; zn = "E"; }
                            escText += CSToolib.Texting.I23N2(zn, speedScheme.NameIndex ?? "", string.Format("={0}mm", Math.Ceiling(Dpot)));
                            index++;
                        }
                        escText += "^Br";
                    }


                    SpeedScheme lastSpeedScheme = null; if (speedSchemes.items.Count > 0)
                        lastSpeedScheme = speedSchemes.items.Last();

                    // Symmetric case: one transition row with plain subscripts, taking its values
                    // from the first spiral only.
                    if (symetria) {
                        escText += CSToolib.Texting.I23N2("L", "p", "=" + Lp1_ + "m");
                        if (table.VerticalThings) {

                            escText += CSToolib.Texting.N2("; n =" + n1_);

                            foreach (var speedScheme2 in speedSchemes.items) {
                                var V = speedScheme2.GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
                                escText = escText + CSToolib.Texting.N2("=" + GG.CvD2S_(n1 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex??"");
                                if (speedScheme2 == lastSpeedScheme)
                                    escText = escText + CSToolib.Texting.I23N2("; n", "I", "=" + GG.CvD2S_(nI1 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex??"");
                            }

                        }
                        escText = escText + m_ + "^Br";
                    }
                    else {
                        // Asymmetric case: the subscript joins p, medzi1 and 1. This gives "p,m1"
                        // when the cant at meelements[0].station is positive, otherwise "p1".
                        escText += CSToolib.Texting.I23N2("L", "p" + medzi1 + "1", "=" + Lp1_ + "m");
                        if (table.VerticalThings) {
                            escText = escText + CSToolib.Texting.N2("; ") + CSToolib.Texting.I23N2("n", "1", "=" + n1_);

                            foreach (var speedScheme2 in speedSchemes.items) {
                                
                                var V = speedScheme2.GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
                                escText = escText + CSToolib.Texting.N2("=" + GG.CvD2S_(n1 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex??"");
                                if (speedScheme2 == lastSpeedScheme) {
                                    // nI/V for the first spiral, added only after the final
                                    // scheme.
                                    escText = escText + CSToolib.Texting.I23N2("; n", "I1", "=" + GG.CvD2S_(nI1 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex??"");
                                }

                            }

                        }
                        escText = escText + m1_ + "^Br";
                        // The second row mirrors the first, using medzi2, n2, nI2 and m2_.
                        escText += CSToolib.Texting.I23N2("L", "p" + medzi2 + "2", "=" + Lp2_ + "m");
                        if (table.VerticalThings) {
                            escText = escText + CSToolib.Texting.N2("; ") + CSToolib.Texting.I23N2("n", "2", "=" + n2_);

                            foreach (var speedScheme2 in speedSchemes.items) {

                                var V = speedScheme2.GetDesignSpeedAtStation(station).designSpeed.Start * 3.6;
                                escText = escText + CSToolib.Texting.N2("=" + GG.CvD2S_(n2 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex??"");
                                if (speedScheme2 == lastSpeedScheme)
                                    escText = escText + CSToolib.Texting.I23N2("; n", "I2", "=" + GG.CvD2S_(nI2 / V, 1)) + CSToolib.Texting.I23("V", speedScheme2.NameIndex??"");
                            }

                        }
                        escText = escText + m2_ + "^Br";
                    }
                    goto default;
                default:
                    break;
            }
            return escText;
        }


        /// <summary>
        /// Same entry flow as the two-element builders.
        /// </summary>
        public static string DrawOrPrint(Table _table, bool draw) {
            if (!Essential(_table)) throw new Common.CSToolsException(false, _table.alignName + " - Prevýšenia nie sú k dispozícii");

            table.BegPointIdx = 0;
            // The span covers all three elements, so EndPointIdx is 2.
            table.EndPointIdx = 2;

            table.escText = GetEscText(table);

            if (draw)
                DrawRailTable.Draw(table);

            return CSToolib.Texting.GetPlainText(table.escText);
        }
    }
}
