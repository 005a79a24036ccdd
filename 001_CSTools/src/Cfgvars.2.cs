using System;
using Bentley.DgnPlatformNET;

namespace CSTools {
	/// <summary>
	/// Sigleton, uchováva premenné v MicroStation konfigurácii
	/// </summary>
	public sealed class Cfgvars {
		public double Cst_rdtab_offset { get; }
		public string Cst_rdtab_textstyle { get; }
		public string Cst_rdtab_level { get; }
		public uint Cst_rdtab_color { get; }
		public bool Cst_rdtab_ngroups { get; }
		public double Cst_rltab_offset { get; }
		public string Cst_rltab_textstyle1 { get; }
		public string Cst_rltab_textstyle2 { get; }
		public string Cst_rltab_level { get; }
		public uint Cst_rltab_color { get; }
		public bool Cst_rltab_ngroups { get; }

		// všetky veriables boli úspešne nájdené
		private bool AllVariablesFound = true;

		private Cfgvars() {
			// ==randepointtable==
			Cst_rdtab_offset = GetVariableD("CST_RDTAB_OFFSET", "60");
			Cst_rdtab_textstyle = GetVariableS("CST_RDTAB_TEXTSTYLE", "0025 ArialN SS");
			Cst_rdtab_level = GetVariableS("CST_RDTAB_LEVEL", "CST_RoadTables");
			Cst_rdtab_color = GetVariableU("CST_RDTAB_COLOR", "3");
			Cst_rdtab_ngroups = GetVariableB("CST_RDTAB_NGROUPS", "1");

			// ==randing line table==
			Cst_rltab_offset = GetVariableD("CST_RLTAB_OFFSET", "80");
			Cst_rltab_textstyle1 = GetVariableS("CST_RLTAB_TEXTSTYLE1", "0025 ArialN SS");
			Cst_rltab_textstyle2 = GetVariableS("CST_RLTAB_TEXTSTYLE2", "0018 ArialN SS");
			Cst_rltab_level = GetVariableS("CST_RLTAB_LEVEL", "CST_RoadTables");
			Cst_rltab_color = GetVariableU("CST_RLTAB_COLOR", "4");
			Cst_rltab_ngroups = GetVariableB("CST_RLTAB_NGROUPS", "1");
		}

		private bool GetVariableB(string VariableName, string DefaultValue) {
			bool dflt = DefaultValue.Equals("1");
			string v = ConfigurationManager.GetVariable(VariableName);
			if (v != null) return v.Equals("1");
			Logger.Instance.Write(false, "Nenájdená premenná " + VariableName + ", použila sa predvolená hodnota: " + DefaultValue);
			AllVariablesFound = false;
			return dflt;
		}
		private double GetVariableD(string VariableName, string DefaultValue) {
			double dflt = double.Parse(DefaultValue);
			string v = ConfigurationManager.GetVariable(VariableName);
			if(v != null) if (double.TryParse(v, out double d)) return d;
			Logger.Instance.Write(false, "Nenájdená premenná " + VariableName + ", použila sa predvolená hodnota: " + DefaultValue);
			AllVariablesFound = false;
			return dflt;
		}
		private uint GetVariableU(string VariableName, string DefaultValue) {
			uint dflt = uint.Parse(DefaultValue);
			string v = ConfigurationManager.GetVariable(VariableName);
			if (v != null) if (uint.TryParse(v, out uint u)) return u;
			Logger.Instance.Write(false, "Nenájdená premenná " + VariableName + ", použila sa predvolená hodnota: " + DefaultValue);
			AllVariablesFound = false;
			return dflt;
		}
		private string GetVariableS(string VariableName, string DefaultValue) {
			string v = ConfigurationManager.GetVariable(VariableName);
			if (v == null) {
				v = DefaultValue;
				Logger.Instance.Write(false, "Nenájdená premenná " + VariableName + ", použila sa predvolená hodnota: " + DefaultValue);
				AllVariablesFound = false;
			}
			return v;
		}

		private string GetVariable(string VariableName, string DefaultValue) {
			string v = ConfigurationManager.GetVariable(VariableName);
			if (v == null) {
				v = DefaultValue;
				Logger.Instance.Write(false, "Nenájdená premenná " + VariableName + ", použila sa predvolená hodnota: " + DefaultValue);
				AllVariablesFound = false;
			}
			return v;
		}
		private static readonly object padlock = new object();

		public double ValueOne { get; set; }

		public bool CfgVarsInitialization() {
			if (AllVariablesFound) Logger.Instance.Write(true, "Všetky konfiguračné premenné boli načítané");
			return AllVariablesFound;
		}

		private static Cfgvars instance = null;
		public static Cfgvars Instance {
			get {
				lock (padlock) {
					if (instance == null) {
						instance = new Cfgvars();
					}
					return instance;
				}
			}
		}
	}
}
