/*
 * Checks the host program end to end by running it once with a scripted sequence of keyins, dialog
 * answers and point picks, then reading the printout section that follows each typed line.
 * HostSession is a class fixture, so xUnit builds it once and every test in HostSessionTests reads
 * the same output. Those tests pick sections by occurrence, in the order the lines were typed.
 * HostStartTests starts a separate host with an edited drawing to check a failed start.
 */
using System.IO;
using Xunit;

namespace CSTools.Tests
{
    /// <summary>One run of the host program with the sample drawing, typed keyins and answers.</summary>
    public class HostSession
    {
        /// <summary>
        /// The tests depend on this order: the n-th "Yes" here is what After("Yes", n) returns. For
        /// example, the third one confirms the first RAILTABLES ONE pick.
        /// </summary>
        internal readonly HostRun Run = new HostRun(Paths.Sample,
            "CSTOOLS ABOUT", "OK",
            "cstools test", "OK",
            "CSTOOLS ALIGNMENTS INFO", "Zavri",
            "CSTOOLS NOTREADY", "OK",
            "CSTOOLS NOSUCH",
            "CSTOOLS ROADTABLES ALL", "No",
            "CSTOOLS ROADTABLES ALL", "Yes",
            "CSTOOLS ROADTABLES ONE", "point 5000,5000", "point 100,1", "Yes",
            "CSTOOLS ROADTABLES INFO", "OK", "point 100,1",
            "CSTOOLS RAILTABLES ONE", "point 100,1", "Yes",
            "CSTOOLS RAILTABLES ONE", "point 150,4000", "Yes", "OK",
            "CSTOOLS RAILTABLES ALL", "Yes", "OK", "OK",
            "quit");
    }

    public class HostSessionTests : IClassFixture<HostSession>
    {
        readonly HostRun run;
        public HostSessionTests(HostSession session) { run = session.Run; }

        [Fact]
        public void StartChecksTheHostAndReadsEveryConfigurationVariable()
        {
            Assert.Contains("started StartSuccessful", run.Start);
            Assert.Contains("Štart CSTools", run.Start);
            // The log sits at a fixed temp path that HostStartTests also reads, so the runs must
            // not overlap; the assembly turns off parallel test runs.
            string log = File.ReadAllText(Path.GetTempPath() + "cstools_looger.log");
            Assert.Contains("Kontrola produktu: OpenRailDesigner verzia 10.12.00.40 - OK", log);
            Assert.Contains("Všetky konfiguračné premenné boli načítané", log);
        }

        [Fact]
        public void KeyinsReachTheirDialogs()
        {
            Assert.Contains("dialog O aplikácii", run.After("CSTOOLS ABOUT"));
            Assert.Contains("CSToolsTest", run.After("cstools test"));
            Assert.Contains("Funkcia bude implementovaná v nasledujúcej verzii", run.After("CSTOOLS NOTREADY"));
            Assert.Contains("unknown keyin: CSTOOLS NOSUCH", run.After("CSTOOLS NOSUCH"));
            Assert.Contains("RoadAlignmentInfo", run.After("CSTOOLS ROADTABLES INFO"));
        }

        [Fact]
        public void AlignmentsInfoListsTheNamedFinalAlignments()
        {
            string info = run.After("CSTOOLS ALIGNMENTS INFO");
            Assert.Contains("Rail1 | Rail_Alignment", info);
            Assert.Contains("Road1 | Road_Alignment", info);
            Assert.Contains("Line1 | Road_Alignment", info);
            Assert.Contains("Rail2 | Rail_Alignment", info);
            Assert.DoesNotContain("Draft1", info);
            // Splitting on '|' gives one part more than there are pipes, so 4 means exactly four
            // name and type lines were listed.
            Assert.Equal(4, info.Split('|').Length - 1);
        }

