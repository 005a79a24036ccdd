using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Bentley.DgnPlatformNET;
using Bentley.CifNET.GeometryModel.SDK;
using System.Windows.Forms;

namespace CSTools.Common
{
    public class AlignmentsInfo
    {
        public static void Show()
        {
            List<Alignment> allAlignments = AlignmentHelper.GetAlignments();

            if (allAlignments == null)
            {
                throw new Exception(Properties.Resources.Nie_sú_dostupné_žiadne_geometrie ?? "");
            }

            Working wf = new Working();
            wf.Show();

            StringBuilder sb = new StringBuilder();

            List<Alignment> alis = allAlignments.OrderBy(s => s.Name).ToList<Alignment>();

            sb.AppendLine("==========================================================================================");
            sb.AppendLine("                              " + Properties.Resources.Prehľad_geometrií);
            sb.AppendLine("                                     " + Properties.Resources.zoradené_podľa_mena);
            sb.AppendLine(string.Format("                           *** CSTools *** {0} ***", DateTime.Now));
            sb.AppendLine("==========================================================================================");
            sb.AppendLine(Properties.Resources.Dgn_súbor + ": \"" + GG.DgnFile.GetFileName() + "\"");
            sb.AppendLine(string.Format("{0}: {1}", Properties.Resources.Počet_geometrií, alis.Count));


            foreach (var ai in alis)
            {
                sb.AppendLine("");

                sb.AppendLine("==========================================================================================");
                sb.AppendLine(Properties.Resources.Geometria + ": '" + ai.Name + "'");
                sb.AppendLine("==========================================================================================");

                if (ai.ActiveSpeedTable != null)
                {
                    String _section = ai.ActiveSpeedTable.SpeedSections.Count() != 1 ? Properties.Resources.sekciami ?? "" : Properties.Resources.sekciou ?? "";

                    sb.AppendLine(String.Format("{0} {1} {2} {3}:", 
                                  Properties.Resources.Obsahuje_tabuľku_rýchlostí_s, 
                                  ai.ActiveSpeedTable.SpeedSections.Count(),
                                  _section,
                                  Properties.Resources.rýchlostí));

                    sb.AppendLine("..........................................................................................");

                    if (ai.ActiveSpeedTable.SpeedSections.Count() > 0)
                    {
                        sb.Append(string.Format("{0,-25}", Properties.Resources.Počiatočné_staničenie ?? ""));


                        for (int idx = 0; idx < ai.ActiveSpeedTable.SpeedSections.ElementAt(0).DesignSpeeds.Count(); idx++)
                        {
                            String k = string.Format("{0}_{1}", Properties.Resources.Rýchlostná_schéma, idx);

                            sb.Append(string.Format("{0,-25}", k));
                        }
                        sb.AppendLine();

                        foreach (var s in ai.ActiveSpeedTable.SpeedSections)
                        {
                            sb.Append(string.Format("{0,-25}", GG.CvD2S(s.Station,3) + " m"));

                            foreach (var ds in s.DesignSpeeds)
                            {
                                sb.Append(string.Format("{0,-25}", String.Format("Z:{0,3} | K:{1,3} km/h", ds.Start * 3.6, ds.End * 3.6)));
                            }
                            sb.AppendLine();
                        }
                    }
                    sb.AppendLine("..........................................................................................");
                }
                else
                {
                    sb.AppendLine(string.Format("{0}", Properties.Resources.Neobsahuje_tabuľku_rýchlostí ?? ""));
                }


                if (ai.Cants != null && ai.Cants.Count() > 0)
                {
                    sb.AppendLine("");
                    
                    String _pre = ai.Cants.Count() == 1 ? Properties.Resources.prevýšenie ?? "" : Properties.Resources.prevýšenia ?? "";

                    sb.AppendLine(string.Format("{0} {1} {2}:", Properties.Resources.Obsahuje, ai.Cants.Count(), _pre));

                    foreach (Cant c in ai.Cants)
                    {
                        sb.AppendLine("..........................................................................................");
                        sb.AppendLine(Properties.Resources._Prevýšenie + ": " + c.Name);
                        sb.AppendLine(string.Format("EquilibriumConstant={0}, DesignSpeedIndex={1}", c.EquilibriumConstant, c.DesignSpeedIndex));
                    }
                }
                else
                {
                    sb.AppendLine(string.Format("{0}", Properties.Resources.Neobsahuje_prevýšenia ?? ""));
                }
                sb.AppendLine();
            }

            wf.Close();

            GG.NotepadInfo(sb.ToString());
        }
    }
}
