using System.Windows.Forms;
using System.Drawing;

namespace SELROMEX.P3D.SimConnectManaged
{
    partial class SCwindow
    {
        private System.ComponentModel.IContainer components = null;

        private RichTextBox rTbox;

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
            this.rTbox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rTbox
            // 
            this.rTbox.BackColor = System.Drawing.Color.Black;
            this.rTbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rTbox.ForeColor = System.Drawing.Color.Silver;
            this.rTbox.Location = new System.Drawing.Point(12, 110);
            this.rTbox.Name = "rTbox";
            this.rTbox.ReadOnly = true;
            this.rTbox.Size = new System.Drawing.Size(366, 143);
            this.rTbox.TabIndex = 0;
            this.rTbox.Text = "--";
            // 
            // SCwindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(390, 265);
            this.Controls.Add(this.rTbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SCwindow";
            this.ShowIcon = false;
            this.Text = "SimConnect Managed";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