        [Fact]
        public void RoadTablesForAllAlignmentsDrawOnlyWhenConfirmed()
        {
            // Kind "" matches every "added " line, so nothing at all may be added after the first
            // "No".
            Assert.Equal(0, HostRun.Added(run.After("No"), ""));
            string drawn = run.After("Yes");
            // The count message is printed under the second ROADTABLES ALL keyin, the one answered
            // with Yes.
            Assert.Contains("Našli sa 4 geometrie", run.After("CSTOOLS ROADTABLES ALL", 2));
            Assert.Contains("added text level=CST_RoadTables color=3 groups=Rail1,Rail1-T1 text=\"Rail1-T1\"", drawn);
            Assert.Contains("text=\"A=309.84\"", drawn);
            Assert.Contains("text=\"L=80.00\"", drawn);
            Assert.Contains("groups=Rail1,Rail1-T1 text=\"R=1200.00\"", drawn);
            Assert.Contains("groups=Road1,Road1-T1 text=\"R=300.00\"", drawn);
            Assert.Contains("groups=Rail2,Rail2-T1 text=\"A=173.21\"", drawn);
            // Counts line elements on the road tables level within that Yes section only.
            Assert.Equal(15 + 7 + 11, HostRun.Added(drawn, "line level=CST_RoadTables color=3"));
        }

        [Fact]
        public void RoadTablesForOnePickedAlignment()
        {
            Assert.Contains("prompt Vyber geometriu", run.After("CSTOOLS ROADTABLES ONE"));
            // The section holds only the echoed pick, so this point printed nothing.
            Assert.Equal("point 5000,5000", run.After("point 5000,5000").Trim());
            Assert.Contains("Pracovať s geometriou 'Rail1' ?", run.After("point 100,1"));
            // The second Yes confirms Rail1, so no Road1 table may be drawn.
            string drawn = run.After("Yes", 2);
            Assert.Contains("groups=Rail1,Rail1-T1 text=\"R=1200.00\"", drawn);
            Assert.DoesNotContain("Road1", drawn);
            // This second pick at 100,1 is the one typed after ROADTABLES INFO and its OK.
            Assert.Contains("no active tool", run.After("point 100,1", 2));
        }

        [Fact]
        public void RailTablesForOnePickedAlignment()
        {
            // The third Yes confirms the RAILTABLES ONE pick at 100,1, and the fourth follows the
            // pick at 150,4000.
            string drawn = run.After("Yes", 3);
            Assert.Contains("added text level=CST_RailTables", drawn);
            Assert.Contains("groups=Rail1,T1 text=\"R=1200m | V=80km/h; p=120mm;  I=-57mm; alfa=12.201879g; do=150m; Do=310m | n=8.33; lp=79.996m; lo=80.000m; klotoida | n=8.33;", drawn);
            Assert.Contains("Pre oblúk AC v staničení 100m nie sú definované prevýšenia", run.After("Yes", 4));
        }

        [Fact]
        public void RailTablesForAllAlignments()
        {
            Assert.Contains("Nepodporovaný druh železničnej tabuľky", run.After("Yes", 5));
            // After would stop at the next typed line, so everything from the last RAILTABLES ALL
            // echo to the end is taken, covering its Yes, both OK answers and quit.
            string output = run.Output.Substring(run.Output.LastIndexOf("> CSTOOLS RAILTABLES ALL"));
            Assert.Equal(2, HostRun.Added(output, "text level=CST_RailTables"));
        }
    }

    public class HostStartTests
    {
        [Fact]
        public void AMissingConfigurationVariableMakesAnUnsuccessfulStart()
        {
            // Copies the sample drawing to a temp file without the lines that start with cfg
            // CST_RDTAB_COLOR, then runs a host that only quits.
            string drawing = Path.GetTempFileName();
            File.WriteAllLines(drawing, System.Array.FindAll(File.ReadAllLines(Paths.Sample), l => !l.StartsWith("cfg CST_RDTAB_COLOR")));
            var run = new HostRun(drawing, "quit");
            Assert.Contains("started StartUnsuccessful", run.Start);
            Assert.Contains("STOP: aplikácia je zastavená", run.Start);
            Assert.Contains("CST_RDTAB_COLOR             premenná nenájdená", File.ReadAllText(Path.GetTempPath() + "cstools_looger.log"));
        }
    }
}
