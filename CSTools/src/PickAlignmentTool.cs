/*
 * Interactive MicroStation tool that lets the user click an alignment and hands it to a callback,
 * or to the action of an ActionFor (the keyins and the docks).
 * Installing the tool starts element picking and opens the active edit connection. A data click
 * locates an element, turns it or its parent into an Alignment and asks for confirmation; on Yes
 * it calls the stored delegate and exits. A reset exits without a call, and exiting closes the
 * connection.
 */
using System;
using System.Windows.Forms;

using Bentley.DgnPlatformNET;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.SDK.Edit;
using Bentley.CifNET.SDK;
using Bentley.DgnPlatformNET.Elements;
using CSTools.Common;

namespace CSTools
{
    public delegate void DelegateAlignmentFu(Alignment alignment);

    public enum ActionFor { RoadTables, RailTables, RailTabParams, RailTabsPreview, RailTabCants, RailTTest, NoAction }

    class PickAlignmentTool : DgnElementSetTool
    {
        private ConsensusConnection m_con;

        private static ActionFor actionFor;

        public PickAlignmentTool(ActionFor action)
        {
            actionFor = action;
            delegateAlignmentFu = ActionForAlignment;
        }

        private static void ActionForAlignment(Alignment alignment)
        {
            switch (actionFor)
            {
            case ActionFor.RoadTables:
                RoadTables.RoadTablesMain.DrawRoadTablesForAlignment(alignment);
                break;
            case ActionFor.RailTables:
                RailTables.RailTablesMain.DrawRailTables(alignment);
                break;
            case ActionFor.RailTabParams:
                RailTables.RailParams.ActionTabsParams(alignment);
                break;
            case ActionFor.RailTabsPreview:
                RailTables.RailTabsPreview.ActionTabsPreview(alignment);
                break;
            case ActionFor.RailTabCants:
                RailTables.RailTabsCants.ActionTabsCants(alignment);
                break;
            case ActionFor.RailTTest:
                RailTables.RailTTest.ActionRailTTest(alignment);
                break;
            case ActionFor.NoAction:
                break;
            }
        }

        /// <summary>
        /// The field is static so that OnRestartTool can install a new instance with the same
        /// callback; every constructor call replaces it for all instances.
        /// </summary>
        private static DelegateAlignmentFu delegateAlignmentFu;
        public PickAlignmentTool(DelegateAlignmentFu delegateAlignmentFu)
        {
            PickAlignmentTool.delegateAlignmentFu = delegateAlignmentFu;
        }

        #region Service tool methods
        protected override void OnRestartTool()
        {
            InstallNewInstance(delegateAlignmentFu);
        }

        /// <summary>
        /// Close and Dispose run only when a connection was opened; the field is cleared either way
        /// before the base exit.
        /// </summary>
        protected override void ExitTool()
        {
            if (null != m_con)
            {
                m_con.Close();
                m_con.Dispose();
            }
            m_con = null;
            base.ExitTool();
        }

        /// <summary>
        /// After the tool is installed make sure the tool is able to receive locates and snaps.
        /// Also, start element selection and verify that a valid connection is in scope.
        /// </summary>
        protected override void OnPostInstall()
        {
            BeginPickElements();
            AccuSnap.LocateEnabled = true;
            AccuSnap.SnapEnabled = true;
            m_con = Bentley.CifNET.SDK.Edit.ConsensusConnectionEdit.GetActive();
            if (m_con == null)
                return;

            NotificationManager.OutputPrompt(DNAResources.Vyber_geometriu ?? "");
        }

        /// <summary>
        /// Locate and verify that it is a valid Alignment element. If it is, ask the user
        /// to confirm and pass it on.
        /// </summary>
        protected override bool OnDataButton(DgnButtonEvent ev)
        {
            // Trying to locate our alignment pick
            HitPath hitpath = this.DoLocate(ev, true, 0);
            if (hitpath == null) return false;
            Bentley.DgnPlatformNET.Elements.Element e = hitpath.GetCursorElement();
            if (e == null)
                return false;

            // A located part of a complex element is replaced by its parent, so the Alignment is
            // built from the whole element.
            Alignment a = e.ParentElement == null ? Alignment.CreateFromElement(m_con, e) : Alignment.CreateFromElement(m_con, e.ParentElement);
            if (a == null) return false;
            // Elements whose feature name lacks the text "Alignment" are ignored.
            if (a.FeatureName.IndexOf("Alignment") == -1) return false;
            if (System.Windows.Forms.MessageBox.Show(Properties.Resources.Pracovať_s_geometriou + " '" +
                a.Name + "' ?",
                                Properties.Resources.Výber_geometrie ?? "",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                delegateAlignmentFu(a);
                this.ExitTool();
            }
            // True is returned even after a No, so the tool stays active and the user can pick
            // another element.
            return true;
        }

        /// <summary>
        /// Always reports failure, so modifying elements through this tool does not succeed.
        /// </summary>
        public override StatusInt OnElementModify(Element element)
        {
            return StatusInt.Error;
        }

        /// <summary>
        /// Any Reset causes an exit from this tool.
        /// </summary>
        protected override bool OnResetButton(DgnButtonEvent ev)
        {
            this.ExitTool();
            return true;
        }

        public static void InstallNewInstance(DelegateAlignmentFu delegateFu)
        {
            delegateAlignmentFu = delegateFu;
            PickAlignmentTool tool = new PickAlignmentTool(delegateFu);
            tool.InstallTool();
        }

        public static void InstallNewInstance(ActionFor action)
        {
            PickAlignmentTool pickAlignmentTool = new PickAlignmentTool(action);
            pickAlignmentTool.InstallTool();
        }
        #endregion
    }
}
