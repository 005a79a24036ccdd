using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Bentley.MstnPlatformNET;
using Bentley.DgnPlatformNET;
using Bentley.GeometryNET;
using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.GeometryModel.SDK;
using System.Diagnostics;

namespace CSTools {
	/// <summary>
	/// Globar Garbage - všeobecné statické metódy
	/// </summary>
	public static class GG {

		/// <summary>
		/// Aktívny 2D model
		/// </summary>
		public static DgnModel Model {
			get {
				return Session.Instance.GetActiveDgnModel();
			}
		}

		/// <summary>
		/// Aktívny dgn súbor
		/// </summary>
		public static DgnFile DgnFile {
			get {
				return Model.GetDgnFile();
			}
		}


		#region Aktualna Jednotka

		public static bool Notepad(string file) {
			if (!File.Exists(file)) return false;
			Process notepad = new Process();
			notepad.StartInfo.FileName = "notepad.exe";
			notepad.StartInfo.Arguments = file;
			return notepad.Start();
		}

		public static void NotepadInfo(string content) {
			string file = Path.GetTempPath() + "Information.txt";
			File.WriteAllText(file, content);
			Notepad(file);
		}

		/// <summary>
		/// getter DgnModel
		/// </summary>
		/// <returns></returns>
		public static DgnModel Mol() {
			return Session.Instance.GetActiveDgnModel();
		}

		/// <summary>
		/// UOR(UOR/M)
		/// </summary>
		/// <returns></returns>
		public static double UORkoef() {
			return Mol().GetModelInfo().UorPerMeter;
		}

		/// <summary>
		/// Mierka zobrazenia /1000 (1 - 1/1000 slúži aj na kóty)
		/// </summary>
		/// <returns></returns>
		public static double Scale() {
			return Mol().GetModelInfo().AnnotationScaleFactor / 1000;
		}

		/// <summary>
		/// EfKoef je koeficient kóty CifKoty, na normalizáciu medzi mierkami
		/// </summary>
		/// <returns></returns>
		public static double EfKoef() {
			return Scale() * UORkoef();
		}

		/// <summary>
		/// prepočet bodu z metrov na UOR
		/// </summary>
		/// <returns></returns>
		public static DPoint3d DPoint3dToUOR(DPoint3d dPoint3) {
			return new DPoint3d(dPoint3.X * UORkoef(), dPoint3.Y * UORkoef(), dPoint3.Z * UORkoef());
		}

		[Obsolete("Deprecated", false)]
		public static DgnTextStyle GetDgnTextStyle(string texStyleName) {
			DgnFile file = Session.Instance.GetActiveDgnFile();
			TextStyleCollection lts = file.GetTextStyles();
			foreach (DgnTextStyle styl in lts) {
				if (styl.Name == texStyleName) return styl;
			}

			DgnLibIterator libs = new DgnLibIterator(DgnLibSelector.Text);
			foreach (DgnFile f in libs) {
				MessageCenter.Instance.StatusMessage = "DgnLib name: " + Path.GetFileName(f.GetFileName()) + ".";
				TextStyleCollection sel = f.GetTextStyles();
				foreach (DgnTextStyle s in sel) {
					if (s.Name == texStyleName) return s;
				}
			}
			return null;
		}


		/// <summary>
		/// vrati dgnTexStyle v libraries inak aktivny
		/// </summary>
		/// <param name="texStyleName"></param>
		/// <returns></returns>
		[Obsolete("Deprecated", false)]
		public static DgnTextStyle GetDgnTextStyleElseActive(string texStyleName) {
			DgnTextStyle dgnTextStyle = GetDgnTextStyle(texStyleName);
			if (dgnTextStyle == null) dgnTextStyle = DgnTextStyle.GetSettings(DgnFile);
			return dgnTextStyle;
		}

		public static string CvD2S_(double d, int digits) {
			string format = @"{0:F" + $"{digits}" + "}";
			return String.Format(System.Globalization.CultureInfo.InvariantCulture, format, d);
		}

