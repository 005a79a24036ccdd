/*
 * Builds and draws the text rows of a rail table whose first element is a circular arc and whose
 * second is a spiral. GetRows casts meelements[0] and [1] to those types, so any other order
 * throws InvalidCastException. It reads cant data from the second alinode. When no cant points
 * exist, it shows a warning and returns only the radius row. Otherwise it adds a speed, cant,
 * angle and length row and then a spiral row. Draw passes the rows to RailTableDrawing.Draw.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using CSTools.Common;

namespace CSTools.RailTables
{
	public partial class RailTable_AC
	{
		public static List<string> GetRows(Table table)
		{
			List<string> rows = new List<string>();
			CircularArc circularArc = (CircularArc)table.meelements[0].element;
			Spiral spiral = (Spiral)table.meelements[1].element;
			List<CantStationPoint> cantStationPoints = table.alinodes[1].cantStationPoints;
			double radius = circularArc.Radius;
			rows.Add("R=" + GG.CvD2S(radius, 3) + "m");
			if (cantStationPoints.Count == 0)
			{
				MessageBox.Show($"Pre oblúk {table.GetDna()} v staničení {table.alinodes[0].stationing}m nie sú definované prevýšenia", "Rail Tables", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return rows;
			}
			// Only the first cant point is used. DesignSpeed is multiplied by 3.6 to give km/h, so
			// 25 gives 90.
			double Vkmh = cantStationPoints[0].DesignSpeed * 3.6;
			string strV = GG.CvD2S(Vkmh, 0);
			// Cant is scaled by 1000 into millimetres, so 0.15 gives 150.0.
			double p = cantStationPoints[0].Cant * 1000.0;
			string strp = GG.CvD2S(p, 1);
			double Ideff = cantStationPoints[0].CantDeficiency * 1000.0;
			string strIdef = GG.CvD2S(Ideff, 0);
			double I = p - GG.Pt(radius, Vkmh);
			string strI = GG.CvD2S(I, 0);
			// The sweep angles of the arc and the spiral are summed before conversion, so alfa
			// covers both elements.
			string strAlfa = GG.CvD2S(GG.CvRad2Grad(circularArc.SweepAngle + spiral.SweepAngle), 6);
			string strDo = GG.CvD2S(circularArc.Length, 3);
			// do is the arc length alone; Do adds the length of the one spiral.
			string strDoo = GG.CvD2S(circularArc.Length + spiral.Length, 3);
			rows.Add("V=" + strV + "km/h; p=" + strp + "mm;  I=" + strIdef + "mm; alfa=" + strAlfa + "g; do=" + strDo + "m; Do=" + strDoo + "m");
			// n is the spiral length times 1000 divided by p times V. For example, 100 m, p=150 mm
			// and V=90 km/h give 100000/13500, about 7.41.
			string strn = GG.CvD2S(spiral.Length * 1000.0 / (p * Vkmh), 2);
			string nm = GG.StringMedzilahla(spiral) + "klotoida";
			string str1 = "n=" + strn + "; lp=" + GG.CvD2S_(spiral.LongChord, 3) + "m; lo=" + GG.CvD2S_(spiral.Length, 3) + "m; " + nm;
			rows.Add(str1);
			return rows;
		}

		public static void Draw(Table table)
		{
			List<string> rows = GetRows(table);
			RailTableDrawing.Draw(rows, 0, 1, table);
		}
	}
}
