using System.Windows.Forms;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.SDK;
using Bentley.CifNET.SDK.Edit;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;

namespace CSTools
{
	internal class PickAlignmentTool : DgnElementSetTool
	{
		private ConsensusConnection m_con = null;

		private static ActionFor actionFor;

		public PickAlignmentTool(ActionFor action)
		{
			actionFor = action;
		}

		protected override void OnRestartTool()
		{
			InstallNewInstance(actionFor);
		}

		protected override void ExitTool()
		{
			if (m_con != null)
			{
				m_con.Close();
				m_con.Dispose();
			}
			m_con = null;
			base.ExitTool();
		}

		protected override void OnPostInstall()
		{
			BeginPickElements();
			AccuSnap.LocateEnabled = true;
			AccuSnap.SnapEnabled = true;
			m_con = ConsensusConnectionEdit.GetActive();
			if (m_con == null)
			{
				return;
			}
			NotificationManager.OutputPrompt("Vyber geometriu");
		}

		protected override bool OnDataButton(DgnButtonEvent ev)
		{
			HitPath hitPath = DoLocate(ev, true, 0);
			if (hitPath == null)
			{
				return false;
			}
			Element cursorElement = ((DisplayPath)(object)hitPath).GetCursorElement();
			if (cursorElement == null)
			{
				return false;
			}
			Alignment alignment = ((!((Element)cursorElement.ParentElement == (Element)null)) ? Alignment.CreateFromElement(m_con, cursorElement.ParentElement) : Alignment.CreateFromElement(m_con, cursorElement));
			if ((ConsensusItem)alignment == (ConsensusItem)null)
			{
				return false;
			}
			if (MessageBox.Show("Pracovať s geometriou '" + ((NamedModelEntity)alignment).Name + "' ?", "CSTool", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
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
			return true;
		}

		public override StatusInt OnElementModify(Element element)
		{
			return StatusInt.Error;
		}

		protected override bool OnResetButton(DgnButtonEvent ev)
		{
			((DgnTool)this).ExitTool();
			return true;
		}

		public static void InstallNewInstance(ActionFor action)
		{
			PickAlignmentTool pickAlignmentTool = new PickAlignmentTool(action);
			((DgnTool)pickAlignmentTool).InstallTool();
		}
	}
}
