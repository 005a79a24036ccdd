/*
 * Encodes an alignment's horizontal geometry as a string with one letter per line, arc or spiral
 * element (its DNA), then checks that string for invalid neighbour pairs. GetDna gets the letters
 * from AlignmentHelper.GetLinearElements and takes the turning side from GG.GetElementHand.
 * SequenceChecker reads the DNA two letters at a time, casts the elements at the same positions
 * and compares their radii through Thresholds. It returns a pass flag and a text protocol, and
 * also writes both to Logger.
 */
using System;
using CSToolib;
using System.Collections.Generic;
using System.Text;
using Bentley.MstnPlatformNET;
using Bentley.DgnPlatformNET;
using Bentley.GeometryNET;
using Bentley.CifNET.SDK;
using Bentley.CifNET.SDK.Edit;
using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.GeometryModel.SDK;
using System.Windows.Forms;

namespace CSTools {
	public class DNA {
		/// <summary>
		/// Returns the legend of the DNA letters, trimmed so the last separator line has no
		/// trailing newline.
		/// </summary>
		public static string Legenda() {
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("________________________________________________________________");
			sb.AppendLine("===== Skratky použité v popise DNA =====");
			sb.AppendLine("-   - priama (rovný úsek)");
			sb.AppendLine("a/A - pravotočivý/ľavotočivý kružnicový oblúk (Circular Arc)");
			sb.AppendLine("c/C - pravotočivá/ľavotočivá klotoida (Clothoid)");
			sb.AppendLine("p/P - pravotočivá/ľavotočivá kubická parabola (Cubic Parabola)");
			sb.AppendLine("________________________________________________________________");
			return sb.ToString().Trim();
		}

		/// <summary>
		/// vráti DNA alignmentu
		/// </summary>
		/// <param name="alignment"></param>
		/// <returns></returns>
		public static string GetDna(Alignment alignment) {
			List<LinearElement> elements = AlignmentHelper.GetLinearElements(alignment);
			string sequence = string.Empty;
			if (elements == null) return sequence;

			for (int i = 0; i < elements.Count; i++) {
				LinearElement linear_element = elements[i];
				// Elements of any other type add no letter.
				if (linear_element is Line) {
					sequence += "-";
				} else if (linear_element is CircularArc) {
					// A negative sweep angle counts as Hand.Left and gives the lowercase letter,
					// while a zero or positive sweep angle gives the uppercase one.
					sequence += GG.GetElementHand(linear_element) == Hand.Left ? "a" : "A"; // Hand.Right je 'A'
				} else if (linear_element is Spiral) {
					// The spiral type picks p for a cubic parabola and c otherwise, and the case
					// then follows the turning side, as for arcs.
					string letter = Spiral.IsCubicParabola(((Spiral)linear_element).SpiralType) ? "p" : "c";
					sequence += GG.GetElementHand(linear_element) == Hand.Left ? letter : letter.ToUpper();
				}
			}
			return sequence;
		}

		/// <summary>
		/// True for both cases of the spiral letters c and p.
		/// </summary>
		public static bool IsSpiral(char x) {
			if (char.ToLower(x) == 'c' || char.ToLower(x) == 'p') return true;
			else return false;
		}

