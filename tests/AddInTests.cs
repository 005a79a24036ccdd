using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.MstnPlatformNET;
using CSTools.Common;
using CSTools.RailTables;
using Xunit;

namespace CSTools.Tests
{
    public class AddInTests
    {
        /// <summary>
        /// First throws when the loaded drawing has no alignment of that name, so a renamed
        /// alignment fails here rather than in an assertion.
        /// </summary>
        static Alignment Named(string name) => AlignmentHelper.GetAlignments().First(a => a.Name == name);

        /// <summary>Starts a pick (through the add-in), then picks the alignment at x,y and confirms it.</summary>
        static Dialogs Pick(Action start, double x, double y, params object[] answers)
        {
            // The command is started before Dialogs.Run, so it is already waiting for the data
            // point that Run sends.
            start();
            // "Yes" is put ahead of the caller's answers to confirm the picked alignment, so
            // Pick(start, 100, 1, "OK") answers "Yes" and then "OK".
            return Dialogs.Run(() => HostStandIn.Drawing.DataPoint(x, y), new object[] { "Yes" }.Concat(answers).ToArray());
        }

        static Action<Form> Type(string box, string text, string button) => form =>
        {
            // Find with true searches nested containers too, and [0] throws if no control has that
            // name.
            form.Controls.Find(box, true)[0].Text = text;
            // The click is queued with BeginInvoke, so it runs from the form's message loop after
            // this action returns rather than inside it.
            form.BeginInvoke(new Action(() => ((Button)form.Controls.Find(button, true)[0]).PerformClick()));
        };

