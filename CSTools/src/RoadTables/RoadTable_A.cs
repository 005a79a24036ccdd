/*
 * Handles a table with a single arc. Essential stores the table and the arc's radius and length in
 * static fields, GetEscText turns them into an escaped label for Typ 0 or 1, and Draw runs both,
 * draws the full table if asked and returns the label as plain text. Each Draw call overwrites the
 * static fields.
 */
using CSToolib;
using Bentley.CifNET.LinearGeometry;
using Bentley.GeometryNET;
using Bentley.DgnPlatformNET;

namespace CSTools.RoadTables
{
    public class RoadTable_A
    {
        static Table table;

        static double R;
        static string R_;

        static double Li;
        static string Li_;

        static void Essential(Table table)
        {
            RoadTable_A.table = table;

            // The first element has to be a CircularArc; any other type makes this cast throw.
            CircularArc arc = (CircularArc)table.meelements[0].element;

            R = arc.Radius;
            // A null from formatting becomes an empty string, so the label can still be built.
            R_ = GG.CvD2S_(R, 3) ?? string.Empty;
            Li = arc.Length;
            Li_ = GG.CvD2S_(Li, 3) ?? string.Empty;
        }

        /// <summary>
        /// Vytvorime escapsekvencie pre záznam do značky a výkresu
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        static string GetEscText(Table table)
        {
            string et = string.Empty;
            switch (table.Typ)
            {
                case 0:
                case 1:
                    Texting.UseItalic(table.catq.setts.rdItalic);
                    et = Texting.I12N1("R", string.Format("{0}({1})", table.alignment_number, table.arc_number),
                        "=" + R_ + "m") + "^Br";
                    break;
            }
            return et;
        }

        public static string Draw(Table _table, bool draw)
        {
            Essential(_table);
            table.BegPointIdx = 0;
            table.EndPointIdx = 0;
            table.escText = GetEscText(table);

            // Zakreslime do rulez.n
            if(draw)
                new DrawRoadTable(table).DrawPrint(draw);

            return Texting.GetPlainText(table.escText);
        }
    }
}
