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
			List<string> list = new List<string>();
			CircularArc circularArc = (CircularArc)(object)table.meelements[0].element;
			Spiral spiral = (Spiral)(object)table.meelements[1].element;
			List<CantStationPoint> cantStationPoints = table.alinodes[1].cantStationPoints;
			double radius = circularArc.Radius;
			list.Add("R=" + GG.CvD2S(radius, 3) + "m");
			if (cantStationPoints.Count == 0)
			{
				MessageBox.Show($"Pre oblúk {table.GetDna()} v staničení {table.alinodes[0].stationing}m nie sú definované prevýšenia", "Rail Tables", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return list;
			}
			double num = cantStationPoints[0].DesignSpeed * 3.6;
			string text = GG.CvD2S(num, 0);
			double num2 = cantStationPoints[0].Cant * 1000.0;
			string text2 = GG.CvD2S(num2, 1);
			double num3 = cantStationPoints[0].CantDeficiency * 1000.0;
			string text3 = GG.CvD2S(num3, 0);
			double num4 = num2 - GG.Pt(radius, num);
			string text4 = GG.CvD2S(num4, 0);
			string text5 = GG.CvD2S(GG.CvRad2Grad(circularArc.SweepAngle + spiral.SweepAngle), 6);
			string text6 = GG.CvD2S(((LinearElement)circularArc).Length, 3);
			string text7 = GG.CvD2S(((LinearElement)circularArc).Length + ((LinearElement)spiral).Length, 3);
			list.Add("V=" + text + "km/h; p=" + text2 + "mm;  I=" + text3 + "mm; alfa=" + text5 + "g; do=" + text6 + "m; Do=" + text7 + "m");
			string text8 = GG.CvD2S(((LinearElement)spiral).Length * 1000.0 / (num2 * num), 2);
			string text9 = GG.StringMedzilahla(spiral) + "klotoida";
			string item = "n=" + text8 + "; lp=" + GG.CvD2S_(spiral.LongChord, 3) + "m; lo=" + GG.CvD2S_(((LinearElement)spiral).Length, 3) + "m; " + text9;
			list.Add(item);
			return list;
		}

		public static void Draw(Table table)
		{
			List<string> rows = GetRows(table);
			RailTableDrawing.Draw(rows, 0, 1, table);
		}
	}
}
