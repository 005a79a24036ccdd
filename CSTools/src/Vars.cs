/*
 * Loads the table settings from configuration variables and reports missing or unparsable ones in
 * a stop message box. The constructor registers itself as the instance that Instance() returns, so
 * any code reading the tab_* settings needs a Vars to have been constructed first. Each later
 * construction replaces it.
 */
namespace CSTools
{
    using Bentley.DgnPlatformNET;
    using System;
    using System.Windows.Forms;

    public class Vars
    {
        private const string CSTOOLS_TAB_COLOR = "CSTOOLS_TAB_COLOR";
        private const string CSTOOLS_TAB_LEVEL = "CSTOOLS_TAB_LEVEL";
        private const string CSTOOLS_TAB_NGROUPS = "CSTOOLS_TAB_NGROUPS";
        private const string CSTOOLS_TAB_OFFSET = "CSTOOLS_TAB_OFFSET";
        private const string CSTOOLS_TAB_TEXTSTYLE = "CSTOOLS_TAB_TEXTSTYLE";

        public const string MinimumProductVersion = "10.09.00.91";

        private string NamedGroupName;
        private int NamedGroupNameCounter;
        public bool stop { get; set; }
        private static Vars s_vars = null;
        private string vyhrady;
        public string Vyhrada_message = string.Empty;

        public string tab_textstyle { get; }
        public string tab_level { get; }
        public double tab_offset { get; }
        public uint tab_color { get; }
        public bool tab_ngroups { get; }

        public Vars()
        {
            s_vars = this;
            this.stop = false;
            this.NamedGroupName = DateTime.Now.ToString("yyyyMMddHHmmss");
            this.NamedGroupNameCounter = 0;
            vyhrady = string.Empty;

            vyhrady += Vyhrada(CSTOOLS_TAB_TEXTSTYLE);
            vyhrady += Vyhrada(CSTOOLS_TAB_LEVEL);
            vyhrady += Vyhrada(CSTOOLS_TAB_OFFSET);
            vyhrady += Vyhrada(CSTOOLS_TAB_COLOR);
            vyhrady += Vyhrada(CSTOOLS_TAB_NGROUPS);
            // If any variable is undefined, the box is shown and the constructor stops, leaving
            // every tab_* property at its type default: null strings, zero and false.
            if (!Semafor(vyhrady)) return;

            tab_textstyle = ConfigurationManager.GetVariable(CSTOOLS_TAB_TEXTSTYLE);
            tab_level = ConfigurationManager.GetVariable(CSTOOLS_TAB_LEVEL);

            try
            {
                // Double.Parse follows the current culture, so the decimal separator must match
                // it. A failure adds a message instead of throwing.
                tab_offset = Double.Parse(ConfigurationManager.GetVariable(CSTOOLS_TAB_OFFSET));
            }
            catch
            {
                vyhrady += "\r\nChybná premenná: " + CSTOOLS_TAB_OFFSET;
            }

            try
            {
                tab_color = UInt32.Parse(ConfigurationManager.GetVariable(CSTOOLS_TAB_COLOR));
            }
            catch
            {
                vyhrady += "\r\nChybná premenná: " + CSTOOLS_TAB_COLOR;
            }

            // Only the exact value "1" turns named groups on.
            tab_ngroups = ConfigurationManager.GetVariable(CSTOOLS_TAB_NGROUPS) == "1";

            Semafor(vyhrady);
        }

        /// <summary>
        /// Returns the construction timestamp plus an incrementing counter; the first call ends in
        /// "_1".
        /// </summary>
        public string GiveNextNamedGroupName()
        {
            return this.NamedGroupName + "_" + ++this.NamedGroupNameCounter;
        }
        private string Vyhrada(string premenna)

        {
            if (ConfigurationManager.IsVariableDefined(premenna))
                return "";
            else
                return "\r\nNedefinovaná premenná: " + premenna;
        }


        internal static Vars Instance()
        {
            return s_vars;
        }

        public bool Semafor()
        {
            return Semafor("");
        }

        /// <summary>
        /// A non-empty message replaces the stored one, and then any stored message is shown and
        /// false returned. Once a message is set, every later Semafor() call also stops.
        /// </summary>
        public bool Semafor(string message)
        {
            if (message != string.Empty)
                this.Vyhrada_message = message;
            if (Vyhrada_message != string.Empty)
            {
                MessageBox.Show(this.Vyhrada_message, "CSTools - STOP", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            else
                return true;
        }
    }
}
