using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using SELROMEX.P3D.Tools.AircraftConfigurator.Controls;

namespace SELROMEX.P3D.Tools.AircraftConfigurator.C182
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        private Panel panelMain;
        private LabelCustom lTitle;
        private CheckBox cBconfirmations;
        private CheckBox cBautoReturn;
        private Panel panelBottom;
        private Button bGPS;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelMain = new Panel();
            this.lTitle = new LabelCustom(this.components);
            this.cBconfirmations = new CheckBox();
            this.cBautoReturn = new CheckBox();
            this.panelBottom = new Panel();
            this.bGPS = new Button();
            this.panelMain.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BackColor = Color.FromArgb(40, 40, 40);
            this.panelMain.Controls.Add(this.panelBottom);
            this.panelMain.Controls.Add(this.cBautoReturn);
            this.panelMain.Controls.Add(this.cBconfirmations);
            this.panelMain.Controls.Add(this.lTitle);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Margin = new Padding(0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(512, 462);
            this.panelMain.TabIndex = 0;
            // 
            // lTitle
            // 
            this.lTitle.Font = new Font("Segoe UI Light", 40f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lTitle.ForeColor = Color.White;
            this.lTitle.Location = new Point(92, 72);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new Size(160, 72);
            this.lTitle.TabIndex = 0;
            this.lTitle.Text = "C182";
            this.lTitle.TextRenderingHint = TextRenderingHint.AntiAlias;
            // 
            // cBconfirmations
            // 
            this.cBconfirmations.AutoSize = true;
            this.cBconfirmations.ForeColor = Color.FromArgb(255, 177, 32);
            this.cBconfirmations.Location = new Point(304, 250);
            this.cBconfirmations.Name = "cBconfirmations";
            this.cBconfirmations.Size = new Size(90, 17);
            this.cBconfirmations.TabIndex = 1;
            this.cBconfirmations.Text = "&Confirmations";
            this.cBconfirmations.CheckedChanged += new System.EventHandler(this.cBconfirmations_CheckedChanged);
            // 
            // cBautoReturn
            // 
            this.cBautoReturn.AutoSize = true;
            this.cBautoReturn.ForeColor = Color.FromArgb(255, 177, 32);
            this.cBautoReturn.Location = new Point(304, 276);
            this.cBautoReturn.Name = "cBautoReturn";
            this.cBautoReturn.Size = new Size(82, 17);
            this.cBautoReturn.TabIndex = 2;
            this.cBautoReturn.Text = "&Auto return";
            this.cBautoReturn.CheckedChanged += new System.EventHandler(this.cBautoReturn_CheckedChanged);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = Color.Black;
            this.panelBottom.Controls.Add(this.bGPS);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(0, 362);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new Size(512, 100);
            this.panelBottom.TabIndex = 3;
            // 
            // bGPS
            // 
            this.bGPS.BackColor = Color.FromArgb(255, 177, 32);
            this.bGPS.FlatAppearance.BorderColor = Color.FromArgb(64, 64, 64);
            this.bGPS.FlatAppearance.BorderSize = 0;
            this.bGPS.FlatStyle = FlatStyle.Flat;
            this.bGPS.ForeColor = Color.Black;
            this.bGPS.Location = new Point(316, 40);
            this.bGPS.Name = "bGPS";
            this.bGPS.Size = new Size(77, 23);
            this.bGPS.TabIndex = 0;
            this.bGPS.Text = "&GPS";
            this.bGPS.UseVisualStyleBackColor = false;
            this.bGPS.Click += new System.EventHandler(this.bGPS_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(512, 462);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "C182 Aircraft Configurator";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