		/// <summary>
		/// SequenceChecker na kontrolu navrzenej geometrie
		/// programator DNA
		/// </summary>
		/// <param name="alignment"></param>
		/// <returns></returns>
		public static bool SequenceChecker(Alignment alignment, out string protokol) {
			List<LinearElement> elements = AlignmentHelper.GetLinearElements(alignment);
			string dna = GetDna(alignment);
			StringBuilder report = new StringBuilder();
			report.AppendLine("===== SequenceChecker =====");
			report.AppendLine("Alignment: " + alignment.Name + ", DNA:" + dna);

			int countErr = 0;

			// An empty DNA ends the check as failed, without writing to the log.
			if (dna.Length == 0) {
				report.AppendLine("Geometria nie je v očakávanom tvare, nepodarilo sa sekvenovať DNA.");
				protokol = report.ToString();
				return false;
			}



			// Each neighbouring pair is checked once, so for "-ca-" the pairs are "-c", "ca" and
			// "a-", and the last one falls to default. A single-letter DNA checks nothing and
			// passes. Letter case encodes the turning side.
			for (int i = 0; i < dna.Length - 1; i++) {
				switch (dna.Substring(i, 2)) {
					case "-c":
					case "-C":
					case "-p":
					case "-P":
						// A radius of 0, or one beyond 1e9, counts as infinite, so a spiral
						// leaving a line must start at such a radius. Any finite start radius is
						// reported.
						if (Thresholds.IsSpiralCurvated(((Spiral)elements[i + 1]).StartRadius)) {
							report.AppendLine($"index={i + 1} - špirála naväzuje na predchádzajúcu priamu nenulovým zakrivením");
							countErr += 1;
						}
						break;

					case "c-":
					case "C-":
					case "p-":
					case "P-":
						if (Thresholds.IsSpiralCurvated(((Spiral)elements[i]).EndRadius)) {
							report.AppendLine($"index={i} - špirála prechádza na následnú priamu nenulovým zakrivením");
							countErr += 1;
						}
						break;

					// Mixed case means the spiral and the arc turn to opposite sides, which is
					// reported whatever their radii.
					case "cA":
					case "Ca":
					case "pA":
					case "Pa":
						report.AppendLine($"index={i} - špirála prechádza na následný kružnicový oblúk s opačným zakrivením");
						countErr += 1;
						break;

					case "Ac":
					case "aC":
					case "Ap":
					case "aP":
						report.AppendLine($"index={i} - kružnicový oblúk prechádza na následnú špirála s opačným zakrivením");
						countErr += 1;
						break;

					// Radii are compared by absolute value within 0.000001, so a spiral ending at
					// -500 matches an arc of 500.
					case "ca":
					case "CA":
					case "pa":
					case "PA":
						if (Thresholds.IsLengthDifference(((Spiral)elements[i]).EndRadius, ((CircularArc)elements[i + 1]).Radius)) {
							report.AppendLine($"index={i} - špirála prechádza na následný kružnicový oblúk s iným zakrivením");
							countErr += 1;
						}
						break;

					case "ac":
					case "AC":
					case "ap":
					case "AP":
						if (Thresholds.IsLengthDifference(((CircularArc)elements[i]).Radius, ((Spiral)elements[i + 1]).StartRadius)) {
							report.AppendLine($"index={i} - kružnicový oblúk prechádza na následnú špirálu s iným zakrivením");
							countErr += 1;
						}
						break;

					case "cc":
					case "CC":
					case "pp":
					case "PP":
						if (Thresholds.IsLengthDifference(((Spiral)elements[i]).EndRadius, ((Spiral)elements[i + 1]).StartRadius)) {
							report.AppendLine($"index={i} - špirála prechádza do následnej špirály s iným zakrivením");
							countErr += 1;
						}
						break;

					// At an inflection between spirals of opposite sides, both radii must be zero
					// within 0.000001.
					case "cC":
					case "Cc":
					case "pP":
					case "Pp":
						if (Thresholds.IsNonZeroLength(((Spiral)elements[i]).EndRadius) ||
							Thresholds.IsNonZeroLength(((Spiral)elements[i + 1]).StartRadius)) {
							report.AppendLine($"index={i}, index={i + 1} - v inflexnom bode musia mať nesúhlasné špirály nulové zakrivenie");
							countErr += 1;
						}
						break;

					// Two arcs turning the same way are reported only when their radii are equal,
					// e.g. 500 and 500.0000005. Pairs such as "aA" fall to default.
					case "aa":
					case "AA":
						if (!Thresholds.IsLengthDifference(((CircularArc)elements[i]).Radius, ((CircularArc)elements[i + 1]).Radius)) {
							report.AppendLine($"index={i}, index={i + 1} - dva súhlasné kružnicové oblúky po sebe s rovnakým polomerom");
							countErr += 1;
						}
						break;

					default:
						break;
				}
			}
			// The check passes only when no pair was reported. A passing protocol has its trailing
			// newline removed and ", Bez závad" appended.
			bool ret = countErr == 0;

			protokol = report.ToString();
			if (ret) protokol = report.ToString().TrimEnd() + ", Bez závad";

			// Passing and failing results are both logged, together with the pass flag.
			Logger.Instance.Write(ret, protokol);
			return ret;
		}


	}
}
