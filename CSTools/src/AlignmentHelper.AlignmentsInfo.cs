/*
 * Gathers the names and feature names of final, named alignments into a dictionary and shows them
 * in AlisInfoForm as a modal dialog.
 */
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
	public partial class AlignmentHelper {
		public static void AlignmentsInfo() {
			Dictionary<string, string> featureNames = new Dictionary<string, string>();
			List<Alignment> alignments = GetAlignments();
			// GetAlignments returns null when there is no active geometric model. The ?? turns
			// that into an empty loop, so the dialog still opens with no rows.
			foreach (Alignment al in alignments ?? new List<Alignment>()) {
				if (!al.IsFinalElement) continue;
				string alName = "Unnamed";
				string alFeatureName = "";

				if (al.Name != null && al.Name != "") alName = al.Name;
				else continue;				
				if (al.FeatureName != null) alFeatureName = al.FeatureName;
				// If two alignments share a name, the first one's feature name is kept, because
				// Add would throw on a repeated key.
				if (!featureNames.ContainsKey(alName)) featureNames.Add(alName, alFeatureName);
			}
			(new AlisInfoForm(featureNames)).ShowDialog();
		}
	}
}
