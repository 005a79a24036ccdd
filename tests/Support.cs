/*
 * Supplies the harness the tests share: it finds the repository folders and the sample drawing,
 * and starts the host program as a separate mono process fed with typed lines. It also answers
 * modal Windows Forms dialogs raised by actions run in the test process. HostRun splits the
 * captured printout at each echoed "> " prompt, so tests can look up what followed a given line.
 * Paths.Load and ReportOf work inside the test process: they load a drawing and collect the report
 * file an action writes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSTools.Tests
{
    static class Paths
    {
        public static readonly string Root = FindRoot();
        public static string Stubs => Path.Combine(Root, "stubs");
        public static string Sample => Path.Combine(Stubs, "sample.drawing");
        public static string Data(string name) => Path.Combine(Root, "tests", "data", name);
        public static string Report => Path.GetTempPath() + "Information.txt";

        static string FindRoot()
        {
            // Walks up from the test binaries folder until one holds stubs/sample.drawing. If none
            // does, GetDirectoryName ends up returning null and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "sample.drawing"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>Loads a drawing in this process, with the Notepad stand-in on the PATH.</summary>
        public static void Load(string drawing)
        {
            string path = Environment.GetEnvironmentVariable("PATH") ?? "";
            // The StartsWith check stops repeated loads from prepending the stubs folder again.
            // The ':' separator is the Unix PATH form, as in HostRun.
            if (!path.StartsWith(Stubs)) Environment.SetEnvironmentVariable("PATH", Stubs + ":" + path);
            HostStandIn.Drawing.Load(drawing);
            // Enumerates and discards what TakeAdded returns right after the load, before any test
            // action runs.
            HostStandIn.Drawing.TakeAdded().ToList();
            Semafor.EverythingIsOK = true;
            // Creates the CSTools object only when Instance() reports none, so repeated loads in
            // one process reuse it.
            if (CSTools.Instance() == null) new CSTools(IntPtr.Zero);
        }

        /// <summary>Runs an action and returns the report it wrote for Notepad ("" when none).</summary>
        public static string ReportOf(Action action)
        {
            // Deleting first means a report left by an earlier action is never returned.
            // File.Delete does nothing when the file is absent.
            File.Delete(Report);
            action();
            return File.Exists(Report) ? File.ReadAllText(Report) : "";
        }
    }

    /// <summary>The host program run as a process: typed lines in, its printout by typed line out.</summary>
    class HostRun
    {
        public readonly string Output;

        public HostRun(string drawing, params string[] lines)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe") + "\" \"" + drawing + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            // The stubs folder is placed first on the child's PATH, so it is searched before the
            // inherited entries.
            info.EnvironmentVariables["PATH"] = Paths.Stubs + ":" + Environment.GetEnvironmentVariable("PATH");
            using (Process host = Process.Start(info))
            {
                // Every line is written up front, and closing stdin gives the host end of input
                // after the last one.
                foreach (string line in lines) host.StandardInput.WriteLine(line);
                host.StandardInput.Close();
                // Reading stdout to the end before WaitForExit keeps the host from blocking on a
                // full output pipe.
                Output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
            }
        }

        /// <summary>What the host printed for the n-th typed line equal to the given one (0 = before any line).</summary>
        public string After(string line, int occurrence = 1)
        {
            // Prefixing "\n" lets the first "> " echo split like the rest, so each section starts
            // with its typed line, which is trimmed and matched. First throws when the line was
            // typed fewer than occurrence times.
            var sections = ("\n" + Output).Split(new[] { "\n> " }, StringSplitOptions.None);
            return sections.Where(s => s.Split('\n')[0].Trim() == line).Skip(occurrence - 1).First();
        }

        /// <summary>
        /// Section 0 is everything printed before the first echoed line.
        /// </summary>
        public string Start => ("\n" + Output).Split(new[] { "\n> " }, StringSplitOptions.None)[0];

        /// <summary>
        /// Counts lines that start with "added " plus kind. For example, with kind "" a section
        /// holding one "added line" and one "added text" line gives 2.
        /// </summary>
        public static int Added(string section, string kind) => section.Split('\n').Count(l => l.StartsWith("added " + kind));
    }

    /// <summary>Answers the modal dialogs an action opens, in turn, and keeps their texts.</summary>
    class Dialogs
    {
        public readonly List<string> Seen = new List<string>();

        /// <summary>Each answer is a button text, "close", or a step that works on the dialog.</summary>
        public static Dialogs Run(Action action, params object[] answers)
        {
            var dialogs = new Dialogs();
            var queue = new Queue<object>(answers);
            var handled = new HashSet<Form>();
            // The WinForms timer ticks on the UI thread every 100 ms, and it keeps ticking while
            // the action waits in a modal dialog's message loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Takes the newest visible modal form not yet answered. The handled set stops a
                // form whose close is still pending from getting a second answer.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !handled.Contains(f));
                if (form == null) return;
                handled.Add(form);
                dialogs.Seen.Add(form.Text + ": " + string.Join(" ", Texts(form)));
                // Once the answers run out, each further dialog is closed.
                object answer = queue.Count > 0 ? queue.Dequeue() : "close";
                // A step marks the form unhandled again, so on the next tick the same dialog is
                // recorded again and gets the next answer, for example "OK" after a step that
                // fills a text box.
                if (answer is Action<Form> step) { step(form); handled.Remove(form); return; }
                // Ampersands are stripped, so "&Yes" matches "Yes". An answer that is neither a
                // step nor a string fails the cast.
                Button button = All(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == (string)answer);
                if (button != null) button.PerformClick(); else form.Close();
            };
            timer.Start();
            // The timer is stopped even when the action throws.
            try { action(); } finally { timer.Stop(); }
            return dialogs;
        }

        /// <summary>
        /// Depth first, with each control listed before its children.
        /// </summary>
        public static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// Gathers the form's private instance string fields by reflection, plus the texts of all
        /// labels and text boxes, and drops null or empty ones.
        /// </summary>
        static IEnumerable<string> Texts(Form form) =>
            form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string))
                .Select(f => f.GetValue(form) as string)
                .Concat(All(form).Where(c => c is Label || c is TextBox).Select(c => c.Text))
                .Where(t => !string.IsNullOrEmpty(t));
    }
}
