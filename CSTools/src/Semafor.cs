/*
 * Stop dialog for CSTools, driven by the static flag EverythingIsOK. SetStop clears the flag, logs
 * the stop and shows the dialog. After that, each read of Stop shows the dialog again and returns
 * true, while Stop returns false as long as the flag stays set.
 */
using System;
using CSToolib;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CSTools {
	public class Semafor : Form {
		public static bool EverythingIsOK = true;

		/// <summary>
		/// Reading this property has a side effect: when the flag is cleared, it blocks on a modal
		/// dialog before returning true.
		/// </summary>
		public static bool Stop {
			get {
				if (EverythingIsOK) return false;
				new Semafor().ShowDialog();
				return true;
			}
		}
		public static void SetStop() {
			EverythingIsOK = false;
			Logger.Instance.Write(false, "S T O P  -  aplikácia je zastavená");
			new Semafor().ShowDialog();
		}

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label_Company;
		private System.Windows.Forms.Label label_stop;
		private System.Windows.Forms.LinkLabel linkLabel_logfile;
		private System.Windows.Forms.Button button1;
		private System.ComponentModel.IContainer components = null;

		public Semafor() {
			InitializeComponent();
		}

		private void linkLabel_logfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			Logger.Instance.Show();
		}

		private void Semafor_Load(object sender, EventArgs e) {

		}

		private void label_Company_Click(object sender, EventArgs e) {

		}

		private void button1_Click(object sender, EventArgs e) {
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Semafor));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.linkLabel_logfile = new System.Windows.Forms.LinkLabel();
			this.label_Company = new System.Windows.Forms.Label();
			this.label_stop = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.linkLabel_logfile);
			this.groupBox1.Controls.Add(this.label_Company);
			this.groupBox1.Controls.Add(this.label_stop);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(356, 100);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// linkLabel_logfile
			// 
			this.linkLabel_logfile.AutoSize = true;
			this.linkLabel_logfile.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.linkLabel_logfile.Location = new System.Drawing.Point(153, 75);
			this.linkLabel_logfile.Name = "linkLabel_logfile";
			this.linkLabel_logfile.Size = new System.Drawing.Size(50, 13);
			this.linkLabel_logfile.TabIndex = 10;
			this.linkLabel_logfile.TabStop = true;
			this.linkLabel_logfile.Text = "log súbor";
			this.linkLabel_logfile.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.linkLabel_logfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_logfile_LinkClicked);
			// 
			// label_Company
			// 
			this.label_Company.ForeColor = System.Drawing.SystemColors.Control;
			this.label_Company.Location = new System.Drawing.Point(25, 53);
			this.label_Company.Name = "label_Company";
			this.label_Company.Size = new System.Drawing.Size(306, 15);
			this.label_Company.TabIndex = 7;
			this.label_Company.Text = "Aplikácia CSTools je zastavená, podrobnosti sú v log súbore.";
			this.label_Company.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label_Company.Click += new System.EventHandler(this.label_Company_Click);
			// 
			// label_stop
			// 
			this.label_stop.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label_stop.ForeColor = System.Drawing.Color.OrangeRed;
			this.label_stop.Location = new System.Drawing.Point(97, 16);
			this.label_stop.Name = "label_stop";
			this.label_stop.Size = new System.Drawing.Size(162, 33);
			this.label_stop.TabIndex = 5;
			this.label_stop.Text = "S T O P";
			this.label_stop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(153, 122);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 9;
			this.button1.Text = "OK";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// Semafor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.ClientSize = new System.Drawing.Size(380, 157);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Semafor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CSTools";
			this.Load += new System.EventHandler(this.Semafor_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
