using System;
using System.IO;

namespace CSTools {
	public class Logger {
		private static readonly object padlock = new object();

		private static string loggfile = string.Empty;

		private Logger() {
			loggfile = Path.GetTempPath() + "cstools_looger.log";
			File.WriteAllText(loggfile, "==================\r\n= CSTools Logger =\r\n==================\r\n");
		}

		private static Logger instance = null;
		public static Logger Instance {
			get {
				lock (padlock) {
					if (instance == null) {
						instance = new Logger();
					}
					return instance;
				}
			}
		}

		public void Write(bool positive, string text) {
			string ret = positive ? "*" : "x";
			File.AppendAllText(loggfile, $"{DateTime.Now}\t{ret}\t{text}\r\n");
		}

		public void Show() {
			GG.Notepad(loggfile);
		}
	}
}
