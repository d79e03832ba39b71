/*
 * Records a new shortcut for one function, starting from the row's current one. With KeyPreview,
 * key presses reach the form first and become text such as "Ctrl+Shift+A". A timer polls every
 * controller every 100 ms and turns a pressed button into "joystick:<n>:<button>". Both paths go
 * through setAssignment, so getAssignment returns the last input before the dialog closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace _C182Configurator
{
    /// <summary>
    /// Takes a new shortcut for one function: the key combination typed or a button pressed on
    /// any controller. OK returns it through getAssignment, Clear returns "", Cancel changes
    /// nothing.
    /// </summary>
    public class AssignmentWindow : Form
    {
        /// <summary>
        /// The index of a controller in this list becomes n in "joystick:&lt;n&gt;:&lt;button&gt;".
        /// </summary>
        private List<JoystickData> m_joystickDevices;
        private string m_assignment;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelFunction;
        private System.Windows.Forms.Label labelCurrent;
        private System.Windows.Forms.Label labelHint;
        private System.Windows.Forms.Label labelNew;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Clear;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Timer pollTimer;

        public AssignmentWindow(KeyProperties properties, List<JoystickData> joysticks)
        {
            InitializeComponent();
            m_joystickDevices = joysticks;
            // Starts as the current shortcut, so OK without any input returns it unchanged.
            m_assignment = properties.Shortcut;
            labelFunction.Text = properties.Function;
            labelCurrent.Text = "Current: " + properties.Shortcut;
        }

        public string getAssignment()
        {
            return m_assignment;
        }

        private void setAssignment(string shortcut)
        {
            m_assignment = shortcut;
            labelNew.Text = "New: " + shortcut;
        }

        /// <summary>
        /// A modifier alone is not a shortcut; it waits for the key that it goes with.
        /// </summary>
        private void AssignmentWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.Menu is Alt; pressing a modifier alone leaves the assignment as it was.
            if (e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Menu) return;

            string shortcut = "";
            // The order is always Ctrl, Alt, Shift, whatever order they were pressed in: Shift,
            // then Ctrl, then A gives "Ctrl+Shift+A".
            if (e.Control) shortcut += "Ctrl+";
            if (e.Alt) shortcut += "Alt+";
            if (e.Shift) shortcut += "Shift+";
            setAssignment(shortcut + e.KeyCode);
            e.Handled = true;
            // Stops the key from also going on to the control with focus.
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// The first pressed button found, on the controllers in their enumeration order, is
        /// taken as "joystick:&lt;n&gt;:&lt;button&gt;".
        /// </summary>
        private void pollTimer_Tick(object sender, EventArgs e)
        {
            for (int n = 0; n < m_joystickDevices.Count; n++)
            {
                // Polls before reading, so the state is the one at this tick.
                m_joystickDevices[n].joystick.Poll();
                byte[] buttons = m_joystickDevices[n].joystick.CurrentJoystickState.GetButtons();
                for (int b = 0; b < buttons.Length; b++)
                {
                    // The high bit marks a pressed button. A held button sets the same text again
                    // on each tick, and a press on a controller earlier in the list wins over it.
                    if ((buttons[b] & 0x80) != 0)
                    {
                        setAssignment("joystick:" + n + ":" + b);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Polling stops first, so that a button still held cannot take the place of "" before
        /// the dialog closes.
        /// </summary>
        private void button_Clear_Click(object sender, EventArgs e)
        {
            pollTimer.Enabled = false;
            setAssignment("");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Clear has the same DialogResult.OK as OK, so both close the dialog as accepted. The
        /// timer is enabled here, so polling starts as soon as the window is built.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelFunction = new System.Windows.Forms.Label();
            this.labelCurrent = new System.Windows.Forms.Label();
            this.labelHint = new System.Windows.Forms.Label();
            this.labelNew = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Clear = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.pollTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelFunction
            // 
            this.labelFunction.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelFunction.Location = new System.Drawing.Point(12, 9);
            this.labelFunction.Name = "labelFunction";
            this.labelFunction.Size = new System.Drawing.Size(270, 17);
            this.labelFunction.TabIndex = 0;
            // 
            // labelCurrent
            // 
            this.labelCurrent.Location = new System.Drawing.Point(12, 30);
            this.labelCurrent.Name = "labelCurrent";
            this.labelCurrent.Size = new System.Drawing.Size(270, 17);
            this.labelCurrent.TabIndex = 1;
            // 
            // labelHint
            // 
            this.labelHint.Location = new System.Drawing.Point(12, 54);
            this.labelHint.Name = "labelHint";
            this.labelHint.Size = new System.Drawing.Size(270, 17);
            this.labelHint.TabIndex = 2;
            this.labelHint.Text = "Press a key combination or a controller button.";
            // 
            // labelNew
            // 
            this.labelNew.Location = new System.Drawing.Point(12, 75);
            this.labelNew.Name = "labelNew";
            this.labelNew.Size = new System.Drawing.Size(270, 17);
            this.labelNew.TabIndex = 3;
            this.labelNew.Text = "New: ";
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(12, 104);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(84, 23);
            this.button_OK.TabIndex = 4;
            this.button_OK.TabStop = false;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // button_Clear
            // 
            this.button_Clear.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Clear.Location = new System.Drawing.Point(105, 104);
            this.button_Clear.Name = "button_Clear";
            this.button_Clear.Size = new System.Drawing.Size(84, 23);
            this.button_Clear.TabIndex = 5;
            this.button_Clear.TabStop = false;
            this.button_Clear.Text = "Clear";
            this.button_Clear.UseVisualStyleBackColor = true;
            this.button_Clear.Click += new System.EventHandler(this.button_Clear_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(198, 104);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(84, 23);
            this.button_Cancel.TabIndex = 6;
            this.button_Cancel.TabStop = false;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // pollTimer
            // 
            this.pollTimer.Enabled = true;
            this.pollTimer.Interval = 100;
            this.pollTimer.Tick += new System.EventHandler(this.pollTimer_Tick);
            // 
            // AssignmentWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 139);
            this.Controls.Add(this.labelFunction);
            this.Controls.Add(this.labelCurrent);
            this.Controls.Add(this.labelHint);
            this.Controls.Add(this.labelNew);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Clear);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AssignmentWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Assign Shortcut";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AssignmentWindow_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
