/*
 * Reads the configuration variables once through the MicroStation ConfigurationManager and exposes
 * them as read-only properties of one lazily created instance. Each GetVariable helper logs
 * whether its variable was found. When it was not, the helper falls back to the default and clears
 * AllVariablesFound, which CfgVarsInitialization reports later. Construction also switches the
 * calling thread's UI culture and copies the rail table style names into Texting, so Instance must
 * be accessed before either of those is relied on.
 */
using System;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;
using CSToolib;

namespace CSTools
{
    public sealed class Cfgvars
    {
        public string Cst_language { get; }
        public double Cst_rdtab_offset { get; }
        public string Cst_rdtab_textstyle { get; }
        public string Cst_rdtab_level { get; }
        public uint Cst_rdtab_color { get; }
        public bool Cst_rdtab_ngroups { get; }

        public double Cst_rltab_offset { get; }
        public string Cst_rltab_textstyle_N1 { get; }
        public string Cst_rltab_textstyle_N2 { get; }
        public string Cst_rltab_textstyle_N3 { get; }
        public string Cst_rltab_textstyle_I1 { get; }
        public string Cst_rltab_textstyle_I2 { get; }
        public string Cst_rltab_textstyle_I3 { get; }
        public string Cst_rltab_textstyle1 { get; }
        public string Cst_rltab_textstyle2 { get; }
        public string Cst_rltab_level { get; }
        public uint Cst_rltab_color { get; }
        public bool Cst_rltab_ngroups { get; }

        private bool AllVariablesFound = true;

