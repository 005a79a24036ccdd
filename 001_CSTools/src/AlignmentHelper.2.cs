using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.GeometryNET;
using Bentley.MstnPlatformNET;
using Bentley.CifNET.SDK;
using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.GeometryModel.SDK;

namespace CSTools {
	
	/// <summary>
	/// every AlignmentHelper function is static
	/// </summary>
	public class AlignmentHelper {
		/// <summary>
		/// return FINAL alignments with Name
		/// </summary>
		public static List<Alignment> GetAlignments() {
			List<Alignment> alignments = new List<Alignment>();
			ConsensusConnection cnct = new ConsensusConnection(Session.Instance.GetActiveDgnModelRef());
			if ( cnct == null) return null;

			GeometricModel GM = cnct.GetActiveGeometricModel();
			if (GM == null) return null;

			foreach (Alignment al in GM.Alignments) {
				if (!al.IsFinalElement) continue;
				if (al.Name == null || al.Name == "") continue;
				alignments.Add(al);
			}
			return alignments;
		}

		public static void AlignmentsInfo() {
			Dictionary<string, string> temp = new Dictionary<string, string>();
			List<Alignment> alignments = GetAlignments();
			foreach (Alignment al in alignments) {
				if (!al.IsFinalElement) continue;
				string alName = "Unnamed";
				string alFeatureName = "";

				if (al.Name != null && al.Name != "") alName = al.Name;
				else continue;				
				if (al.FeatureName != null) alFeatureName = al.FeatureName;
				if (!temp.ContainsKey(alName)) temp.Add(alName, alFeatureName);
			}
			(new AlisInfoForm(temp)).ShowDialog();
		}

		public static double GetChordDirectionDeg(LinearPoint p1, LinearPoint p2) {
			double direction = 0.0;
			if (p1.Coordinates.X == p2.Coordinates.X) direction = p2.Coordinates.Y >= p1.Coordinates.Y ? 0.0 : Math.PI;
			double dir = Math.Atan2(p2.Coordinates.X - p1.Coordinates.X, p2.Coordinates.Y - p1.Coordinates.Y);
			if (p2.Coordinates.X > p1.Coordinates.X) direction = dir;
			else direction = dir + 2 * Math.PI;
			double DirRad = Math.PI / 2.0 - direction;
			return 180 * DirRad / Math.PI + 180;
		}

		/// <summary>
		/// Ortogonalny posuv
		/// </summary>
		/// <param name="A">zaciatocny bod</param>
		/// <param name="B">koncovy bod</param>
		/// <param name="b">posunutie</param>
		/// <returns></returns>
		public static DPoint3d OrthoFu(DPoint3d A, DPoint3d B, double b) {
			// normalny (ortogonalny) vektor na A-B			
			DPoint3d m = new DPoint3d((A.X + B.X) / 2, (A.Y + B.Y) / 2);
			DPoint3d n = new DPoint3d(B.Y - A.Y, A.X - B.X);
			// prejdenie s velkostou B
			DPoint3d normala = new DPoint3d(b * n.X / Math.Sqrt(n.X * n.X + n.Y * n.Y), b * n.Y / Math.Sqrt(n.X * n.X + n.Y * n.Y));

			DPoint3d nova = new DPoint3d(m.X + normala.X, m.Y + normala.Y);
			return nova;
		}

		public static List<LinearElement> GetLinearElements(Alignment al) {

			LinearElement[] linear_elements = new LinearElement[0];
			try {
				LinearComplex linear_complex = (LinearComplex)al.LinearGeometry;
				linear_elements = linear_complex.GetSubLinearElements();
			} catch {
				linear_elements = new LinearElement[1];
				linear_elements[0] = al.LinearGeometry;
			}

			List<LinearElement> elements = new List<LinearElement>();
			foreach (LinearElement linear_element in linear_elements) {
				if (linear_element is Line || linear_element is Spiral || linear_element is CircularArc) {
					elements.Add(linear_element);
				} else {
					MessageBox.Show("Nepodporovaný LinearElement '" + linear_element.ToString() + "' v geometrii", "Upozornenie", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
			}
			return elements;
		}

		public static bool AlignmentsQuestion(List<Alignment> alignments) {
			int count = alignments.Count;
			if (count == 0) {
				MessageBox.Show("Nenašla sa žiadna geometria", "Upozornenie", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			string msg = string.Format("Našla sa {0} geometria.", count);
			if (count >= 2 && count <= 4) msg = string.Format("Našli sa {0} geometrie.", count);
			if (count >= 5) msg = string.Format("Našlo sa {0} geometrií.", count);

			return MessageBox.Show(
				msg + " Pokračovať?", "CSTools",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

		}

	}
}
