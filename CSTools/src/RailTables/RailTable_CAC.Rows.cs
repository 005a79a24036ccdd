/*
 * Builds the text rows for a spiral–arc–spiral table from meelements 0, 1 and 2 and the cant
 * station points of alinodes[1]. Draw passes those rows to RailTableDrawing.
 */
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.GeometryNET;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.CifNET.LinearGeometry;
using CSToolib;


namespace CSTools.RailTables
{
    /// <summary>
    /// Trieda naplni cells pre tabulku RailTable_CAC
    /// </summary>
    public partial class RailTable_CAC
    {
        public static List<string> GetRows(Table table)
        {
            var rows = new List<string>();
            // Element 0 and element 2 must be Spirals and element 1 a CircularArc, or the casts
            // throw InvalidCastException.
            var sp = (Spiral)table.meelements[0].element;
            var arc = (CircularArc)table.meelements[1].element;
            var sp2 = (Spiral)table.meelements[2].element;

            var list = table.alinodes[1].cantStationPoints;
            double R = arc.Radius;
            rows.Add("R=" + GG.CvD2S(R, 3) + "m");
            // With no cant points the warning is both logged and shown, and only the radius row is
            // returned.
            if (list.Count == 0)
            {
                string msg = "Pre oblúk " + table.GetDna() + " v staničení " + GG.CvD2S_(table.alinodes[0].stationing, 4) + "m nie sú definované prevýšenia";
                Logger.Instance.Write(false, msg);
                MessageBox.Show(msg, "Rail Tables", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return rows;
            }
            // Only the first cant point is used. Speed times 3.6 gives km/h; cant and deficiency
            // times 1000 give mm, so 0.12 becomes 120 mm.
            double Vkmh = list[0].DesignSpeed * 3.6;
            string strV = GG.CvD2S(Vkmh, 0);
            double p = list[0].Cant * 1000.0; // mm
            string strp = GG.CvD2S(p, 1);
            double Ideff = list[0].CantDeficiency * 1000.0;
            string strIdef = GG.CvD2S(Ideff, 0);

            double I = p - GG.Pt(R, Vkmh);
            string strI = GG.CvD2S(I, 0);

            string strAlfa = GG.CvD2S(GG.CvRad2Grad(arc.SweepAngle + sp.SweepAngle + sp2.SweepAngle), 6);
            string strDo = GG.CvD2S(arc.Length, 3);

            string strDoo = GG.CvD2S(arc.Length + sp.Length + sp2.Length, 3);

            rows.Add("V=" + strV + "km/h; p=" + strp + "mm;  I=" + strIdef + "mm; alfa=" + strAlfa + "g; do=" + strDo + "m; Do=" + strDoo + "m");

            for (int i = 1; i < table.alinodes[1].cantStationPoints.Count; i++)
            {
                CantStationPoint csp = table.alinodes[1].cantStationPoints[i];
                double Vx = csp.DesignSpeed * 3.6;
            }

            // n is the spiral length in mm divided by cant times speed; for example, 100 m with p
            // = 100 mm at 100 km/h gives n = 10.
            double n = sp.Length * 1000.0 / (p * Vkmh);
            double m = sp2.Length * 1000.0 / (p * Vkmh);

            string strn = GG.CvD2S(n, 2);
            string strm = GG.CvD2S(m, 2);

            string nm = GG.StringMedzilahla(sp) + "klotoida";
            string mn = GG.StringMedzilahla(sp2) + "klotoida";

            // Each spiral row holds n, the long chord lp, the length lo and a label built from the
            // StringMedzilahla prefix plus "klotoida".
            string str1 = "n=" + strn + "; lp=" + GG.CvD2S_(sp.LongChord, 3) + "m; lo=" + GG.CvD2S_(sp.Length, 3) + "m; " + nm;
            string str2 = "n=" + strm + "; lp=" + GG.CvD2S_(sp2.LongChord, 3) + "m; lo=" + GG.CvD2S_(sp2.Length, 3) + "m; " + mn;
            rows.Add(str1);
            rows.Add(str2);
            // On this path four rows are returned: radius, speed and cant, and one row for each
            // spiral.
            return rows;
        }


        /// <summary>
        /// Kresli tabulku v tvare bodových textov - v aktívnom výkrese v sprane informačných tabuliek.
        /// </summary>
        /// <param name="table"></param>
        public static void Draw(Table table)
        {
            // vypocita obsah tabulky - riadky
            List<string> rows = GetRows(table);
            // vykresli tabulku
            RailTableDrawing.Draw(rows, 1, 1, table);
        }
    }
}
