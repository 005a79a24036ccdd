namespace CSTools {
    partial class CataloqueForm {
        #region Automaticky vygenerovaný kód

        /// <summary>
        /// Obsluha dialógu. 
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// To dispose all resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.GroupBox groupBox_typtabuliek;
        private System.Windows.Forms.RadioButton radioButton51;
        private System.Windows.Forms.RadioButton radioButton11;
        private System.Windows.Forms.GroupBox groupBox_urcenie;
        private System.Windows.Forms.GroupBox groupBox_priklad;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_zrus;
        private System.Windows.Forms.Button button_draw;
        private System.Windows.Forms.TextBox textBox_popis;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RadioButton radioButton52;
        private System.Windows.Forms.RadioButton radioButton13;
        private System.Windows.Forms.Button button_view;
        private System.Windows.Forms.GroupBox groupBox_geometria;
        private System.Windows.Forms.Label label_nazovgeometrie;
        private System.Windows.Forms.GroupBox groupBox_cislogeometrie;
        private System.Windows.Forms.TextBox textBox_cislogeometrie;
        private System.Windows.Forms.GroupBox groupBox_dalsienastavenia;
        private System.Windows.Forms.CheckBox checkBox_vertical;
        private System.Windows.Forms.Button button_savesettings;
        private System.Windows.Forms.CheckBox checkBox_italic;
        private System.Windows.Forms.GroupBox groupBox_cesty;
        private System.Windows.Forms.GroupBox groupBox_zeleznice;
        private System.Windows.Forms.RadioButton radioButton_cesty;
        private System.Windows.Forms.RadioButton radioButton_zeleznice;
        private System.Windows.Forms.Button button_parametre;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager( typeof( CataloqueForm ) );
            this.groupBox_typtabuliek = new System.Windows.Forms.GroupBox();
            this.groupBox_zeleznice = new System.Windows.Forms.GroupBox();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.radioButton13 = new System.Windows.Forms.RadioButton();
            this.groupBox_cesty = new System.Windows.Forms.GroupBox();
            this.radioButton52 = new System.Windows.Forms.RadioButton();
            this.radioButton51 = new System.Windows.Forms.RadioButton();
            this.groupBox_urcenie = new System.Windows.Forms.GroupBox();
            this.textBox_popis = new System.Windows.Forms.TextBox();
            this.groupBox_priklad = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButton_cesty = new System.Windows.Forms.RadioButton();
            this.radioButton_zeleznice = new System.Windows.Forms.RadioButton();
            this.button_parametre = new System.Windows.Forms.Button();
            this.button_savesettings = new System.Windows.Forms.Button();
            this.button_view = new System.Windows.Forms.Button();
            this.button_zrus = new System.Windows.Forms.Button();
            this.button_draw = new System.Windows.Forms.Button();
            this.groupBox_geometria = new System.Windows.Forms.GroupBox();
            this.label_nazovgeometrie = new System.Windows.Forms.Label();
            this.groupBox_cislogeometrie = new System.Windows.Forms.GroupBox();
            this.textBox_cislogeometrie = new System.Windows.Forms.TextBox();
            this.groupBox_dalsienastavenia = new System.Windows.Forms.GroupBox();
            this.checkBox_italic = new System.Windows.Forms.CheckBox();
            this.checkBox_vertical = new System.Windows.Forms.CheckBox();
            this.groupBox_typtabuliek.SuspendLayout();
            this.groupBox_zeleznice.SuspendLayout();
            this.groupBox_cesty.SuspendLayout();
            this.groupBox_urcenie.SuspendLayout();
            this.groupBox_priklad.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox_geometria.SuspendLayout();
            this.groupBox_cislogeometrie.SuspendLayout();
            this.groupBox_dalsienastavenia.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_typtabuliek
            // 
            this.groupBox_typtabuliek.Controls.Add( this.groupBox_zeleznice );
            this.groupBox_typtabuliek.Controls.Add( this.groupBox_cesty );
            this.groupBox_typtabuliek.Location = new System.Drawing.Point( 10, 84 );
            this.groupBox_typtabuliek.Name = "groupBox_typtabuliek";
            this.groupBox_typtabuliek.Size = new System.Drawing.Size( 200, 409 );
            this.groupBox_typtabuliek.TabIndex = 0;
            this.groupBox_typtabuliek.TabStop = false;
            this.groupBox_typtabuliek.Text = "Typ popisu oblúkov / tabuliek";
            // 
            // groupBox_zeleznice
            // 
            this.groupBox_zeleznice.Controls.Add( this.radioButton11 );
            this.groupBox_zeleznice.Controls.Add( this.radioButton13 );
            this.groupBox_zeleznice.Location = new System.Drawing.Point( 25, 29 );
            this.groupBox_zeleznice.Name = "groupBox_zeleznice";
            this.groupBox_zeleznice.Size = new System.Drawing.Size( 151, 122 );
            this.groupBox_zeleznice.TabIndex = 6;
            this.groupBox_zeleznice.TabStop = false;
            this.groupBox_zeleznice.Text = "Železnice";
            // 
            // radioButton11
            // 
            this.radioButton11.AutoSize = true;
            this.radioButton11.Location = new System.Drawing.Point( 28, 19 );
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.Size = new System.Drawing.Size( 89, 17 );
            this.radioButton11.TabIndex = 0;
            this.radioButton11.TabStop = true;
            this.radioButton11.Text = "Štúdia, zámer";
            this.radioButton11.UseVisualStyleBackColor = true;
            // 
            // radioButton13
            // 
            this.radioButton13.AutoSize = true;
            this.radioButton13.Location = new System.Drawing.Point( 28, 42 );
            this.radioButton13.Name = "radioButton13";
            this.radioButton13.Size = new System.Drawing.Size( 77, 17 );
            this.radioButton13.TabIndex = 0;
            this.radioButton13.TabStop = true;
            this.radioButton13.Text = "DÚR, DSP";
            this.radioButton13.UseVisualStyleBackColor = true;
            // 
            // groupBox_cesty
            // 
            this.groupBox_cesty.Controls.Add( this.radioButton52 );
            this.groupBox_cesty.Controls.Add( this.radioButton51 );
            this.groupBox_cesty.Location = new System.Drawing.Point( 25, 157 );
            this.groupBox_cesty.Name = "groupBox_cesty";
            this.groupBox_cesty.Size = new System.Drawing.Size( 151, 74 );
            this.groupBox_cesty.TabIndex = 5;
            this.groupBox_cesty.TabStop = false;
            this.groupBox_cesty.Text = "Cesty";
            // 
            // radioButton52
            // 
            this.radioButton52.AutoSize = true;
            this.radioButton52.Location = new System.Drawing.Point( 28, 42 );
            this.radioButton52.Name = "radioButton52";
            this.radioButton52.Size = new System.Drawing.Size( 49, 17 );
            this.radioButton52.TabIndex = 2;
            this.radioButton52.TabStop = true;
            this.radioButton52.Text = "Typ2";
            this.radioButton52.UseVisualStyleBackColor = true;
            // 
            // radioButton51
            // 
            this.radioButton51.AutoSize = true;
            this.radioButton51.Location = new System.Drawing.Point( 28, 19 );
            this.radioButton51.Name = "radioButton51";
            this.radioButton51.Size = new System.Drawing.Size( 49, 17 );
            this.radioButton51.TabIndex = 2;
            this.radioButton51.TabStop = true;
            this.radioButton51.Text = "Typ1";
            this.radioButton51.UseVisualStyleBackColor = true;
            // 
            // groupBox_urcenie
            // 
            this.groupBox_urcenie.Controls.Add( this.textBox_popis );
            this.groupBox_urcenie.Location = new System.Drawing.Point( 216, 84 );
            this.groupBox_urcenie.Name = "groupBox_urcenie";
            this.groupBox_urcenie.Size = new System.Drawing.Size( 492, 100 );
            this.groupBox_urcenie.TabIndex = 1;
            this.groupBox_urcenie.TabStop = false;
            this.groupBox_urcenie.Text = "Určenie";
            // 
            // textBox_popis
            // 
            this.textBox_popis.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_popis.Location = new System.Drawing.Point( 20, 20 );
            this.textBox_popis.Multiline = true;
            this.textBox_popis.Name = "textBox_popis";
            this.textBox_popis.ReadOnly = true;
            this.textBox_popis.Size = new System.Drawing.Size( 450, 66 );
            this.textBox_popis.TabIndex = 0;
            // 
            // groupBox_priklad
            // 
            this.groupBox_priklad.Controls.Add( this.pictureBox1 );
            this.groupBox_priklad.Location = new System.Drawing.Point( 216, 190 );
            this.groupBox_priklad.Name = "groupBox_priklad";
            this.groupBox_priklad.Size = new System.Drawing.Size( 492, 303 );
            this.groupBox_priklad.TabIndex = 2;
            this.groupBox_priklad.TabStop = false;
            this.groupBox_priklad.Text = "Príklad popisu oblúku";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point( 6, 19 );
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size( 480, 270 );
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.Controls.Add( this.radioButton_cesty );
            this.panel1.Controls.Add( this.radioButton_zeleznice );
            this.panel1.Controls.Add( this.button_parametre );
            this.panel1.Controls.Add( this.button_savesettings );
            this.panel1.Controls.Add( this.button_view );
            this.panel1.Controls.Add( this.button_zrus );
            this.panel1.Controls.Add( this.button_draw );
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point( 0, 505 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 720, 45 );
            this.panel1.TabIndex = 3;
            // 
            // radioButton_cesty
            // 
            this.radioButton_cesty.AutoSize = true;
            this.radioButton_cesty.Location = new System.Drawing.Point( 399, 13 );
            this.radioButton_cesty.Name = "radioButton_cesty";
            this.radioButton_cesty.Size = new System.Drawing.Size( 51, 17 );
            this.radioButton_cesty.TabIndex = 5;
            this.radioButton_cesty.TabStop = true;
            this.radioButton_cesty.Text = "Cesty";
            this.radioButton_cesty.UseVisualStyleBackColor = true;
            this.radioButton_cesty.CheckedChanged += new System.EventHandler( this.radioButton_cesty_CheckedChanged );
            // 
            // radioButton_zeleznice
            // 
            this.radioButton_zeleznice.AutoSize = true;
            this.radioButton_zeleznice.Location = new System.Drawing.Point( 322, 13 );
            this.radioButton_zeleznice.Name = "radioButton_zeleznice";
            this.radioButton_zeleznice.Size = new System.Drawing.Size( 71, 17 );
            this.radioButton_zeleznice.TabIndex = 4;
            this.radioButton_zeleznice.TabStop = true;
            this.radioButton_zeleznice.Text = "Železnice";
            this.radioButton_zeleznice.UseVisualStyleBackColor = true;
            // 
            // button_parametre
            // 
            this.button_parametre.Location = new System.Drawing.Point( 128, 10 );
            this.button_parametre.Name = "button_parametre";
            this.button_parametre.Size = new System.Drawing.Size( 110, 23 );
            this.button_parametre.TabIndex = 3;
            this.button_parametre.Text = "Parametre";
            this.button_parametre.UseVisualStyleBackColor = true;
            this.button_parametre.Click += new System.EventHandler( this.button_parametre_Click );
            // 
            // button_savesettings
            // 
            this.button_savesettings.Location = new System.Drawing.Point( 12, 10 );
            this.button_savesettings.Name = "button_savesettings";
            this.button_savesettings.Size = new System.Drawing.Size( 110, 23 );
            this.button_savesettings.TabIndex = 3;
            this.button_savesettings.Text = "Ulož nastavenia";
            this.button_savesettings.UseVisualStyleBackColor = true;
            this.button_savesettings.Click += new System.EventHandler( this.button_savesettings_Click );
            // 
            // button_view
            // 
            this.button_view.Location = new System.Drawing.Point( 471, 10 );
            this.button_view.Name = "button_view";
            this.button_view.Size = new System.Drawing.Size( 75, 23 );
            this.button_view.TabIndex = 2;
            this.button_view.Text = "Výpis";
            this.button_view.UseVisualStyleBackColor = true;
            this.button_view.Click += new System.EventHandler( this.button_view_Click );
            // 
            // button_zrus
            // 
            this.button_zrus.Location = new System.Drawing.Point( 633, 10 );
            this.button_zrus.Name = "button_zrus";
            this.button_zrus.Size = new System.Drawing.Size( 75, 23 );
            this.button_zrus.TabIndex = 1;
            this.button_zrus.Text = "Zruš";
            this.button_zrus.UseVisualStyleBackColor = true;
            this.button_zrus.Click += new System.EventHandler( this.button_zrus_Click );
            // 
            // button_draw
            // 
            this.button_draw.Location = new System.Drawing.Point( 552, 10 );
            this.button_draw.Name = "button_draw";
            this.button_draw.Size = new System.Drawing.Size( 75, 23 );
            this.button_draw.TabIndex = 0;
            this.button_draw.Text = "Generuj";
            this.button_draw.UseVisualStyleBackColor = true;
            this.button_draw.Click += new System.EventHandler( this.button_draw_Click );
            // 
            // groupBox_geometria
            // 
            this.groupBox_geometria.Controls.Add( this.label_nazovgeometrie );
            this.groupBox_geometria.Location = new System.Drawing.Point( 12, 12 );
            this.groupBox_geometria.Name = "groupBox_geometria";
            this.groupBox_geometria.Size = new System.Drawing.Size( 198, 66 );
            this.groupBox_geometria.TabIndex = 4;
            this.groupBox_geometria.TabStop = false;
            this.groupBox_geometria.Text = "Geometria";
            // 
            // label_nazovgeometrie
            // 
            this.label_nazovgeometrie.AutoSize = true;
            this.label_nazovgeometrie.Location = new System.Drawing.Point( 20, 27 );
            this.label_nazovgeometrie.Name = "label_nazovgeometrie";
            this.label_nazovgeometrie.Size = new System.Drawing.Size( 88, 13 );
            this.label_nazovgeometrie.TabIndex = 0;
            this.label_nazovgeometrie.Text = "nazov_geometrie";
            // 
            // groupBox_cislogeometrie
            // 
            this.groupBox_cislogeometrie.Controls.Add( this.textBox_cislogeometrie );
            this.groupBox_cislogeometrie.Location = new System.Drawing.Point( 216, 12 );
            this.groupBox_cislogeometrie.Name = "groupBox_cislogeometrie";
            this.groupBox_cislogeometrie.Size = new System.Drawing.Size( 198, 66 );
            this.groupBox_cislogeometrie.TabIndex = 5;
            this.groupBox_cislogeometrie.TabStop = false;
            this.groupBox_cislogeometrie.Text = "Číslo geometrie";
            // 
            // textBox_cislogeometrie
            // 
            this.textBox_cislogeometrie.Location = new System.Drawing.Point( 20, 24 );
            this.textBox_cislogeometrie.Name = "textBox_cislogeometrie";
            this.textBox_cislogeometrie.Size = new System.Drawing.Size( 162, 20 );
            this.textBox_cislogeometrie.TabIndex = 0;
            this.textBox_cislogeometrie.Text = "0";
            this.textBox_cislogeometrie.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBox_dalsienastavenia
            // 
            this.groupBox_dalsienastavenia.Controls.Add( this.checkBox_italic );
            this.groupBox_dalsienastavenia.Controls.Add( this.checkBox_vertical );
            this.groupBox_dalsienastavenia.Location = new System.Drawing.Point( 420, 12 );
            this.groupBox_dalsienastavenia.Name = "groupBox_dalsienastavenia";
            this.groupBox_dalsienastavenia.Size = new System.Drawing.Size( 288, 66 );
            this.groupBox_dalsienastavenia.TabIndex = 6;
            this.groupBox_dalsienastavenia.TabStop = false;
            this.groupBox_dalsienastavenia.Text = "Ďalšie nastavenia";
            // 
            // checkBox_italic
            // 
            this.checkBox_italic.AutoSize = true;
            this.checkBox_italic.Location = new System.Drawing.Point( 16, 41 );
            this.checkBox_italic.Name = "checkBox_italic";
            this.checkBox_italic.Size = new System.Drawing.Size( 152, 17 );
            this.checkBox_italic.TabIndex = 1;
            this.checkBox_italic.Text = "V popisoch použiť aj italiku";
            this.checkBox_italic.UseVisualStyleBackColor = true;
            // 
            // checkBox_vertical
            // 
            this.checkBox_vertical.AutoSize = true;
            this.checkBox_vertical.Location = new System.Drawing.Point( 16, 23 );
            this.checkBox_vertical.Name = "checkBox_vertical";
            this.checkBox_vertical.Size = new System.Drawing.Size( 170, 17 );
            this.checkBox_vertical.TabIndex = 0;
            this.checkBox_vertical.Text = "Popis oblúkov aj s prevýšením";
            this.checkBox_vertical.UseVisualStyleBackColor = true;
            this.checkBox_vertical.CheckedChanged += new System.EventHandler( this.checkBox_vertical_CheckedChanged );
            // 
            // CataloqueForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 720, 550 );
            this.Controls.Add( this.groupBox_dalsienastavenia );
            this.Controls.Add( this.groupBox_cislogeometrie );
            this.Controls.Add( this.groupBox_geometria );
            this.Controls.Add( this.panel1 );
            this.Controls.Add( this.groupBox_priklad );
            this.Controls.Add( this.groupBox_urcenie );
            this.Controls.Add( this.groupBox_typtabuliek );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.Name = "CataloqueForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CSTools - Popis oblúkov";
            this.Load += new System.EventHandler( this.TbCataloque_Load );
            this.groupBox_typtabuliek.ResumeLayout( false );
            this.groupBox_zeleznice.ResumeLayout( false );
            this.groupBox_zeleznice.PerformLayout();
            this.groupBox_cesty.ResumeLayout( false );
            this.groupBox_cesty.PerformLayout();
            this.groupBox_urcenie.ResumeLayout( false );
            this.groupBox_urcenie.PerformLayout();
            this.groupBox_priklad.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit();
            this.panel1.ResumeLayout( false );
            this.panel1.PerformLayout();
            this.groupBox_geometria.ResumeLayout( false );
            this.groupBox_geometria.PerformLayout();
            this.groupBox_cislogeometrie.ResumeLayout( false );
            this.groupBox_cislogeometrie.PerformLayout();
            this.groupBox_dalsienastavenia.ResumeLayout( false );
            this.groupBox_dalsienastavenia.PerformLayout();
            this.ResumeLayout( false );
        }

        #endregion

        #endregion
    }
}
