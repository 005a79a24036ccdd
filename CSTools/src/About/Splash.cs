/*
 * Shows a small centred window whose label reports either a start or a stop, in green or
 * orange-red, and then closes itself through a timer.
 */
using System.Drawing;
using System.Windows.Forms;
using CSTools.Properties;

namespace CSTools.About
{
    /// <summary>
    /// Úvodné okno pri štarte: oznámi úspešný štart alebo zastavenie aplikácie a po chvíli sa zatvorí.
    /// </summary>
    public class Splash : Form
    {
        /// <summary>
        /// The interval is in milliseconds, so the window closes about three seconds after the
        /// countdown starts.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 3000 };

        public Splash(bool ok)
        {
            Text = Resources.Spustanie;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 60);
            Controls.Add(new Label
            {
                Text = ok ? Resources.Štart + " " + About.NamVer() : Resources.STOP_aplikácia_je_zastavená,
                ForeColor = ok ? Color.DarkGreen : Color.OrangeRed,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter
            });
            // The countdown starts in the constructor, not when the window is shown, and the timer
            // is stopped before Close so the tick runs only once.
            timer.Tick += (s, e) => { timer.Stop(); Close(); };
            timer.Start();
        }
    }
}