        [Fact]
        public void AWrongHostStopsTheAddInAndEveryCommandRefuses()
        {
            Paths.Load(Paths.Sample);
            try
            {
                var addIn = new CSTools(IntPtr.Zero);
                object result = null;
                // Run is protected, hence the NonPublic flag. Invoking the MethodInfo of the
                // abstract AddIn.Run on the instance dispatches to the add-in's override, and the
                // boxed int it returns is compared below.
                Dialogs start = Dialogs.Run(() => result = typeof(AddIn).GetMethod("Run", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(addIn, new object[] { new string[0] }), "OK");
                Assert.Equal((int)StartupReturnValues.StartUnsuccessful, result);
                Assert.Contains("S T O P", Assert.Single(start.Seen));
                Dialogs about = Dialogs.Run(() => Keyin.CmdAboutCSTools(""), "OK");
                Assert.Contains("S T O P", Assert.Single(about.Seen));
                // Every dialog a refused command shows must contain the stop banner; commands that
                // show none also pass.
                Assert.Empty(Dialogs.Run(() => Keyin.CmdDrawRoadTablesAllAlignments(""), "OK").Seen.Where(s => !s.Contains("S T O P")));
            }
            finally { Semafor.EverythingIsOK = true; }
        }

        [Fact]
        public void LinesEndAGroupAndSpiralsJoinTheirArc()
        {
            Paths.Load(Paths.Data("rules.drawing"));
            var turns = TurnsCreator.CreateRailTurns(Named("TwoCurves"));
            Assert.Equal(new[] { "cac", "A" }, turns.Select(t => t.GetDNA()));
            Assert.Equal(new[] { "TwoCurves-T1", "TwoCurves-T2" }, turns.Select(t => t.TableName));
            // Rounding to six decimals absorbs the small error of stations computed along the
            // geometry.
            Assert.Equal(new[] { 50.0, 90, 150, 190 }, turns[0].turnnodes.Select(n => Math.Round(n.stationing, 6)));
            Assert.Equal(new[] { "A", "a" }, new RailAliTables(Named("Reverse")).tables.Select(t => t.GetDna()));
            var spirals = new RailAliTables(Named("TwoSpirals"));
            // The protocol text is passed as the failure message, so a failing run shows why the
            // tables were rejected.
            Assert.True(spirals.AllRight, spirals.protocol);
            Assert.Equal(new[] { "CC" }, spirals.tables.Select(t => t.GetDna()));
        }

        [Fact]
        public void RampRatiosComeFromTheCantChangeAlongEachSpiral()
        {
            Paths.Load(Paths.Data("rules.drawing"));
            var tables = new RailAliTables(Named("Mixed"));
            Assert.Equal(new[] { "PAP", "AC" }, tables.tables.Select(t => t.GetDna()));
            // Row [2] of the first table carries the ramp ratio of its first spiral.
            Assert.StartsWith("n=6.67; ", RailTablesMain.GetRailTableRows(tables.tables[0])[2]);
            var catq = new Catq(Catq.Kind.Rail) { rail_number = 1, rlType = 11, verticalThings = true };
            catq.alignments.Add(Named("Mixed"));
            // 833.3 agrees with Lk over the cant change: 50 m / 0.060 m.
            Assert.Contains("Lk=50.000m; n =833.3", GenerateTables.ViewTables(catq));
            catq.alignments[0] = Named("TwoCurves");
            // TwoCurves is expected to have no cants, so asking for cant rows gives a single
            // notice dialog naming it instead.
            Dialogs shown = Dialogs.Run(() => GenerateTables.ViewTables(catq), "OK");
            Assert.Contains("TwoCurves - Prevýšenia nie sú k dispozícii", Assert.Single(shown.Seen));
        }

        [Fact]
        public void ASpiralThatDoesNotMeetItsArcIsReportedAndNotDrawn()
        {
            Paths.Load(Paths.Data("rules.drawing"));
            var tables = new RailAliTables(Named("BadSpiral"));
            Assert.False(tables.AllRight);
            Assert.Contains("špirála prechádza na následný kružnicový oblúk s iným zakrivením", tables.protocol);
            Dialogs shown = Dialogs.Run(() => RailTablesMain.DrawRailTables(Named("BadSpiral")), "OK");
            Assert.Contains("s iným zakrivením", Assert.Single(shown.Seen));
            // A rejected alignment must leave nothing in the drawing.
            Assert.Empty(HostStandIn.Drawing.TakeAdded());
        }

        [Fact]
        public void RailDockReports()
        {
            Paths.Load(Paths.Sample);
            CSTools addIn = CSTools.Instance();
            string preview = Paths.ReportOf(() => Pick(addIn.RailTablesPreview, 100, 1));
            Assert.Contains("Tabuľka č.1, DNA: CAC", preview);
            Assert.Contains("R=1200m", preview);
            // lp=79.996 agrees with the long chord of an 80 m clothoid ending at R 1200 m: about
            // 79.991 along the tangent and 0.889 across it.
            Assert.Contains("n=8.33; lp=79.996m; lo=80.000m; klotoida", preview);
            string parameters = Paths.ReportOf(() => Pick(addIn.RailTablesParams, 100, 1));
            Assert.Contains("Tabuľka č.1: CAC", parameters);
            // 309.839 is sqrt(R * L) = sqrt(1200 * 80), as Spiral.Constant computes it for a
            // spiral starting on a straight.
            Assert.Contains("Parameter A: 309.839", parameters);
            Assert.Contains("Polomer: 1200.000 m", parameters);
            string cants = Paths.ReportOf(() => Pick(addIn.RailTablesCants, 100, 1));
            Assert.Contains("Station=280.000 m", cants);
            // With 100 km/h, R 1200 m and the 11.8 shown in the cant row, 11.8 * 100² / 1200 =
            // 98.3 mm, and 98.3 − 120 gives the −21.7 mm deficiency.
            Assert.Contains("EquilibriumCant=98.3 mm", cants);
            Assert.Contains("CantDeficiency=-21.7 mm", cants);
            string test = Paths.ReportOf(() => Pick(addIn.RailTablesTest, 100, 1));
            Assert.Contains("Bez závad", test);
            Assert.Contains("T1=CAC", test);
            string info = Paths.ReportOf(RailTablesMain.RailAlignmentInfo);
            Assert.Contains("Geometria: 'Rail1', DNA: -CAC-", info);
            Assert.Contains("Geometria: 'Road1', DNA: -a-", info);
            // These reports only print, so nothing may be added to the drawing.
            Assert.Empty(HostStandIn.Drawing.TakeAdded());
        }

        static Catq RailCatq(int type, bool cants)
        {
            // rail_number feeds the label, as in R1(1) below and R3(1) in the pick test.
            var catq = new Catq(Catq.Kind.Rail) { rail_number = 1, rlType = type, verticalThings = cants };
            catq.alignments.Add(Named("Rail1"));
            return catq;
        }

        [Fact]
        public void StudyTypeRailTextWithAndWithoutCantRows()
        {
            Paths.Load(Paths.Sample);
            string plain = Paths.ReportOf(() => GenerateTables.ViewTables(RailCatq(11, false)));
            Assert.Contains("R1(1)=1200.000m", plain);
            // The newline right after Li and Lk shows that no cant fields follow when
            // verticalThings is false.
            Assert.Contains("Li=150.000m" + Environment.NewLine, plain);
            Assert.Contains("V1=100km/h; V2=80km/h", plain);
            Assert.Contains("Lk=80.000m" + Environment.NewLine, plain);
            Assert.DoesNotContain("D=", plain);
            string withCants = GenerateTables.ViewTables(RailCatq(11, true));
            Assert.Contains("D=120mm; Li=150.000m", withCants);
            Assert.Contains("E1=22mm; E2=58mm", withCants);
            // 666.7 agrees with Lk over D, 80 m / 0.120 m, and the two ratios after it are that
            // divided by each speed: 666.7 / 100 ≈ 6.7 and 666.7 / 80 ≈ 8.3.
            Assert.Contains("Lk=80.000m; n =666.7=6.7V1=8.3V2", withCants);
            // 0.222 agrees with L² / (24 R) = 80² / (24 * 1200).
            Assert.Contains("; m=0.222m", GenerateTables.ViewTables(RailCatq(13, false)));
            Assert.Empty(HostStandIn.Drawing.TakeAdded());
        }

        [Fact]
        public void RoadTypesGiveTheirTables()
        {
            Paths.Load(Paths.Sample);
            var catq = new Catq(Catq.Kind.Road) { rdType = 51 };
            catq.alignments.Add(Named("Rail1"));
            string text = GenerateTables.ViewTables(catq);
            // The road table repeats A = sqrt(1200 * 80) to two decimals.
            Assert.StartsWith("1" + Environment.NewLine + "A=309.84 | L=80.00" + Environment.NewLine + "R=1200.00", text);
            catq.rdType = 52;
            Assert.StartsWith("Rail1-1" + Environment.NewLine, GenerateTables.DrawTables(catq));
            // Type 52 draws, and TakeAdded counts what that call added.
            Assert.Equal(15 + 6, HostStandIn.Drawing.TakeAdded().Count());
        }

        [Fact]
        public void ParametersOkStoresWhatANewCatqReadsBackAndABadNumberStoresNothing()
        {
            Paths.Load(Paths.Sample);
            Dialogs.Run(() => new Parameters().ShowDialog(), (Action<Form>)(f =>
            {
                f.Controls.Find("textBox_farba_z", true)[0].Text = "7";
                f.Controls.Find("textBox_odsadenie_c", true)[0].Text = "55";
                f.Controls.Find("comboBox_levels_z", true)[0].Text = "CST_RailTables";
                ((Button)f.Controls.Find("button_ok", true)[0]).PerformClick();
            }));
            // A fresh Catq reads the stored settings, so this checks what OK saved, not what the
            // form still holds.
            var stored = new Catq();
            Assert.Equal(7u, stored.Cst_rltab_color);
            Assert.Equal(55, stored.Cst_rdtab_offset);
            Assert.Equal("CST_RailTables", stored.Cst_rltab_level);
            Assert.Equal(7u, stored.setts.rlColor);
            // The typed "abc" is not a valid colour. The second dialog is the warning, and the
            // colour stored earlier stays 7.
            Dialogs bad = Dialogs.Run(() => new Parameters().ShowDialog(), Type("textBox_farba_z", "abc", "button_ok"), "close", "close");
            Assert.StartsWith("Upozornenie: ", bad.Seen[1]);
            Assert.Equal(7u, new Catq().Cst_rltab_color);
        }

        [Fact]
        public void AnOffsetThatIsNotANumberKeepsItsDefault()
        {
            Paths.Load(Paths.Sample);
            // "6o" ends in a letter, so it cannot parse as an integer.
            Environment.SetEnvironmentVariable("CST_RDTAB_OFFSET", "6o");
            try
            {
                // The constructor is not public, hence Activator with nonPublic true.
                var cfgvars = (Cfgvars)Activator.CreateInstance(typeof(Cfgvars), true);
                Assert.Equal(60, cfgvars.Cst_rdtab_offset);
                Assert.False(cfgvars.CfgVarsInitialization());
            }
            finally { Environment.SetEnvironmentVariable("CST_RDTAB_OFFSET", null); }
        }

        [Fact]
        public void ANonIntegerRailNumberIsRefusedWithTheWarning()
        {
            Paths.Load(Paths.Sample);
            // Seen[1] is the dialog after the form, which must quote the rejected text.
            Dialogs shown = Dialogs.Run(() => new CataloqueForm(RailCatq(11, false)).ShowDialog(), Type("textBox_cislogeometrie", "12a", "button_draw"), "OK", "close");
            Assert.Contains("'12a'", shown.Seen[1]);
            Assert.Empty(HostStandIn.Drawing.TakeAdded());
        }

        [Fact]
        public void DescribeRailCurvesDrawsThePickedAlignment()
        {
            Paths.Load(Paths.Sample);
            // Adding the two actions makes one delegate that runs in order: the radio button is
            // checked first, then the number is typed and the click queued.
            Action<Form> chooseStudy = f => ((RadioButton)f.Controls.Find("radioButton11", true)[0]).Checked = true;
            Pick(CSTools.Instance().RailDrawOne, 100, 1, chooseStudy + Type("textBox_cislogeometrie", "3", "button_draw"));
            var all = HostStandIn.Drawing.TakeAdded().ToList();
            // All added elements are joined into the message, so a miscount shows what was drawn.
            Assert.True(all.Count == 1, string.Join("\n", all));
            string added = all[0];
            // The typed number 3 appears as R3(1), and the element joins both the alignment group
            // and its first table group.
            Assert.Contains("groups=Rail1,Rail1-T1 text=\"R3(1)=1200.000m", added);
        }

        [Fact]
        public void OverviewListsAlignmentsWithSpeedsAndCants()
        {
            Paths.Load(Paths.Sample);
            string report = Paths.ReportOf(CSTools.Instance().Alignments);
            Assert.Contains("Počet geometrií:: 4", report);
            Assert.Contains("Z:100 | K:100 km/h", report);
            Assert.Contains("Z:160 | K:160 km/h", report);
            Assert.Contains("Prevýšenie: Rail1_V2", report);
            string road1 = report.Substring(report.IndexOf("Geometria: 'Road1'"));
            Assert.Contains("Neobsahuje tabuľku rýchlostí", road1.Substring(0, road1.IndexOf("Geometria: 'Line1'") > 0 ? road1.IndexOf("Rail2") : road1.Length));
        }

        [Fact]
        public void CantsReportListsEachCantWithComputedValues()
        {
            Paths.Load(Paths.Sample);
            string report = Paths.ReportOf(() => Pick(CSTools.Instance().RailCantDialog, 100, 1));
            // Cants must be reported in order, V1 before V2.
            Assert.True(report.IndexOf("Cant Name: Rail1_V1") < report.IndexOf("Cant Name: Rail1_V2"));
            string row = report.Split('\n').First(l => l.StartsWith("FullCant"));
            // RemoveEmptyEntries drops the padding between columns, so only the values are
            // compared.
            Assert.Equal(new[] { "FullCant", "280", "m", "100", "km/h", "150", "98.3", "mm", "120", "mm", "-21.7", "mm", "1200", "m", "11.80", "14.40" },
                row.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void AnAlignmentWithoutCantsGetsTheNoticeAndNoReport()
        {
            Paths.Load(Paths.Sample);
            Dialogs notice = null;
            // notice is set inside the lambda, so the dialogs stay readable after ReportOf
            // returns.
            string report = Paths.ReportOf(() => notice = Pick(CSTools.Instance().RailCantDialog, 50, 1000, "OK"));
            Assert.Contains("neobsahuje žiadne prevýšenia", string.Join(" ", notice.Seen));
            // No report at all may be written for an alignment without cants.
            Assert.Equal("", report);
        }

        [Fact]
        public void ElementReportPrintsEachTablesDnaAndParameters()
        {
            Paths.Load(Paths.Sample);
            // The element report is expected to give each table's DNA together with element type,
            // spiral kind and radius.
            string report = Paths.ReportOf(() => Pick(ElementsInfo.Show, 100, 1));
            Assert.Contains("Parametre elementov geometrie", report);
            Assert.Contains("Tabuľka č.1: CAC", report);
            Assert.Contains("Typ: Spiral (Clothoid)", report);
            Assert.Contains("Polomer: 1200.000 m", report);
        }
    }
}
