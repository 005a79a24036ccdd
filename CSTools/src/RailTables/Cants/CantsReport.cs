/*
 * Builds a plain-text cant report for one alignment that the user picks. It lists every cant in
 * speed-scheme order, then one row per cant station point with speed, transition length,
 * equilibrium and applied cant, deficiency, radius and two derived constants. Report only starts
 * the pick, and Report0 does the work while a Working form is shown. The finished text is passed
 * to GG.NotepadInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.DgnPlatformNET;
using System.Windows.Forms;
using CSTools.Properties;

namespace CSTools.RailTables.Cants
{
    public class CantsReport
    {
        /// <summary>
        /// Returns as soon as the pick tool is installed, with Report0 passed as the callback that
        /// receives the chosen alignment.
        /// </summary>
        public static void Report()
        {
            PickAlignmentTool.InstallNewInstance(new DelegateAlignmentFu(Report0));
        }

        public static void Report0(Alignment alignment)
        {
            // The Working form stays open for the whole run and is closed in finally, so it also
            // closes on the early return and on any exception.
            Common.Working wf = new Common.Working();
            wf.Show();
            try
            {
                CantMaster cantAndSpeed = new CantMaster(alignment);

                // With no cants there is nothing to tabulate, so the user is told and no report is
                // produced.
                if (cantAndSpeed.cantCount == 0)
                {
                    MessageBox.Show(Properties.Resources.Geometria + " '" + alignment.Name + "' " + Resources.neobsahuje_žiadne_prevýšenia,
                                    Properties.Resources.Upozornenie,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);

                    return;
                }

                RailAliTables t = new RailAliTables(alignment);

                StringBuilder sb = new StringBuilder();

                // Cants are listed by ascending DesignSpeedIndex, so each speed scheme gets its
                // own block in scheme order, whatever order the alignment stores them in.
                List<Cant> csorted = alignment.Cants.OrderBy(s => s.DesignSpeedIndex).ToList<Cant>();
                List<CantStationPoint> cstationPoints = new List<CantStationPoint>();

                String _pre = csorted.Count == 1 ? Properties.Resources.prevýšenie : Properties.Resources.prevýšenia;

                sb.AppendLine("==========================================================================================");
                sb.AppendLine("                         " + Resources.Výpis_prevýšení);
                sb.AppendLine("                         " + Resources.zoradené_podľa_rýchlostnej_schémy);
                sb.AppendLine(String.Format("                   *** CSTools *** {0} ***", DateTime.Now));
                sb.AppendLine("==========================================================================================");
                sb.AppendLine(Properties.Resources.Geometria + ": '" + alignment.Name + "'");
                sb.AppendLine(String.Format("{0} {1} {2}", Properties.Resources.Obsahuje, csorted.Count, _pre));


                foreach (Cant c in csorted)
                {
                    // One list is reused for every cant, so it must be cleared before the next
                    // cant's points are copied in.
                    cstationPoints.Clear();
                    foreach (CantStationPoint stp in c.CantStationPoints)
                    {
                        cstationPoints.Add(stp);
                    }

                    // Sorting by station makes each point's successor the next point along the
                    // alignment, which the length column depends on.
                    List<CantStationPoint> cstationPoints2 = cstationPoints.OrderBy(s => s.Station).ToList<CantStationPoint>();

                    sb.AppendLine("");                    
                    sb.AppendLine(string.Format("Cant Name: {0} / DesignSpeedIndex={1} / EquilibriumConstant={2} / CenterToCenter={3}", 
                                      c.Name, 
                                      c.DesignSpeedIndex, 
                                      GG.CvD2S(c.EquilibriumConstant, 2),
                                      c.CenterToCenter));
                    sb.AppendLine("------------------------------------------------------------------------------------------");
                    sb.AppendLine(string.Format("{0,-20}{1,-20}{2,-20}{3,-20}{4,-20}{5,-20}{6,-20}{7,-20}{8,-20}{9,-20}",
                                               "Transition",
                                               "Station",
                                               "DesignSpeed",
                                               "Length",
                                               "EquiCant",
                                               "ApplCant",
                                               "CantDefi",
                                               "Radius",
                                               "EquiConst",
                                               "ApplConst"
                                               ));

                    for (var i = 0; i < cstationPoints2.Count; ++i)
                    {
                        CantStationPoint stpi = cstationPoints2[i];

                        String transition = String.Format("{0}", stpi.Transition);
                        String station = GG.CvD2S(stpi.Station, 3) + " m";
                        String lengthTransition = "0";
                        // Length runs from this point to the next one, and the last point has no
                        // successor, so it prints 0.
                        if (i < cstationPoints2.Count - 1)
                        {
                            lengthTransition = GG.CvD2S(stpi.GetLength(cstationPoints2[i + 1]), 3) ?? "";
                        }

                        // DesignSpeed is converted from m/s to km/h by the factor 3.6, so 25 m/s
                        // gives 90 km/h. The constants below divide by this km/h value.
                        double _speed = stpi.DesignSpeed * 3.6;

                        String speed = string.Format("{0} km/h", _speed);
                        String appliedCant = GG.CvD2S(stpi.Cant * 1000d, 1) + " mm";
                        String equilibriumCant = GG.CvD2S(stpi.EquilibriumCant * 1000d, 1) + " mm";
                        String cantDeficiency = GG.CvD2S(stpi.CantDeficiency * 1000d, 1) + " mm";
                        String lateralAcceleration = GG.CvD2S(stpi.LateralAcceleration, 3) + " ms-2";
                        String radius = GG.CvD2S(stpi.Radius, 3) + " m";
                        // Constant = cant in metres × radius × 1000 / speed² in km/h, which is
                        // cant in mm × R / V². For example, 0.1 m equilibrium cant, 1000 m radius
                        // and 90 km/h give 100000 / 8100 ≈ 12.35. A design speed of 0 makes this
                        // double division yield infinity or NaN rather than throw.
                        double eqConst = stpi.EquilibriumCant * stpi.Radius * 1000d / (_speed * _speed);
                        String equilibriumConstant = GG.CvD2S(eqConst, 2) ?? "";
                        // Same formula, using the applied cant instead of the equilibrium cant.
                        double eqAppliedConst = stpi.Cant * stpi.Radius * 1000d / (_speed * _speed);
                        String appliedConstant = GG.CvD2S(eqAppliedConst, 2) ?? "";

                        // Every column is left-aligned in a 20-character field to match the header
                        // row, and a longer value pushes the following columns right.
                        sb.AppendLine(string.Format("{0,-20}{1,-20}{2,-20}{3,-20}{4,-20}{5,-20}{6,-20}{7,-20}{8,-20}{9,-20}",
                                                   transition,
                                                   station,
                                                   speed,
                                                   lengthTransition,
                                                   equilibriumCant,
                                                   appliedCant,
                                                   cantDeficiency,
                                                   radius,
                                                   equilibriumConstant,
                                                   appliedConstant));
                    }
                }
                GG.NotepadInfo(sb.ToString());
            }
            catch (Common.CSToolsException)
            {
            }
            finally
            {
                // A CSToolsException is swallowed above because its constructor already logged and
                // showed the message when verbose. Any other exception propagates after this
                // close.
                wf.Close();
            }
        }
    }
}
