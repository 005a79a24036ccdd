/*
 * Writes timestamped lines to a log file in the user's temp folder, and can also show a message
 * box or open the log in Notepad. A single shared instance is created the first time Instance is
 * read. Its constructor resets the file, so every later Write call appends to the file that the
 * current process started.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;
using CSToolib.Properties;
using Bentley.MstnPlatformNET;

namespace CSToolib
{
    public class Logger
    {
        private static readonly Object padlock = new Object();

        public static Logger Instance
        {
            get
            {
                // The lock keeps two threads from each creating an instance, which would reset the
                // file twice.
                lock (padlock)
                {
                    if (instance == null)
                        instance = new Logger();
                    return instance;
                }
            }
        }

        private static Logger instance = null;
        private static string loggfile = String.Empty;

        private Logger()
        {
            loggfile = System.IO.Path.GetTempPath() + "cstools_looger.log";

            System.IO.File.WriteAllText(loggfile, "==================" + Environment.NewLine + "= CSTools Logger =" + Environment.NewLine + "==================" + Environment.NewLine);
        }

        public void Write(bool positive, string text)
        {
            string istp = positive ? "+" : "-";

            // Each line is tab-separated: the timestamp, then + or - taken from positive, then the
            // text.
            System.IO.File.AppendAllText(loggfile, String.Format("{0}\t{1}\t{2}" + Environment.NewLine, DateTime.Now, istp, text));
        }

        public void WriteAndDisplay(bool positive, string text)
        {
            Write(positive, text);

            MessageBox.Show(text, Resources.Oznam, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void Write(string text)
        {
            // The empty second column keeps unmarked lines aligned with the entries marked + or -.
            System.IO.File.AppendAllText(loggfile, String.Format("{0}\t\t{1}" + Environment.NewLine, DateTime.Now, text));
        }

        public bool Show()
        {
            if (!System.IO.File.Exists(loggfile))
                return false;

            using (var proc = new Process
            {
                StartInfo = { FileName = "notepad.exe", Arguments = loggfile }
            })
            {
                return proc.Start();
            }
        }
    }
}
