// Stand-in for the host program: loads the drawing and the add-in, creates the [AddIn] class and
// calls Run, then takes typed lines on standard input: a keyin from the add-in's commands.xml,
// "point X,Y" (a data point for the active tool), "reset", "quit". While a dialog is open, a typed
// line presses the dialog's button of that text ("close" closes it). Every dialog and window the
// add-in opens is printed, and after each line every element the add-in added ("added ...").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Bentley.MstnPlatformNET;

static class Program
{
    static Control ui;
    static Assembly addIn;
    static readonly Dictionary<string, string> keyins = new Dictionary<string, string>();
    static readonly HashSet<Form> seen = new HashSet<Form>();
    static volatile bool busy;

    [STAThread]
    static int Main(string[] args)
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        HostStandIn.Drawing.Load(args.Length > 0 ? args[0] : Path.Combine(dir, "sample.drawing"));
        addIn = Assembly.LoadFrom(Path.Combine(dir, "CSTools.dll"));
        XElement table = XElement.Load(addIn.GetManifestResourceStream("commands.xml"));
        foreach (XElement k in table.Elements("Keyin"))
            keyins[(string)k.Attribute("words")] = (string)table.Attribute("class") + "." + (string)k.Attribute("method");

        ui = new Control();
        ui.CreateControl();
        ui.BeginInvoke(new Action(Start));
        new Thread(ReadInput) { IsBackground = true }.Start();
        Application.Run();
        return 0;
    }

    static void Start()
    {
        busy = true;
        try
        {
            Type type = Types(addIn).First(t => t.GetCustomAttributes(typeof(AddInAttribute), false).Length > 0);
            // The constructor gets IntPtr.Zero where MicroStation passes the loaded program's
            // descriptor, and Run below gets an empty argument array rather than the words of the
            // load keyin.
            var instance = (AddIn)Activator.CreateInstance(type, IntPtr.Zero);
            object result = typeof(AddIn).GetMethod("Run", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(instance, new object[] { new string[0] });
            Console.WriteLine("started " + (StartupReturnValues)(int)result);
        }
        catch (Exception ex) { Console.WriteLine("error " + (ex.InnerException ?? ex).Message); }
        finally { busy = false; Flush(); }
    }

    static IEnumerable<Type> Types(Assembly assembly)
    {
        try { return assembly.GetTypes(); }
        catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null); }
    }

    /// <summary>Reads lines and hands each to the UI thread once the previous one is done or waits in a dialog.</summary>
    static void ReadInput()
    {
        string line;
        WaitReady();
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            string input = line;
            ui.Invoke(new Action(() => Console.WriteLine("> " + input)));
            if ((bool)ui.Invoke(new Func<bool>(() => Dialog() != null))) ui.Invoke(new Action(() => Answer(input)));
            else if (input.Equals("quit", StringComparison.OrdinalIgnoreCase)) break;
            else
            {
                busy = true;
                ui.BeginInvoke(new Action(() => Execute(input)));
            }
            WaitReady();
        }
        if ((bool)ui.Invoke(new Func<bool>(() => Dialog() != null))) Console.WriteLine("input ended with a dialog open");
        ui.Invoke(new Action(Flush));
        Thread.Sleep(300); // let the report viewers started by the add-in print
        Environment.Exit(0);
    }

    static void WaitReady()
    {
        while (true)
        {
            Thread.Sleep(50);
            if ((bool)ui.Invoke(new Func<bool>(() => { Flush(); return !busy || Dialog() != null; }))) return;
        }
    }

    static void Execute(string line)
    {
        try
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words[0].Equals("point", StringComparison.OrdinalIgnoreCase) && words.Length > 1)
            {
                string[] xy = words[1].Split(',');
                if (!HostStandIn.Drawing.DataPoint(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture)))
                    Console.WriteLine("no active tool");
                return;
            }
            if (words[0].Equals("reset", StringComparison.OrdinalIgnoreCase))
            {
                if (!HostStandIn.Drawing.Reset()) Console.WriteLine("no active tool");
                return;
            }
            string upper = string.Join(" ", words).ToUpperInvariant();
            string key = keyins.Keys.Where(k => upper == k || upper.StartsWith(k + " ")).OrderByDescending(k => k.Length).FirstOrDefault();
            if (key == null)
            {
                Console.WriteLine("unknown keyin: " + line);
                return;
            }
            string target = keyins[key];
            int dot = target.LastIndexOf('.');
            MethodInfo method = addIn.GetType(target.Substring(0, dot)).GetMethod(target.Substring(dot + 1));
            // The argument arrives upper-cased, with runs of spaces collapsed to one, unlike
            // MicroStation, which passes the rest of the keyin as typed; when several command
            // words fit, the longest one is chosen.
            method.Invoke(null, new object[] { upper.Substring(key.Length).Trim() });
        }
        catch (Exception ex) { Console.WriteLine("error " + (ex.InnerException ?? ex).Message); }
        finally { busy = false; Flush(); }
    }

    /// <summary>The open modal dialog waiting for an answer, if any.</summary>
    static Form Dialog()
    {
        Report();
        return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f.DialogResult == DialogResult.None);
    }

    static void Answer(string line)
    {
        Form dialog = Dialog();
        if (line.Equals("close", StringComparison.OrdinalIgnoreCase)) { dialog.Close(); return; }
        Button button = Controls(dialog).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "").Equals(line, StringComparison.OrdinalIgnoreCase));
        if (button == null) Console.WriteLine("no button " + line);
        else button.PerformClick();
    }

    static void Flush()
    {
        Report();
        foreach (string element in HostStandIn.Drawing.TakeAdded()) Console.WriteLine("added " + element);
    }

    /// <summary>Prints each form the add-in opens, once: its title, texts and buttons.</summary>
    static void Report()
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
        {
            if (!form.Visible || !seen.Add(form)) continue;
            Console.WriteLine((form.Modal ? "dialog " : "window ") + form.Text);
            foreach (string text in Texts(form)) Console.WriteLine("  " + text);
            var buttons = Controls(form).OfType<Button>().Select(b => "[" + b.Text.Replace("&", "") + "]").ToList();
            if (buttons.Count > 0) Console.WriteLine("  " + string.Join(" ", buttons));
        }
        seen.RemoveWhere(f => f.IsDisposed || !f.Visible);
    }

    static IEnumerable<Control> Controls(Control parent) =>
        parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

    static IEnumerable<string> Texts(Form form)
    {
        // a message box keeps its message in a field of its own form class
        foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)))
        {
            string text = field.GetValue(form) as string;
            if (!string.IsNullOrEmpty(text) && text != form.Text) yield return text.Replace("\r", "").Replace("\n", " | ");
        }
        foreach (Control c in Controls(form))
        {
            if (c is Label || c is TextBox) { if (c.Text.Length > 0) yield return c.Text.Replace("\r", "").Replace("\n", " | "); }
            else if (c is ListView list) foreach (ListViewItem item in list.Items) yield return string.Join(" | ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
        }
    }
}