		public static string CvD2S(double d, int digits) {
			if (digits == 0 || Math.Round(d, digits) % 1 == 0) return CvD2S_(d, 0);
			return CvD2S_(d, digits);
		}

		public static double CvDeg2Grad(double degrees) {
			return degrees * 100 / 90;
		}

		public static double CvRad2Grad(double radians) {
			return radians * (200 / Math.PI);
		}

		public static double Pt(double r, double speed) {
			return 11.8 * Math.Pow(speed, 2) / r;
		}

		/// <summary>
		/// vráti string:
		///		''	ak je dlžka špirály konečná (nemá nekonečný polomer na začiatku ani na konci
		///		'medziľahlá nekonečné'
		/// </summary>
		/// <param name="spiral"></param>
		/// <returns></returns>
		public static string StringMedzilahla(Spiral spiral) {
			return !(Thresholds.IsSpiralRadiusInfinity(spiral.StartRadius) ||
				Thresholds.IsSpiralRadiusInfinity(spiral.EndRadius)) ? "medziľahlá " : "";
		}

		#endregion Aktualna Jednotka

		public static Hand GetElementHand(LinearElement element) {
			if (element is Spiral) {
				return ((Spiral)element).SweepAngle < 0 ? Hand.Left : Hand.Right;
			} else if (element is CircularArc) {
				return ((CircularArc)element).SweepAngle < 0 ? Hand.Left : Hand.Right;
			} else return Hand.None;
		}

		/// <summary>
		/// Typ prechodu prevýšenia na začiatku elementu
		/// </summary>
		public static ICantPoint.TransitionType GetTransition(LinearElement element) {
			if (element is CircularArc) return ICantPoint.TransitionType.FullCant;
			if (element is Spiral)
				return Thresholds.IsSpiralRadiusInfinity(((Spiral)element).StartRadius) ? ICantPoint.TransitionType.BeginTransition : ICantPoint.TransitionType.EndFullCant;
			return ICantPoint.TransitionType.Normal;
		}

		/// <summary>
		/// Sklon vzostupnice n = L * 1000 / zmena prevýšenia (mm) pozdĺž elementu tabuľky pre rýchlostnú schému
		/// </summary>
		public static double Get_nD(Table table, int speedSchemeIndex, int elementIndex) {
			MyLinearElement me = table.meelements[elementIndex];
			double d1 = table.cantMaster.GetCantPointAtStation(speedSchemeIndex, me.station).Proj_cant;
			double d2 = table.cantMaster.GetCantPointAtStation(speedSchemeIndex, me.station + me.element.Length).Proj_cant;
			return me.element.Length * 1000 / Math.Abs(d2 - d1);
		}

		/// <summary>
		/// Sklon zmeny nedostatku prevýšenia n_I = L * 1000 / zmena nedostatku (mm) pozdĺž elementu
		/// </summary>
		public static double Get_nI(Table table, int speedSchemeIndex, int elementIndex) {
			MyLinearElement me = table.meelements[elementIndex];
			double i1 = table.cantMaster.GetCantPointAtStation(speedSchemeIndex, me.station).Defi_cant;
			double i2 = table.cantMaster.GetCantPointAtStation(speedSchemeIndex, me.station + me.element.Length).Defi_cant;
			return me.element.Length * 1000 / Math.Abs(i2 - i1);
		}

		/// <summary>
		/// 'I' pre nedostatok prevýšenia, 'E' pre prebytok (záporná hodnota)
		/// </summary>
		public static string IE(double value) {
			return value < 0 ? "E" : "I";
		}

		public static string IEAbs(double value) {
			return CvD2S(Math.Abs(value), 0);
		}

		public static double Stanicenie(List<LinearElement> linear_elements, int index) {
			if (index >= linear_elements.Count) return 0.0;
			double stanicenie = 0.0;
			for (int i = 0; i < index; i++) {
				stanicenie += linear_elements[i].Length;
			}
			return stanicenie;
		}
	}

}
