/*
 * A fixed dialog with no minimize or maximize box, holding a generate button and a close button.
 * InitializeComponent builds both buttons and wires their click handlers, so the constructor calls
 * it before the form can be shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CSTools.CesTabs
{
    public class HorAliTableForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button button_close;
        private Button button_generuj;

        public HorAliTableForm()
        {
            InitializeComponent();
        }

        private void button_zavri_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void button_generuj_Click(object sender, EventArgs e)
        {
            button_generuj.Text = "Hotovo";
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HorAliTableForm));
            this.button_close = new System.Windows.Forms.Button();
            this.button_generuj = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_close
            // 
            this.button_close.Location = new System.Drawing.Point(434, 285);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(75, 23);
            this.button_close.TabIndex = 15;
            this.button_close.Text = "Zavri";
            this.button_close.UseVisualStyleBackColor = true;
            this.button_close.Click += new System.EventHandler(this.button_zavri_Click);
            // 
            // button_generuj
            // 
            this.button_generuj.Location = new System.Drawing.Point(290, 285);
            this.button_generuj.Name = "button_generuj";
            this.button_generuj.Size = new System.Drawing.Size(138, 23);
            this.button_generuj.TabIndex = 16;
            this.button_generuj.Text = "Generuj vybrané";
            this.button_generuj.UseVisualStyleBackColor = true;
            this.button_generuj.Click += new System.EventHandler(this.button_generuj_Click);
            // 
            // HorAliTableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(799, 320);
            this.Controls.Add(this.button_generuj);
            this.Controls.Add(this.button_close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HorAliTableForm";
            this.Text = "Generovanie tabuliek oblúkov";
            this.ResumeLayout(false);

        }
    }
}
