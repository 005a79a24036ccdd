/*
 * Copies the stored table settings from Properties.Settings.Default into plain fields when
 * constructed, so each Setts is a snapshot: settings changed later don't reach an instance already
 * made, and a new one must be created to see them.
 */
namespace CSTools
{
    /// <summary>
    /// Grafické nastavenia tabuliek (železnice rl*, cesty rd*) z uložených nastavení Properties.Settings
    /// </summary>
    public class Setts
    {
        public bool rlItalic;
        public uint rlColor;
        public string rlLevel;
        public double rlOffset;
        public bool rdItalic;
        public uint rdColor;
        public string rdLevel;
        public double rdOffset;

        public Setts()
        {
            Properties.Settings s = Properties.Settings.Default;
            rlItalic = s.rlItalic; rlColor = s.rlColor; rlLevel = s.rlLevel; rlOffset = s.rlOffset;
            rdItalic = s.rdItalic; rdColor = s.rdColor; rdLevel = s.rdLevel; rdOffset = s.rdOffset;
        }
    }
}
