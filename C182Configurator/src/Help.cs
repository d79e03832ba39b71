/*
 * Shows a fixed, read-only help text that fills the whole window.
 */
using System.Windows.Forms;

namespace _C182Configurator
{
    /// <summary>
    /// A short text on how to use the configurator.
    /// </summary>
    public class Help : Form
    {
        private TextBox textHelp;

        public Help()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textHelp = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textHelp
            // 
            this.textHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textHelp.Multiline = true;
            this.textHelp.Name = "textHelp";
            this.textHelp.ReadOnly = true;
            this.textHelp.TabIndex = 0;
            this.textHelp.Text =
                "Axes: for each function choose a controller and one of its axes, or DISABLED. " +
                "Tick Invert to reverse the axis. The preview shows the axis as you move it.\r\n\r\n" +
                "Shortcuts: double-click a function, then press a key combination (with Ctrl, Alt " +
                "or Shift) or a controller button, and press OK. Clear removes the shortcut; a " +
                "shortcut that another function uses moves to this one when you agree.\r\n\r\n" +
                "Save and Update writes the configuration for FSX and P3D and asks a running " +
                "simulator to load it. A '*' in the title means that changes are not saved yet.";
            // 
            // Help
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 220);
            this.Controls.Add(this.textHelp);
            this.Name = "Help";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Help";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
