/*
 * A Windows Forms dialog that edits the level, colour and offset used for the railway and road
 * tables. On construction it fills both level drop-downs with the level names of the active
 * drawing and its active design libraries. On Load it reads the stored values through Catq and
 * replaces any unset value with the Cfgvars default. OK parses the fields back into a Catq, saves
 * them and closes the form, while the defaults button only refills the fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.TextFormatting;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;

namespace CSTools.Common
{
    public class Parameters : Form
    {
        private System.Windows.Forms.GroupBox groupBox_zeleznice;
        private System.Windows.Forms.ComboBox comboBox_levels_z;
        private System.Windows.Forms.Label label_vrstva_z;
        private System.Windows.Forms.Label label_odsadenie_z;
        private System.Windows.Forms.Label label_farba_z;
        private System.Windows.Forms.TextBox textBox_odsadenie_z;
        private System.Windows.Forms.TextBox textBox_farba_z;
        private System.Windows.Forms.GroupBox groupBox_cesty;
        private System.Windows.Forms.ComboBox comboBox_levels_c;
        private System.Windows.Forms.Label label_vrstva_c;
        private System.Windows.Forms.TextBox textBox_farba_c;
        private System.Windows.Forms.Label label_odsadenie_c;
        private System.Windows.Forms.TextBox textBox_odsadenie_c;
        private System.Windows.Forms.Label label_farba_c;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_zrus;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_default;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The resource strings set here replace the designer's fixed Slovak texts, so they must
        /// run after InitializeComponent. Each ReadLevels call scans every level source again for
        /// its own combo box.
        /// </summary>
        public Parameters() {
            InitializeComponent();
            this.Text = global::CSTools.Properties.Resources.Parametre;
            groupBox_cesty.Text = global::CSTools.Properties.Resources.Cesty;
            groupBox_zeleznice.Text = global::CSTools.Properties.Resources.Železnice;
            label_vrstva_c.Text = global::CSTools.Properties.Resources.Vrstva + ":";
            label_vrstva_z.Text = global::CSTools.Properties.Resources.Vrstva + ":";
            label_farba_c.Text = global::CSTools.Properties.Resources.Farba + ":";
            label_farba_z.Text = global::CSTools.Properties.Resources.Farba + ":";
            label_odsadenie_c.Text = global::CSTools.Properties.Resources.Odsadenie + ":";
            label_odsadenie_z.Text = global::CSTools.Properties.Resources.Odsadenie + ":";
            ReadLevels(comboBox_levels_z);
            ReadLevels(comboBox_levels_c);
        }


        private void button_zrus_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the list from the active file's level cache first, then from each active design
        /// library. It then sorts the names and removes duplicates, so a name found in both the
        /// drawing and a library is listed once.
        /// </summary>
        private void ReadLevels(ComboBox comboBox)
        {
            List<string> lvls=new List<string>();
            DgnFile file = Session.Instance.GetActiveDgnFile();
            // The using block disposes the level cache as soon as its names are copied into lvls.
            using (FileLevelCache levelCache = file.GetLevelCache())
            {
                // These two counts only feed the status bar message. They do not limit which
                // levels are listed.
                UInt32 count = levelCache.GetLevelCount();
                UInt32 countWithLibs = levelCache.GetLevelCount(true);

                MessageCenter.Instance.StatusMessage = String.Format("Levels in file: {0}, levels including dgnlibs: {1}.", count, countWithLibs);

                LevelHandleCollection handles = levelCache.GetHandles();
                foreach (LevelHandle handle in handles)
                {
                    lvls.Add(handle.Name);
                }
            }

            DgnLibIterator dgnLibIterator = new DgnLibIterator(DgnLibSelector.Active);
            foreach (DgnFile dgnLib in dgnLibIterator)
            {
                using (FileLevelCache levelCache = dgnLib.GetLevelCache())
                {
                    LevelHandleCollection handles = levelCache.GetHandles();
                    foreach (LevelHandle item in handles)
                    {
                        lvls.Add(item.Name);
                    }
                }
                
            }

            lvls.Sort();
            // This runs on a list that is already sorted. For example, "Road", "Axis" and "Road"
            // become "Axis" and "Road".
            lvls = lvls.Distinct().ToList();
            foreach (var l in lvls)
            {
                comboBox.Items.Add(l);
            }
        }

        /// <summary>
        /// Catq marks a value as unset with 1000 for colour, 0 for offset and "Ndef" for level.
        /// Each of these is swapped for the matching Cfgvars value before display. As a result, a
        /// stored offset of exactly 0 always shows as the default offset.
        /// </summary>
        private void Parameters_Load(object sender, EventArgs e) {
            Catq cq= new Catq();
            if (cq.Cst_rltab_color == 1000) cq.Cst_rltab_color = Cfgvars.Instance.Cst_rltab_color;
            if (cq.Cst_rdtab_color == 1000) cq.Cst_rdtab_color = Cfgvars.Instance.Cst_rdtab_color;
            if (cq.Cst_rltab_offset == 0) cq.Cst_rltab_offset = Cfgvars.Instance.Cst_rltab_offset;
            if (cq.Cst_rdtab_offset == 0) cq.Cst_rdtab_offset = Cfgvars.Instance.Cst_rdtab_offset;
            if (cq.Cst_rltab_level == "Ndef") cq.Cst_rltab_level = Cfgvars.Instance.Cst_rltab_level;
            if (cq.Cst_rdtab_level == "Ndef") cq.Cst_rdtab_level = Cfgvars.Instance.Cst_rdtab_level;

            textBox_farba_z.Text = String.Format("{0}",cq.Cst_rltab_color);
            textBox_farba_c.Text = String.Format("{0}",cq.Cst_rdtab_color);
            textBox_odsadenie_z.Text = String.Format("{0}",cq.Cst_rltab_offset);
            textBox_odsadenie_c.Text = String.Format("{0}",cq.Cst_rdtab_offset);
            
            // Setting Text rather than SelectedItem also shows a level name that is missing from
            // the list, and ?? keeps a null name from reaching the control.
            comboBox_levels_z.Text = cq.Cst_rltab_level ?? "";
            comboBox_levels_c.Text = cq.Cst_rdtab_level ?? "";
        }

        /// <summary>
        /// Every field is parsed before SaveSettings runs, so one bad field saves nothing. For
        /// example, "abc", an empty box or "-1" makes uint.Parse throw. The catch then shows the
        /// error and the dialog stays open.
        /// </summary>
        private void button_ok_Click(object sender, EventArgs e)
        {
            try
            {
                Catq cq= new Catq();
            
                cq.Cst_rltab_level = comboBox_levels_z.Text;
                cq.Cst_rdtab_level = comboBox_levels_c.Text;
                cq.Cst_rltab_color = uint.Parse(textBox_farba_z.Text);
                cq.Cst_rdtab_color = uint.Parse(textBox_farba_c.Text);
                // double.Parse uses the current culture, so the decimal separator the user types
                // must match the system setting.
                cq.Cst_rltab_offset = double.Parse(textBox_odsadenie_z.Text);
                cq.Cst_rdtab_offset = double.Parse(textBox_odsadenie_c.Text);

                cq.SaveSettings();

                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, global::CSTools.Properties.Resources.Upozornenie, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// This only rewrites the controls from Cfgvars and does not save anything. The values are
        /// stored only when OK succeeds afterwards.
        /// </summary>
        private void button_default_Click(object sender, EventArgs e) {
            textBox_farba_z.Text = String.Format("{0}",Cfgvars.Instance.Cst_rltab_color);
            textBox_farba_c.Text = String.Format("{0}",Cfgvars.Instance.Cst_rdtab_color);
            textBox_odsadenie_z.Text = String.Format("{0}",Cfgvars.Instance.Cst_rltab_offset);
            textBox_odsadenie_c.Text = String.Format("{0}",Cfgvars.Instance.Cst_rdtab_offset);
            
            comboBox_levels_z.Text = Cfgvars.Instance.Cst_rltab_level ?? "";
            comboBox_levels_c.Text = Cfgvars.Instance.Cst_rdtab_level ?? "";
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null if the designer created container-owned components. The
            // form's child controls are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Parameters));
            this.groupBox_zeleznice = new System.Windows.Forms.GroupBox();
            this.comboBox_levels_z = new System.Windows.Forms.ComboBox();
            this.label_vrstva_z = new System.Windows.Forms.Label();
            this.label_odsadenie_z = new System.Windows.Forms.Label();
            this.label_farba_z = new System.Windows.Forms.Label();
            this.textBox_odsadenie_z = new System.Windows.Forms.TextBox();
            this.textBox_farba_z = new System.Windows.Forms.TextBox();
            this.groupBox_cesty = new System.Windows.Forms.GroupBox();
            this.comboBox_levels_c = new System.Windows.Forms.ComboBox();
            this.label_vrstva_c = new System.Windows.Forms.Label();
            this.textBox_farba_c = new System.Windows.Forms.TextBox();
            this.label_odsadenie_c = new System.Windows.Forms.Label();
            this.textBox_odsadenie_c = new System.Windows.Forms.TextBox();
            this.label_farba_c = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_default = new System.Windows.Forms.Button();
            this.button_zrus = new System.Windows.Forms.Button();
            this.button_ok = new System.Windows.Forms.Button();
            this.groupBox_zeleznice.SuspendLayout();
            this.groupBox_cesty.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_zeleznice
            // 
            this.groupBox_zeleznice.Controls.Add(this.comboBox_levels_z);
            this.groupBox_zeleznice.Controls.Add(this.label_vrstva_z);
            this.groupBox_zeleznice.Controls.Add(this.label_odsadenie_z);
            this.groupBox_zeleznice.Controls.Add(this.label_farba_z);
            this.groupBox_zeleznice.Controls.Add(this.textBox_odsadenie_z);
            this.groupBox_zeleznice.Controls.Add(this.textBox_farba_z);
            this.groupBox_zeleznice.Location = new System.Drawing.Point(12, 12);
            this.groupBox_zeleznice.Name = "groupBox_zeleznice";
            this.groupBox_zeleznice.Size = new System.Drawing.Size(316, 132);
            this.groupBox_zeleznice.TabIndex = 0;
            this.groupBox_zeleznice.TabStop = false;
            this.groupBox_zeleznice.Text = "Železnice";
            // 
            // comboBox_levels_z
            // 
            this.comboBox_levels_z.FormattingEnabled = true;
            this.comboBox_levels_z.Location = new System.Drawing.Point(85, 29);
            this.comboBox_levels_z.Name = "comboBox_levels_z";
            this.comboBox_levels_z.Size = new System.Drawing.Size(200, 21);
            this.comboBox_levels_z.TabIndex = 0;
            // 
            // label_vrstva_z
            // 
            this.label_vrstva_z.AutoSize = true;
            this.label_vrstva_z.Location = new System.Drawing.Point(22, 32);
            this.label_vrstva_z.Name = "label_vrstva_z";
            this.label_vrstva_z.Size = new System.Drawing.Size(40, 13);
            this.label_vrstva_z.TabIndex = 1;
            this.label_vrstva_z.Text = "Vrstva:";
            // 
            // label_odsadenie_z
            // 
            this.label_odsadenie_z.AutoSize = true;
            this.label_odsadenie_z.Location = new System.Drawing.Point(22, 85);
            this.label_odsadenie_z.Name = "label_odsadenie_z";
            this.label_odsadenie_z.Size = new System.Drawing.Size(61, 13);
            this.label_odsadenie_z.TabIndex = 1;
            this.label_odsadenie_z.Text = "Odsadenie:";
            // 
            // label_farba_z
            // 
            this.label_farba_z.AutoSize = true;
            this.label_farba_z.Location = new System.Drawing.Point(22, 59);
            this.label_farba_z.Name = "label_farba_z";
            this.label_farba_z.Size = new System.Drawing.Size(37, 13);
            this.label_farba_z.TabIndex = 1;
            this.label_farba_z.Text = "Farba:";
            // 
            // textBox_odsadenie_z
            // 
            this.textBox_odsadenie_z.Location = new System.Drawing.Point(85, 82);
            this.textBox_odsadenie_z.Name = "textBox_odsadenie_z";
            this.textBox_odsadenie_z.Size = new System.Drawing.Size(200, 20);
            this.textBox_odsadenie_z.TabIndex = 2;
            // 
            // textBox_farba_z
            // 
            this.textBox_farba_z.Location = new System.Drawing.Point(85, 56);
            this.textBox_farba_z.Name = "textBox_farba_z";
            this.textBox_farba_z.Size = new System.Drawing.Size(200, 20);
            this.textBox_farba_z.TabIndex = 1;
            // 
            // groupBox_cesty
            // 
            this.groupBox_cesty.Controls.Add(this.comboBox_levels_c);
            this.groupBox_cesty.Controls.Add(this.label_vrstva_c);
            this.groupBox_cesty.Controls.Add(this.textBox_farba_c);
            this.groupBox_cesty.Controls.Add(this.label_odsadenie_c);
            this.groupBox_cesty.Controls.Add(this.textBox_odsadenie_c);
            this.groupBox_cesty.Controls.Add(this.label_farba_c);
            this.groupBox_cesty.Location = new System.Drawing.Point(12, 150);
            this.groupBox_cesty.Name = "groupBox_cesty";
            this.groupBox_cesty.Size = new System.Drawing.Size(316, 145);
            this.groupBox_cesty.TabIndex = 1;
            this.groupBox_cesty.TabStop = false;
            this.groupBox_cesty.Text = "Cesty";
            // 
            // comboBox_levels_c
            // 
            this.comboBox_levels_c.FormattingEnabled = true;
            this.comboBox_levels_c.Location = new System.Drawing.Point(85, 30);
            this.comboBox_levels_c.Name = "comboBox_levels_c";
            this.comboBox_levels_c.Size = new System.Drawing.Size(200, 21);
            this.comboBox_levels_c.TabIndex = 3;
            // 
            // label_vrstva_c
            // 
            this.label_vrstva_c.AutoSize = true;
            this.label_vrstva_c.Location = new System.Drawing.Point(22, 33);
            this.label_vrstva_c.Name = "label_vrstva_c";
            this.label_vrstva_c.Size = new System.Drawing.Size(40, 13);
            this.label_vrstva_c.TabIndex = 1;
            this.label_vrstva_c.Text = "Vrstva:";
            // 
            // textBox_farba_c
            // 
            this.textBox_farba_c.Location = new System.Drawing.Point(85, 57);
            this.textBox_farba_c.Name = "textBox_farba_c";
            this.textBox_farba_c.Size = new System.Drawing.Size(200, 20);
            this.textBox_farba_c.TabIndex = 4;
            // 
            // label_odsadenie_c
            // 
            this.label_odsadenie_c.AutoSize = true;
            this.label_odsadenie_c.Location = new System.Drawing.Point(22, 86);
            this.label_odsadenie_c.Name = "label_odsadenie_c";
            this.label_odsadenie_c.Size = new System.Drawing.Size(61, 13);
            this.label_odsadenie_c.TabIndex = 1;
            this.label_odsadenie_c.Text = "Odsadenie:";
            // 
            // textBox_odsadenie_c
            // 
            this.textBox_odsadenie_c.Location = new System.Drawing.Point(85, 83);
            this.textBox_odsadenie_c.Name = "textBox_odsadenie_c";
            this.textBox_odsadenie_c.Size = new System.Drawing.Size(200, 20);
            this.textBox_odsadenie_c.TabIndex = 5;
            // 
            // label_farba_c
            // 
            this.label_farba_c.AutoSize = true;
            this.label_farba_c.Location = new System.Drawing.Point(22, 60);
            this.label_farba_c.Name = "label_farba_c";
            this.label_farba_c.Size = new System.Drawing.Size(37, 13);
            this.label_farba_c.TabIndex = 1;
            this.label_farba_c.Text = "Farba:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.Controls.Add(this.button_default);
            this.panel1.Controls.Add(this.button_zrus);
            this.panel1.Controls.Add(this.button_ok);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 329);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(339, 45);
            this.panel1.TabIndex = 4;
            // 
            // button_default
            // 
            this.button_default.Location = new System.Drawing.Point(12, 10);
            this.button_default.Name = "button_default";
            this.button_default.Size = new System.Drawing.Size(120, 23);
            this.button_default.TabIndex = 8;
            this.button_default.Text = "Základné hodnoty";
            this.button_default.UseVisualStyleBackColor = true;
            this.button_default.Click += new System.EventHandler(this.button_default_Click);
            // 
            // button_zrus
            // 
            this.button_zrus.Location = new System.Drawing.Point(252, 10);
            this.button_zrus.Name = "button_zrus";
            this.button_zrus.Size = new System.Drawing.Size(75, 23);
            this.button_zrus.TabIndex = 7;
            this.button_zrus.Text = "Zruš";
            this.button_zrus.UseVisualStyleBackColor = true;
            this.button_zrus.Click += new System.EventHandler(this.button_zrus_Click);
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(171, 10);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 6;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // Parameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 374);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox_cesty);
            this.Controls.Add(this.groupBox_zeleznice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Parameters";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameters";
            this.Load += new System.EventHandler(this.Parameters_Load);
            this.groupBox_zeleznice.ResumeLayout(false);
            this.groupBox_zeleznice.PerformLayout();
            this.groupBox_cesty.ResumeLayout(false);
            this.groupBox_cesty.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
