/*
 * Lets the user pick a rail or road curve-table style, shows a matching description and example
 * picture, and passes the choice on to GenerateTables. The constructor sets the texts and wires
 * the style buttons. On Load, the saved settings in catq are applied to the controls, which fires
 * the change handlers and paints the first preview. Each handler stores its chosen type in
 * rlSelectedRadioButton or rdSelectedRadioButton and ticks the matching rail or road switch.
 * CollectSettings copies these fields and the checkboxes into the shared catq, and SaveSettings
 * stores them before drawing or listing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CSTools.Common;
using CSTools.Properties;
using System.Reflection;
using System.IO;

namespace CSTools
{
    /// <summary>
    /// Funkcia pracujuca s ustrednym formom popisu oblukov
    /// .
    /// </summary>
    public partial class CataloqueForm : Form
    {
        /// <summary>
        /// Folder "CSToolsImages" next to the executing assembly; preview file names such as
        /// T11.png are joined to it.
        /// </summary>
        private string imgFolder;
        /// <summary>
        /// Shared settings object: TbCataloque_Load reads it, CollectSettings writes it, and
        /// GenerateTables receives the same instance.
        /// </summary>
        private Catq catq;
        /// <summary>
        /// Holds the numeric suffix of the chosen rail button's name (11 or 13), so
        /// TbCataloque_Load can find the button again as "radioButton" + rlType.
        /// </summary>
        private int rlSelectedRadioButton = 11;
        /// <summary>
        /// Same scheme for the road buttons, holding 51 or 52.
        /// </summary>
        private int rdSelectedRadioButton = 51;

        public CataloqueForm(Catq ctq)
        {
            catq = ctq;
            InitializeComponent();

            // Resource strings replace the texts set by InitializeComponent, so this must run
            // after it.
            Text = Resources.CSTools_Popis_oblúkov;
            //Translations
            groupBox_geometria.Text = Resources.Geometria;
            groupBox_cislogeometrie.Text = Resources.Číslo_geometrie;
            groupBox_dalsienastavenia.Text = Resources.Ďalšie_nastavenia;
            groupBox_typtabuliek.Text = Resources.Typ_tabuliek;
            groupBox_urcenie.Text = Resources.Určenie;
            groupBox_priklad.Text = Resources.Príklad_popisu_oblúku;
            groupBox_cesty.Text = Resources.Cesty;
            groupBox_zeleznice.Text = Resources.Železnice;
            //tabuľka 1
            radioButton11.Text = Resources.Štúdia_zámer;
            //tabuľka 2
            radioButton13.Text = Resources.DÚR_DSP;
            //Varianty popisov
            checkBox_italic.Text = Resources.V_popisoch_použiť_italiku;
            checkBox_vertical.Text = Resources.Popis_oblúkov_aj_s_prevýšením;
            button_savesettings.Text = Resources.Ulož_nastavenia;
            radioButton_zeleznice.Text = Resources.Železnice;
            radioButton_cesty.Text = Resources.Cesty;
            //Eventy
            radioButton11.CheckedChanged += RlParameters_changed;
            radioButton13.CheckedChanged += RlParameters_changed;
            radioButton51.CheckedChanged += RdParameters_changed;
            radioButton52.CheckedChanged += RdParameters_changed;
            // Italic changes the preview of whichever family is active, so it goes through
            // Parameters_changed.
            checkBox_italic.CheckedChanged += Parameters_changed;
            button_parametre.Text = Resources.Parametre;

            //Adresar s obrázkami pre CSTools
            imgFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CSToolsImages");

            //Dáta z geometrii
            if (catq.alignments.Count > 1) // ak je viac než jedna geometria zadam, že je viac geometrií...
            {
                // The placeholder text is not a number, so the number box cannot be parsed as an
                // integer in this case.
                label_nazovgeometrie.Text = $"({Resources.viac_geometrií})";
                textBox_cislogeometrie.Text = $"({Resources.viac_geometrií})";
            }
            else
            { // ak je jedna načítam názov a sparsujem jej číslo...
                // Reached when there is at most one alignment; ElementAt(0) needs catq.alignments
                // to hold at least one.
                label_nazovgeometrie.Text = $"{catq.alignments.ElementAt(0).Name}";
                // The initial number is derived from the alignment name by
                // GenerateTables.PresumeAlignmentNumber.
                textBox_cislogeometrie.Text = $"{GenerateTables.PresumeAlignmentNumber(catq.alignments.ElementAt(0).Name)}";
            }

        }

        private void Parameters_changed(object sender, EventArgs e)
        {
            if (radioButton_zeleznice.Checked)
            {
                RlParameters_changed(sender, e);
            }
            else
            {
                RdParameters_changed(sender, e);
            }
        }

        /// <summary>
        /// Chooses among four cases by type and italic. For example, 13 with italic checked gives
        /// the DUR text plus the italic note and T14.png.
        /// </summary>
        private void RlParameters_changed(object sender, EventArgs e)
        {
            string img = string.Empty;

            //Aktualizácia popisu popisku podľa zvoleného tlačidla...
            if (radioButton11.Checked && !(checkBox_italic.Checked))
            {
                rlSelectedRadioButton = 11;
                textBox_popis.Text = Resources.Popis_pre_štúdie + "";
                textBox_popis.Text += "\r\n" + Resources.podľa_Správy_železnic_ČR;
                img = @"T11.png";
            }
            else if (radioButton11.Checked && (checkBox_italic.Checked))
            {
                rlSelectedRadioButton = 11;
                textBox_popis.Text = Resources.Popis_pre_štúdie + "";
                textBox_popis.Text += "\r\n" + Resources.podľa_Správy_železnic_ČR;
                textBox_popis.Text += "\r\n\r\n" + Resources.Poznámka_veličiny_sú_kurzívou;
                img = @"T12.png";
            }
            else if (radioButton13.Checked && !(checkBox_italic.Checked))
            {
                rlSelectedRadioButton = 13;
                textBox_popis.Text = Resources.Popis_pre_DUR + ",";
                textBox_popis.Text += "\r\n" + Resources.podľa_Správy_železnic_ČR;
                img = @"T13.png";
            }
            else if (radioButton13.Checked && (checkBox_italic.Checked))
            {
                rlSelectedRadioButton = 13;
                textBox_popis.Text = Resources.Popis_pre_DUR + ",";
                textBox_popis.Text += "\r\n" + Resources.podľa_Správy_železnic_ČR;
                textBox_popis.Text += "\r\n\r\n" + Resources.Poznámka_veličiny_sú_kurzívou;
                img = @"T14.png";
            }

            //Ak je obrázok, tak ho zobrazím ak nie, tak zobrazím že obrázok nie je...
            //... a z okna vymažem starý obrázok.
            string img2 = Path.Combine(imgFolder, img);
            pictureBox1.Image?.Dispose();
            // If no rail button is checked, img stays empty and img2 is just imgFolder.
            // File.Exists returns false for a directory, so the "not available" caption is shown.
            if (File.Exists(img2))
            {
                groupBox_priklad.Text = Resources.Príklad_popisu_oblúku;
                pictureBox1.Image = System.Drawing.Image.FromFile(img2);
            }
            else
            {
                groupBox_priklad.Text = Resources.Priklad_popisu_oblúku_nie_je_k_dispozicii;
                pictureBox1.Image = null;
            }

            // Ticking the rail switch unchecks radioButton_cesty, whose handler calls this method
            // again. On that second call the switch is already checked, so no further event fires
            // and the loop ends.
            radioButton_zeleznice.Checked = true;
        }

        /// <summary>
        /// Road previews ignore the italic checkbox; type 52 adds a note that the table name
        /// contains the alignment name.
        /// </summary>
        private void RdParameters_changed(object sender, EventArgs e)
        {
            string img = string.Empty;

            if (radioButton51.Checked)
            {
                rdSelectedRadioButton = 51;
                textBox_popis.Text = Resources.Tabuľka_cestných_oblúkov;
                img = @"T51.png";
            }
            else if (radioButton52.Checked)
            {
                rdSelectedRadioButton = 52;
                textBox_popis.Text = Resources.Tabuľka_cestných_oblúkov;
                textBox_popis.Text += "\r\n" + Resources.Meno_tabuľky_obsahuje_meno_geometrie;
                img = @"T52.png";
            }

            //Ak je obrázok, tak ho zobrazím ak nie, tak zobrazím že obrázok nie je...
            //... a z okna vymažem starý obrázok.
            string img2 = Path.Combine(imgFolder, img);
            pictureBox1.Image?.Dispose();
            if (File.Exists(img2))
            {
                groupBox_priklad.Text = Resources.Príklad_popisu_oblúku;
                pictureBox1.Image = System.Drawing.Image.FromFile(img2);
            }
            else
            {
                groupBox_priklad.Text = Resources.Priklad_popisu_oblúku_nie_je_k_dispozicii;
                pictureBox1.Image = null;
            }

            // Mirrors the rail case: radioButton_cesty's handler runs this once more, then stops.
            radioButton_cesty.Checked = true;
        }

        private void button_zrus_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Settings are saved first so DrawTables uses the current choice; the dialog closes only
        /// after drawing.
        /// </summary>
        private void button_draw_Click(object sender, EventArgs e)
        {
            if (!AcceptRailNumber()) return;
            SaveSettings();

            GenerateTables.DrawTables(catq);
            Close();
        }

        /// <summary>
        /// Unlike drawing, listing leaves the dialog open for further changes.
        /// </summary>
        private void button_view_Click(object sender, EventArgs e)
        {
            if (!AcceptRailNumber()) return;
            SaveSettings();

            GenerateTables.ViewTables(catq);
        }

        /// <summary>
        /// Returns false after a warning when the text is not an integer, such as "12a", an empty
        /// box or a value beyond int range; catq.rail_number is then left unchanged.
        /// </summary>
        private bool AcceptRailNumber()
        {
            bool result = true;
            try
            {
                catq.rail_number = int.Parse(textBox_cislogeometrie.Text);
            }
            catch
            {
                MessageBox.Show(Resources.Číslo_koľaje_musí_byť_celé_číslo + " '" + textBox_cislogeometrie.Text + "'"
                               , Resources.Informácia + "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                result = false;
            }

            return result;
        }

        /// <summary>
        /// Written at once as well as in CollectSettings, so catq follows the box even before
        /// saving.
        /// </summary>
        private void checkBox_vertical_CheckedChanged(object sender, EventArgs e)
        {
            catq.verticalThings = checkBox_vertical.Checked;
        }

        private void button_savesettings_Click(object sender, EventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// catq.LoadSettings must run before the controls read its values. Setting Checked below
        /// fires the style handlers, which fill the preview.
        /// </summary>
        private void TbCataloque_Load(object sender, EventArgs e)
        {
            catq.LoadSettings();
            checkBox_vertical.Checked = catq.verticalThings;
            checkBox_italic.Checked = catq.useItalic;

            foreach (Control ctrl in groupBox_zeleznice.Controls)
            {
                // Skips labels and other non-radio controls inside the group.
                if (ctrl.GetType().Name != "RadioButton") continue;
                if (ctrl.Name == $"radioButton{catq.rlType}") ((RadioButton)ctrl).Checked = true;
            }
            foreach (Control ctrl in groupBox_cesty.Controls)
            {
                if (ctrl.GetType().Name != "RadioButton") continue;
                if (ctrl.Name == $"radioButton{catq.rdType}") ((RadioButton)ctrl).Checked = true;
            }

            // Must come last, because the handlers fired above each tick their own family switch;
            // this restores the saved active family.
            if (catq.activeIsRail) radioButton_zeleznice.Checked = true; else radioButton_cesty.Checked = true;
        }

        private void SaveSettings()
        {
            CollectSettings();
            catq.SaveSettings();
        }

        /// <summary>
        /// Types come from the fields kept by the handlers, not from the radio buttons, so they
        /// keep their defaults if no handler has run.
        /// </summary>
        private void CollectSettings()
        {
            catq.rlType = rlSelectedRadioButton;
            catq.rdType = rdSelectedRadioButton;
            catq.verticalThings = checkBox_vertical.Checked;
            catq.useItalic = checkBox_italic.Checked;
            catq.activeIsRail = radioButton_zeleznice.Checked;
        }

        /// <summary>
        /// Only this switch is wired in the designer. Both switches sit in panel1, so any change
        /// between them also changes this one, and this handler covers both.
        /// </summary>
        private void radioButton_cesty_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_zeleznice.Checked)
                RlParameters_changed(sender, e);
            else
                RdParameters_changed(sender, e);
        }

        private void button_parametre_Click(object sender, EventArgs e)
        {
            // The Parameters dialog is modal; catq.UpdateGraphicalSettings runs only after it
            // closes, picking up whatever it changed.
            new Parameters().ShowDialog();
            catq.UpdateGraphicalSettings();
        }
    }
}
