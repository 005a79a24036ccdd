/*
 * Turns every table of catq.aliTables into text, and also into drawing elements when draw is true,
 * by choosing a table class from the table's DNA string and calling its DrawOrPrint. The returned
 * texts are joined, each followed by a blank line. An unknown DNA is logged and reported, and the
 * loop then moves on. Any exception instead discards all text gathered so far, so the caller gets
 * an empty string.
 */
using CSToolib;
using System;
using System.Text;
using System.Windows.Forms;

namespace CSTools.RailTables
{
    public class GenerateRailTables
    {
        public static string DrawOrPrint(Catq catq, bool draw)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                int count = 0;
                foreach (Table table in catq.aliTables.tables)
                {
                    string dna = table.GetTableDna();
                    // Only all-lowercase or all-uppercase DNA matches; a mixed form such as Ca
                    // falls to default.
                    switch (dna)
                    {
                        // PVP, PRP, VRT-P, VRT-Ľ:
                        //  A
                        //  CA
                        //  AC
                        //  CAC
                        // PVP, PRP:
                        //  PAP
                        //  PA
                        //  AP
                        //================================
                        case "a":
                        case "A":
                            sb.AppendLine(RailTable_A.DrawOrPrint(table, draw));
                            count++;
                            break;

                        case "cac":
                        case "CAC":
                            sb.AppendLine(RailTable_CAC.DrawOrPrint(table, draw));
                            count++;
                            break;

                        case "ca":
                        case "CA":
                            sb.AppendLine(RailTable_CA.DrawOrPrint(table, draw));
                            count++;
                            break;

                        case "ac":
                        case "AC":
                            sb.AppendLine(RailTable_AC.DrawOrPrint(table, draw));
                            count++;
                            break;


                        case "pap":
                        case "PAP":
                            sb.AppendLine(RailTable_PAP.DrawOrPrint(table, draw));
                            count++;
                            break;

                        case "ap":
                        case "AP":
                            sb.AppendLine(RailTable_AP.DrawOrPrint(table, draw));
                            count++;
                            break;

                        case "pa":
                        case "PA":
                            sb.AppendLine(RailTable_PA.DrawOrPrint(table, draw));
                            count++;
                            break;

                        // An unsupported table still gets its blank separator line below, with no
                        // text before it.
                        default:

                            string tx = Properties.Resources.Nepodporovaný_druh_železničnej_tabuľky + ": " + dna;
                            Logger.Instance.Write(false, tx);
                            MessageBox.Show(tx, Properties.Resources.Upozornenie ?? "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                    }
                    sb.AppendLine();
                }
            }
            catch (Exception ex)
            {
                // The exception is both logged and shown, here as a warning, unlike the error box
                // used for an unknown DNA.
                Logger.Instance.Write(false, ex.Message);
                MessageBox.Show(ex.Message, Properties.Resources.Upozornenie, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Clearing makes a failure return empty text even when earlier tables were already
                // handled.
                sb.Clear();
            }
            return sb.ToString();
        }
    }
}
