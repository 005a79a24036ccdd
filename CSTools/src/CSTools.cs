/*
 * Runs the CSTools add-in inside MicroStation. On load it checks that the host is
 * OpenRoadsDesigner or OpenRailDesigner at or above a minimum version, initializes configuration
 * variables and shows a splash. The single instance is stored statically so menu handlers can
 * reach it through Instance(). Each command method then opens a modeless dialog, installs an
 * alignment pick tool, or runs a drawing or report routine. Most commands return at once when
 * Semafor.Stop is set, and CheckVersion calls Semafor.SetStop on each of its failure paths.
 */
using System;
using CSToolib;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;
using Bentley.CifNET.GeometryModel.SDK;
using CSTools.RoadTables;
using CSTools.RailTables;

namespace CSTools
    {
        [AddIn(MdlTaskID = "CSTools")]
        public class CSTools : AddIn
        {
            readonly VA vars;
            /// <summary>
            /// Set by the constructor and returned by Instance(). It is also the owner passed to
            /// both table dialogs and the add-in passed to UnloadAddIn.
            /// </summary>
            private static CSTools s_csTools = null;

            #region constants
            /// <summary>
            /// Must split into exactly four dot-separated fields, each parsed as an integer by
            /// CheckVersion. It is public static rather than const, so it can be changed before
            /// Run.
            /// </summary>
            public static string Min_ORD_ProductVersion = "10.09.00.91";
            const string ProductNameORoadsD = "OpenRoadsDesigner";
            const string ProductNameORailD = "OpenRailDesigner";
            #endregion

            /// <summary>
            /// Each holds the open modeless dialog, or null when none is open. The Closed handlers
            /// reset them, which lets the Show methods open a new dialog.
            /// </summary>
            RoadTablesDlg roadTablesDlg = null;
            RailTablesDlg railTablesDlg = null;

        #region AddIn

        public CSTools(System.IntPtr mdlDesc)
                : base(mdlDesc)
            {
            s_csTools = this;
            this.vars = new VA();
        }
        internal static CSTools Instance() {
            return s_csTools;
        }
        /// <summary>
        /// A failed version check returns StartUnsuccessful before configuration runs and without a
        /// splash. A failed configuration still shows the splash, with ok passed to it, and then
        /// returns StartUnsuccessful.
        /// </summary>
        protected override int Run(String[] commandLine)
        {
            bool ok = true;
            Logger.Instance.Write(true, "Štart aplikácie " + About.About.NamVer());
            if (!this.CheckVersion()) return (int)StartupReturnValues.StartUnsuccessful;

            ok = Cfgvars.Instance.CfgVarsInitialization();

            new About.Splash(ok).Show();
            if (ok) return (int)StartupReturnValues.StartSuccessful;
            else return (int)StartupReturnValues.StartUnsuccessful;
        }

        public int UnloadCSTools()
        { return AddIn.UnloadAddIn(s_csTools); }

        #endregion

        #region private methods

        private bool CheckVersion()
        {
            if (Application.ProductName != ProductNameORoadsD && Application.ProductName != ProductNameORailD)
            {
                Logger.Instance.Write(false, "Aplikácia je určená len pre OpenRoadsDesigner alebo OpenRailDesigner");
                Semafor.SetStop();
                return false;
            }


            string[] a_min = Min_ORD_ProductVersion.Split('.');
            string[] a_akt = Application.ProductVersion.Split('.');

            if (a_min.Length != 4 || a_akt.Length !=4)
            {
                Logger.Instance.Write(false, "Nepodporovaná verzia 'OpenRoadsDesigner/OpenRailDesigner'  " + Application.ProductVersion);
                Semafor.SetStop();
                return false;
            }
            int v_akt = int.Parse(a_akt[0]) * 1000000 + int.Parse(a_akt[1])*10000 + int.Parse(a_akt[2])*100 + int.Parse(a_akt[3]);
            int v_min = int.Parse(a_min[0]) * 1000000 + int.Parse(a_min[1]) * 10000 + int.Parse(a_min[2]) * 100 + int.Parse(a_min[3]);

            if (v_akt < v_min)
            {
                string s = "Vyžaduje sa 'OpenRoadsDesigner/OpenRailDesigner' minimálne vo verzii " + CSTools.Min_ORD_ProductVersion + ", ";
                    s += "aktuálna verzia je " + Application.ProductVersion;
                    Logger.Instance.Write(false, s);
                Semafor.SetStop();
                return false;
            }

            Logger.Instance.Write(true, "Kontrola produktu: " + Application.ProductName + " verzia " + Application.ProductVersion + " - OK");

            return true;
        }
        #endregion

        /// <summary>
        /// Closes only the rail tables dialog, and only if one is open; the road dialog is left
        /// untouched.
        /// </summary>
        public void CloseInfoWindow() {
            if (railTablesDlg != null) railTablesDlg.Close();
        }

        #region CSTools_commands
        #region About
        internal void AboutCSTools()
        {
            if (Semafor.Stop) return;

            new About.About().ShowDialog();

        }
        #endregion

        #region RailTables Menu
        
        #region ...GUI

        /// <summary>
        /// Allows one rail tables dialog at a time, so a call while one is open does nothing. The
        /// Closed subscription clears the field, so the next call creates a new dialog.
        /// </summary>
        internal void ShowRailTablesDialog() {
            if (Semafor.Stop) return;

            if (railTablesDlg != null) return;
            railTablesDlg = new RailTablesDlg(s_csTools);
            railTablesDlg.Show();
            railTablesDlg.Detach();
            railTablesDlg.Closed += OnClosedRailTablesDialog;
        }
        void OnClosedRailTablesDialog(object sender, EventArgs e) { railTablesDlg = null; }

        #endregion

        #region ...AliInfo

        /// <summary>
        /// Any exception from AlignmentHelper.AlignmentsInfo is swallowed and replaced by a generic
        /// message box.
        /// </summary>
        internal void AlignmentsInfo() {
            if (Semafor.Stop) return;
            try {
                AlignmentHelper.AlignmentsInfo();
            }
            catch {
                MessageBox.Show("Problem in HorizontInfo", "HorizontInfo");
            }
        }

        #endregion

        #region ...Calculations
        internal void DrawRailTablesAllAlignments() {
            if (Semafor.Stop) return;
            try {
                RailTablesMain.DrawAllRailTables();
            }
            catch {
                System.Windows.Forms.MessageBox.Show("Problem in 'RailTablesMain.DrawAllRailTables()'", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The try block covers only installing the pick tool with ActionFor.RailTables.
        /// </summary>
        internal void DrawRailTablesOneAlignment() {
            if (Semafor.Stop) return;
            try {                
                PickAlignmentTool.InstallNewInstance(ActionFor.RailTables);            
            }
            catch {
                System.Windows.Forms.MessageBox.Show("Problem in 'DrawRailTablesOneAlignment'", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region ...TestMenu

        /// <summary>
        /// The first three test handlers only show their own name. None of the handlers in this
        /// group checks Semafor.Stop itself.
        /// </summary>
        internal void CSToolsTest() {
            System.Windows.Forms.MessageBox.Show("CSToolsTest", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        internal void RoadAlignmentInfo() {
            System.Windows.Forms.MessageBox.Show("RoadAlignmentInfo", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        internal void RailAlignmentInfo() {
            System.Windows.Forms.MessageBox.Show("RailAlignmentInfo", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Shows its message, then opens the rail tables dialog, which does check Semafor.Stop.
        /// </summary>
        internal void RoadTablesTest() {
            System.Windows.Forms.MessageBox.Show("RoadTablesTest", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            ShowRailTablesDialog();
        }
        internal void RailTablesTest() {
            RailTTest.StartPickAlignment();
        }
        internal void RailTablesParams() {
            RailParams.StartPickAlignment();
        }
        internal void RailTablesPreview() {
            RailTabsPreview.StartPickAlignment();
        }
        internal void RailTablesCants() {
            RailTabsCants.StartPickAlignment();
        }
        internal void NotYet() {
            ZelTabs.NotYetReady();
        }
        #endregion

        #endregion // RailTables menu

        #region RoadTables Menu

        #region ...GUI

        /// <summary>
        /// Uses the same single-instance pattern as ShowRailTablesDialog, with its own field and
        /// Closed handler.
        /// </summary>
        internal void ShowRoadTablesDialog() {
            if (Semafor.Stop) return;

            if (roadTablesDlg != null) return;
            roadTablesDlg = new RoadTablesDlg(s_csTools);
            roadTablesDlg.Show();
            roadTablesDlg.Detach();
            roadTablesDlg.Closed += OnClosedRoadTablesDialog;
        }
        void OnClosedRoadTablesDialog(object sender, EventArgs e) { roadTablesDlg = null; }

        #endregion

        #region ...Calculations

        internal void DrawRoadTablesAllAlignments() {
            if (Semafor.Stop) return;
            try {
               // for multiple alignments
               RoadTablesMain.DrawAllRoadTables();
            }
            catch {
                System.Windows.Forms.MessageBox.Show("Problém v 'KresliTabulky'", "HorizontalAli");
            }
        }
        internal void DrawRoadTablesOneAlignment() {
            if (Semafor.Stop) return;
            try {
                PickAlignmentTool.InstallNewInstance(ActionFor.RoadTables);                     
             }
            catch {
                System.Windows.Forms.MessageBox.Show("Problem v 'KresliTabulkyInteraktivne'", "HorizontalAli");
            }            
        }
        #endregion

        #endregion // RoadTables menu

        #region Deshboard

        /// <summary>
        /// Unlike the other command wrappers, this one shows the exception's message text to the
        /// user.
        /// </summary>
        internal void Alignments() {
            if (Semafor.Stop) return;
            try {
                Common.AlignmentsInfo.Show();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// There is no try block here, so exceptions from the cant report reach the caller.
        /// </summary>
        internal void RailCantDialog() {
            if (Semafor.Stop) return;
            RailTables.Cants.CantsReport.Report();
        }

        /// <summary>
        /// Installs a pick tool with a delegate instead of an ActionFor value. When the tool
        /// invokes the delegate with an alignment, DescribeCurves opens the catalogue in rail mode.
        /// RoadDrawOne differs only in passing Catq.Kind.Road.
        /// </summary>
        internal void RailDrawOne() {
            if (Semafor.Stop) return;
            PickAlignmentTool.InstallNewInstance(new DelegateAlignmentFu(a => DescribeCurves(a, Catq.Kind.Rail)));
        }

        internal void RoadDrawOne() {
            if (Semafor.Stop) return;
            PickAlignmentTool.InstallNewInstance(new DelegateAlignmentFu(a => DescribeCurves(a, Catq.Kind.Road)));
        }

        /// <summary>
        /// Wraps the single alignment in a new Catq of the given kind and shows CataloqueForm
        /// modally, so the call returns only after the form closes.
        /// </summary>
        static void DescribeCurves(Alignment alignment, Catq.Kind kind) {
            Catq catq = new Catq(kind);
            catq.alignments.Add(alignment);
            new CataloqueForm(catq).ShowDialog();
        }

        /// <summary>
        /// Does not check Semafor.Stop, so the log stays reachable after a failed startup, where
        /// CheckVersion has logged the reason.
        /// </summary>
        internal void ShowLogFile() {
            Logger.Instance.Show();
        }

        #endregion // Deshboard

        #endregion // CSTools_command

    } // class
}
