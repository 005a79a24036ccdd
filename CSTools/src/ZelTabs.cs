/*
 * Shows an information message box saying the feature comes in a later version.
 */
namespace CSTools
{
    using System.Windows.Forms;

    public class ZelTabs
    {
        public static void NotYetReady()
        {
            MessageBox.Show("Funkcia bude implementovaná v nasledujúcej verzii", "Informácia", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
