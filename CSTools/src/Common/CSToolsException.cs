/*
 * Defines the tool's own exception. When it is built with verbose set, it logs its message through
 * Logger.Instance and shows it in a warning box at construction, so code that catches it need not
 * report it again.
 */
using System;
using System.Windows.Forms;
using CSToolib;

namespace CSTools.Common
{
	public class CSToolsException : ApplicationException
	{
		public CSToolsException(Boolean verbose, String message) : base(message)
		{
			if (verbose)
			{
				Logger.Instance.Write(false, message);
				MessageBox.Show(message, Properties.Resources.Upozornenie, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// The message is origin plus event, and this identical text is what gets logged and shown.
		/// </summary>
		public CSToolsException(Boolean verbose, String origin, String mes) : base("Issue origin: " + origin + "\r\nEvent: " + mes)
		{
			String smessage = "Issue origin: " + origin + "\r\nEvent: " + mes;

			if (verbose)
			{
				Logger.Instance.Write(false, smessage);
				MessageBox.Show(smessage, Properties.Resources.Upozornenie, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// inner.Message is read while calling the base constructor, so a null inner throws
		/// NullReferenceException before the body runs.
		/// </summary>
		public CSToolsException(Boolean verbose, String origin, System.Exception inner) : base("Issue origin: " + origin + "\r\nEvent: " + inner.Message,inner)
		{
			String smessage = "Issue origin: " + origin + "\r\nEvent: " + inner.Message;

			if (verbose)
			{
				Logger.Instance.Write(false, smessage);
				MessageBox.Show(smessage, Properties.Resources.Upozornenie, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
