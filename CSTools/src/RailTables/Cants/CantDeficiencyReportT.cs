/*
 * Builds a fixed-width text report that compares applied cant with equilibrium cant under every
 * speed scheme of a picked alignment, and shows it through GG.NotepadInfo. Report installs the
 * picking tool, and Report0 receives the alignment, builds a CantMaster and stops with a message
 * when no cant belongs to any scheme. Report0 then walks the alignment nodes in order. At a
 * singular node it writes two rows, one just before and one just after the node, so that curvature
 * and equilibrium cant on both sides show. Applied cant is read once from scheme 0, and each
 * scheme adds its own speed, equilibrium cant and deficiency columns.
 */
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using CSTools.Common;
using CSTools.Properties;
using System;
using System.Text;
using System.Windows.Forms;

namespace CSTools.RailTables.Cants
{
    public class CantDeficiencyReportT
    {
        public static void Report()
        {
            PickAlignmentTool.InstallNewInstance(new DelegateAlignmentFu(Report0));
        }

        public static void Report0(Alignment alignment)
        {
            CantMaster cantMaster = new CantMaster(alignment);
            // cantCount only counts cants whose DesignSpeedIndex matches an existing scheme index,
            // so an alignment whose cants all have out-of-range indexes also ends here.
            if (cantMaster.cantCount == 0)
            {
                MessageBox.Show(Properties.Resources.Geometria + " '" + alignment.Name + "' " + Resources.neobsahuje_žiadne_prevýšenia, Properties.Resources.Upozornenie, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The progress window is closed again just before the finished text is shown, or when
            // building the rows fails.
            Common.Working working = new Common.Working();
            working.Show();

            StringBuilder sb = new StringBuilder();

            // Picks the singular or plural resource word for the scheme count.
            string schemes_word = cantMaster.speedSchemes.Count == 1 ? Resources.rýchlostnú_schému : Resources.rýchlostné_schémy;
            sb.AppendLine("==========================================================================================");
            sb.AppendLine("                         " + Resources.Výpis_prevýšení);
            sb.AppendLine("                         " + Resources.Porovnanie_nedostatkov_prevýšení);
            sb.AppendLine($"                   *** CSTools *** {DateTime.Now} ***");
            sb.AppendLine("==========================================================================================");
            sb.AppendLine(Properties.Resources.Geometria + ": '" + alignment.Name + "'");
            sb.AppendLine($"{Properties.Resources.Obsahuje} {cantMaster.speedSchemes.Count} {schemes_word}");
            sb.AppendLine("");
            string head2 = "-------------------------------------------------------------------------------------------";

            // The 90 spaces sit above the six 15-wide fixed columns, then the first scheme gets an
            // extra 15-wide name over ApplCant, then three names per scheme; with two schemes the
            // line spans 90 + 15 + 45 + 45 characters.
            sb.Append(String.Format("{0,-90}", ""));
            for (int i = 0; i < cantMaster.speedSchemes.Count; i++)
            {
                SpeedScheme oneOfSpeedSchemes = cantMaster.speedSchemes.items[i];

                if (i == 0)
                    sb.Append(String.Format("{0,-15}", oneOfSpeedSchemes.Name));
                sb.Append(String.Format("{0,-15}{1,-15}{2,-15}", oneOfSpeedSchemes.Name, oneOfSpeedSchemes.Name, oneOfSpeedSchemes.Name));
            }

            sb.AppendLine();
            sb.Append(String.Format("{0,-15}{1,-15}{2,-15}{3,-15}{4,-15}{5,-15}", "Station", "PointType", "Singularity", "Aproach", "Distance", "Radius"));

            for (int i = 0; i < cantMaster.speedSchemes.Count; i++)
            {
                SpeedScheme oneOfSpeedSchemes = cantMaster.speedSchemes.items[i];
                if (i == 0)
                    sb.Append(String.Format("{0,-15}", "ApplCant"));
                sb.Append(String.Format("{0,-15}", "DesiSpeed"));
                sb.Append(String.Format("{0,-15}", "EquiCant"));
                sb.Append(String.Format("{0,-15}", "DefiCant"));
                // The rule line grows by 45 dashes per scheme, one for each of the three 15-wide
                // scheme columns.
                head2 = head2 + "---------------------------------------------";
            }

            sb.AppendLine();
            sb.AppendLine(head2);

            try
            {
                int node = 0;
                foreach (AlignmentNode alignmentNode in cantMaster.alignmentNodes)
                {
                    // One row per node normally; at a singular node two rows, the first sampled Ante
                    // and the second Post.
                    int middle_count = 1;
                    var approachToSingularity = CantMaster.ApproachToSingularity.Medias;
                    AlignmentHelper.Singularity singularity = AlignmentHelper.GetPointSingularityAtDistance(alignment, alignmentNode.Station);
                    if (singularity == AlignmentHelper.Singularity.Yes)
                    {
                        middle_count = 2;
                        approachToSingularity = CantMaster.ApproachToSingularity.Ante;
                    }

                    for (int approach = 0; approach < middle_count; approach++)
                    {
                        if (approach == 1)
                            approachToSingularity = CantMaster.ApproachToSingularity.Post;

                        CantPoint cantPoint;

                        // Scheme 0 supplies the station, point type, radius and applied cant shared by
                        // the whole row; this call throws if no cant of scheme 0 covers the station.
                        cantPoint = cantMaster.GetCantPointAtStation(0, alignmentNode.Station, approachToSingularity);
                        string stationing_String = ($"{GG.CvD2S(cantPoint.Station, 3)} m");
                        // The Post row of a singular node leaves the station blank so the pair reads
                        // as one node.
                        if (approach == 1)
                            stationing_String = "";


                        string pointType_String = cantPoint.PointType ?? "";


                        double distanceToPredecessor_Double = 0.0;
                        double applied_cant = cantPoint.Proj_cant;
                        // node is counted in step with the foreach, so alignmentNodes[node] is the
                        // current node; the first node gets distance 0.
                        if (node > 0)
                            distanceToPredecessor_Double = cantMaster.alignmentNodes[node].Station - cantMaster.alignmentNodes[node - 1].Station;

                        string distanceToPredecessor_String = (GG.CvD2S(distanceToPredecessor_Double, 3) ?? "");

                        // Radius is |1/curvature|, so a curvature of -0.002 prints 500 m; curvature is
                        // sampled with the approach offset, so Ante and Post rows can show different
                        // radii.
                        string radius_String = cantPoint.Curvature == 0 ? "∞" : $"{GG.CvD2S_(Math.Abs(1 / cantPoint.Curvature), 3)} m";

                        sb.Append(String.Format("{0,-15}{1,-15}{2,-15}{3,-15}{4,-15}{5,-15}", stationing_String, pointType_String, singularity, approachToSingularity, distanceToPredecessor_String, radius_String));

                        for (int sc = 0; sc < cantMaster.speedSchemes.Count; sc++)
                        {

                            // Recomputed per scheme because speed, and with it equilibrium cant,
                            // depend on the scheme, while applied cant stays the scheme 0 value.
                            cantPoint = cantMaster.GetCantPointAtStation(sc, alignmentNode.Station, approachToSingularity);
                            string applied = GG.CvD2S(applied_cant, 0) + " mm";
                            string proj_speed_String = GG.CvD2S_(cantPoint.Speed, 1) + " km/h";
                            string equi_cant_String = GG.CvD2S(cantPoint.Equi_cant, 0) + " mm";

                            var defi_cant = cantPoint.Equi_cant - applied_cant;
                            string defi_cant_String = $"I={GG.CvD2S(defi_cant, 0)} mm";
                            if (defi_cant < 0)
                                defi_cant_String = $"E={GG.CvD2S(-defi_cant, 0)} mm";

                            // The ApplCant value is printed once, before the first scheme's columns,
                            // matching the header.
                            if (sc == 0)
                                sb.Append(String.Format("{0,-15}{1,-15}{2,-15}{3,-15}", applied, proj_speed_String, equi_cant_String, defi_cant_String));
                            else
                                sb.Append(String.Format("{0,-15}{1,-15}{2,-15}", proj_speed_String, equi_cant_String, defi_cant_String));
                        }

                        sb.AppendLine();
                    }
                    node++;
                }
            }
            finally
            {
                working.Close();
            }

            GG.NotepadInfo(sb.ToString());
        }
    }
}