        private Cfgvars()
        {
            Logger.Instance.Write("Configuration Variables reading, '+' = found, '-' = no found, used default (alternative) value");

            Cst_language = GetVariableS("CST_LANGUAGE", "sk-SK");
            // The language is read first so that resource strings logged for the later variables
            // use this culture. An unknown culture name makes the CultureInfo constructor throw,
            // which aborts construction.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Cst_language);

            Cst_rdtab_offset = GetVariableD("CST_RDTAB_OFFSET", "60");
            Cst_rdtab_textstyle = GetVariableS("CST_RDTAB_TEXTSTYLE", "0025 ArialN SS");
            Cst_rdtab_level = GetVariableS("CST_RDTAB_LEVEL", "CST_RoadTables");
            Cst_rdtab_color = GetVariableU("CST_RDTAB_COLOR", "3");
            Cst_rdtab_ngroups = GetVariableB("CST_RDTAB_NGROUPS", "1");

            Cst_rltab_offset = GetVariableD("CST_RLTAB_OFFSET", "80");
            Cst_rltab_textstyle_N1 = GetVariableS("CST_RLTAB_TEXTSTYLE_N1", "0025 VerdanaN SS");
            Cst_rltab_textstyle_N2 = GetVariableS("CST_RLTAB_TEXTSTYLE_N2", "0018 VerdanaN SS");
            Cst_rltab_textstyle_N3 = GetVariableS("CST_RLTAB_TEXTSTYLE_N3", "0012 VerdanaN SS");
            Cst_rltab_textstyle_I1 = GetVariableS("CST_RLTAB_TEXTSTYLE_I1", "0025 VerdanaI SS");
            Cst_rltab_textstyle_I2 = GetVariableS("CST_RLTAB_TEXTSTYLE_I2", "0018 VerdanaI SS");
            Cst_rltab_textstyle_I3 = GetVariableS("CST_RLTAB_TEXTSTYLE_I3", "0012 VerdanaI SS");
            Cst_rltab_textstyle1 = GetVariableS("CST_RLTAB_TEXTSTYLE1", "0025 ArialN SS");
            Cst_rltab_textstyle2 = GetVariableS("CST_RLTAB_TEXTSTYLE2", "0018 ArialN SS");
            Cst_rltab_level = GetVariableS("CST_RLTAB_LEVEL", "CST_RoadTables");
            Cst_rltab_color = GetVariableU("CST_RLTAB_COLOR", "0");
            Cst_rltab_ngroups = GetVariableB("CST_RLTAB_NGROUPS", "1");

            // Passes the rail table text style names on to Texting's static fields.
            Texting.textStyleName_N1 = Cst_rltab_textstyle_N1;
            Texting.textStyleName_N2 = Cst_rltab_textstyle_N2;
            Texting.textStyleName_N3 = Cst_rltab_textstyle_N3;
            Texting.textStyleName_I1 = Cst_rltab_textstyle_I1;
            Texting.textStyleName_I2 = Cst_rltab_textstyle_I2;
            Texting.textStyleName_I3 = Cst_rltab_textstyle_I3;

            Texting.UseItalic(true);
        }
        private bool GetVariableB(string VariableName, string DefaultValue)
        {
            // Only the exact text "1" means true, so "true" or " 1" read as false.
            bool DeVa = DefaultValue.Equals("1");
            string variable = ConfigurationManager.GetVariable(VariableName);
            LogovaniePriradenia(variable, VariableName, DefaultValue);
            if (variable != null) return variable.Equals("1");
            AllVariablesFound = false;
            return DeVa;
        }
        private double GetVariableD(string VariableName, string DefaultValue)
        {
            double DeVa = double.Parse(DefaultValue);
            string variable = ConfigurationManager.GetVariable(VariableName);
            LogovaniePriradenia(variable, VariableName, DefaultValue);
            if (variable != null) if (double.TryParse(variable, out double value)) return value;
            AllVariablesFound = false;
            return DeVa;
        }
        private uint GetVariableU(string VariableName, string DefaultValue)
        {
            uint DeVa = uint.Parse(DefaultValue);
            string variable = ConfigurationManager.GetVariable(VariableName);
            LogovaniePriradenia(variable, VariableName, DefaultValue);
            if (variable != null)
            {
                // A trimmed "-1" is mapped to uint.MaxValue before parsing, because uint.TryParse
                // rejects negative numbers.
                if (variable.Trim() == "-1") return uint.MaxValue;
                if (uint.TryParse(variable, out uint value)) return value;
            }
            AllVariablesFound = false;
            return DeVa;
        }
        private string GetVariableS(string VariableName, string DefaultValue)
        {
            string variable = ConfigurationManager.GetVariable(VariableName);
            LogovaniePriradenia(variable, VariableName, DefaultValue);
            // Only a null lookup falls back to the default; a defined variable is returned exactly
            // as it is set.
            if (variable == null) { variable = DefaultValue; AllVariablesFound = false; }
            return variable;
        }
        private void LogovaniePriradenia(string variable, string VariableName, string DefaultValue)
        {
            // Names are left-aligned in 25 columns. A missing variable logs the resource text
            // followed by the default that will be used; a found one logs name = value.
            if (variable == null)
                Logger.Instance.Write(
                    false,
                    string.Format("{0,-25}   {1}: ", VariableName ?? "", global::CSTools.Properties.Resources.premenná_nenájdená) + DefaultValue);
            else
                Logger.Instance.Write(true, string.Format("{0,-25} = {1}", VariableName ?? "", variable));
        }

        private static readonly object padlock = new object();
        private static Cfgvars instance = null;

        /// <summary>
        /// The lock ensures that the first access creates exactly one instance, even from several
        /// threads. Later accesses return that same object, so the variables are read only once.
        /// </summary>
        public static Cfgvars Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new Cfgvars();
                    }
                    return instance;
                }
            }
        }

        public double ValueOne  {get;set; }
        /// <summary>
        /// Does not read anything again. It reports the flag left by the constructor and logs a
        /// message only when every variable was found.
        /// </summary>
        public bool CfgVarsInitialization()
        {
            if (AllVariablesFound) Logger.Instance.Write(true, Properties.Resources.Vsetky_konfiguracne_premenne_boli_nacitane);
            return AllVariablesFound;
        }
    }
}
