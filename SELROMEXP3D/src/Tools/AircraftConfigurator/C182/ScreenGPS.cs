/*
 * A settings screen that loads the saved navigation unit type, shows it as a checked option, and
 * on OK applies the user's choice. The constructor reads the type from the configurator's settings
 * file and checks the matching buttons. The CheckedChanged handlers then keep m_currentType and
 * m_currentRadiobutton in step with whatever is checked. OK connects to the simulator, swaps the
 * panel and GPS files through FileSwapper, and saves the type only when that swap succeeds. Back,
 * and OK when AutoReturn is set, hand control to the host through the ScreenClose delegate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SELROMEX.P3D.Tools.AircraftConfigurator;
using SELROMEX.P3D.Tools.AircraftConfigurator.Controls;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Text;

namespace SELROMEX.P3D.Tools.AircraftConfigurator.C182
{
    /// <summary>
    /// This settings screen lists navigation unit types as radio buttons. It swaps the matching
    /// panel files and stores the choice under the "gps" key.
    /// </summary>
    public class ScreenGPS : UserControl
    {
        /// <summary>
        /// The config must be set before ReadSettings runs, because every file path and simulator
        /// call goes through it. The return value of ReadSettings is ignored, so a missing or
        /// unreadable file just leaves m_currentType at its initial enum value.
        /// </summary>
        public ScreenGPS(Configurator config)
        {
            // This must come first: it creates the buttons and attaches the CheckedChanged
            // handlers that CheckGPS relies on to fill the fields.
            InitializeComponent();
            m_config = config;
            ReadSettings();
            // Runs after ReadSettings so the stored type is shown. The CheckedChanged handlers
            // then set m_currentType and m_currentRadiobutton.
            CheckGPS(m_currentType);
        }
        /// <summary>
        /// After Dispose the control cannot be shown again, so the host needs a new instance to
        /// reopen this screen.
        /// </summary>
        public void Close()
        {
            this.Hide();
            this.Dispose();
        }
        /// <summary>
        /// Returns false when the file is missing or cannot be read. m_currentType then keeps its
        /// previous value.
        /// </summary>
        bool ReadSettings()
        {
            string path = m_config.SettingsFilePath;
            if (File.Exists(path))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read)))
                    {
                        string s = null;
                        // Reading stops at the first blank line, so a gps entry placed after one
                        // is not seen. If several lines match, the last one read wins.
                        while ((s = sr.ReadLine()) != null && s != String.Empty)
                        {
                            // Matching is by prefix with case ignored, so "GPS=..." and "  gps =
                            // ..." both count. WriteSettings uses the same test, so reading and
                            // writing agree on which lines hold the entry.
                            if (s.Trim().StartsWith(m_settingsKey, true, null))
                            {
                                // Example: "gps = rxp530" becomes " rxp530" after the '=' and then
                                // "rxp530" after TrimStart, which maps to Rxp530. Trailing spaces
                                // are kept, so "rxp530 " falls through to Default. With no '=',
                                // IndexOf gives -1 and the whole line is parsed.
                                m_currentType = GetPanelType(s.Substring(s.IndexOf(m_settingsDelim) + 1).TrimStart());
                            }
                        }
                    }
                }
                catch { return false; }
                // True means only that the file was read. It is also returned when no gps line was
                // present.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value actually changes. In a chained
        /// assignment the rightmost target is set first. For Rxp530, rBrxp becomes checked first,
        /// which makes the model buttons visible. rBrxp530 is checked next, and its handler sets
        /// m_currentType to Rxp530 and records that button.
        /// </summary>
        void CheckGPS(PanelType type)
        {
            switch (type)
            {
                case PanelType.Default: rBdefault.Checked = true; break;
                // The group button and the model button sit in different panels, so both can be
                // checked at once. Checking the group button also makes its model buttons visible.
                case PanelType.Rxp430: rBrxp430.Checked = rBrxp.Checked = true; break;
                case PanelType.Rxp530: rBrxp530.Checked = rBrxp.Checked = true; break;
                case PanelType.RxpDual: rBrxpDual.Checked = rBrxp.Checked = true; break;
                case PanelType.F1650: rBf1650.Checked = rBf1.Checked = true; break;
                case PanelType.F1750: rBf1750.Checked = rBf1.Checked = true; break;
                case PanelType.F1DualGtn: rBf1DualGtn.Checked = rBf1.Checked = true; break;
                case PanelType.F1430: rBf1430.Checked = rBf1.Checked = true; break;
                case PanelType.F1530: rBf1530.Checked = rBf1.Checked = true; break;
                case PanelType.F1DualGns: rBf1DualGns.Checked = rBf1.Checked = true; break;
                // Types without a case here, such as the Mindstar ones and Kln90B, show as
                // Default. Checking rBdefault also sets m_currentType to Default through its
                // handler, so such a setting is replaced on the next save.
                default: rBdefault.Checked = true; break;
            }
        }
        /// <summary>
        /// Failures are shown to the user but not returned, so bOK_Click cannot tell whether the
        /// save worked.
        /// </summary>
        void WriteSettings()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // An enum concatenated with a string gives its name, for example
                // "gps=F1DualGns\r\n".
                string s = m_settingsKey + m_settingsDelim.ToString() + m_currentType + "\r\n";
                string path = m_config.SettingsFilePath;
                if (File.Exists(path))
                {
                    // ReadAllLines removes line endings, and every line is written back with
                    // "\r\n". A file that used "\n" therefore comes back with "\r\n" endings,
                    // including after its last line.
                    string[] lines = File.ReadAllLines(path);
                    bool found = false;
                    foreach (string line in lines)
                    {
                        // Every matching line is replaced, so duplicates all receive the new
                        // value. Other lines, including blank ones, are copied unchanged.
                        if (line.Trim().StartsWith(m_settingsKey, true, null))
                        {
                            found = true;
                            sb.Append(s);
                        }
                        else
                        {
                            sb.Append(line + "\r\n");
                        }
                    }
                    // When no entry exists, the new one goes at the end of the file.
                    if (!found)
                    {
                        sb.Append(s);
                    }
                }
                else
                {
                    sb.Append(s);
                }
                // The whole file is rewritten in one call.
                File.WriteAllText(path, sb.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Gps page error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Matching ignores case, so the enum names written by WriteSettings, such as "Rxp530",
        /// read back correctly. "rxp" and "f1" are short forms for the 430 and 650 models. Unknown
        /// text gives Default.
        /// </summary>
        PanelType GetPanelType(string s)
        {
            // Starts at Default so that any text not listed below, including an empty string,
            // gives Default.
            PanelType t = PanelType.Default;
            switch (s.ToLower())
            {
                case "default": t = PanelType.Default; break;
                case "rxp":
                case "rxp430": t = PanelType.Rxp430; break;
                case "rxp530": t = PanelType.Rxp530; break;
                case "rxpdual": t = PanelType.RxpDual; break;
                case "f1":
                case "f1650": t = PanelType.F1650; break;
                case "f1750": t = PanelType.F1750; break;
                case "f1dualgtn": t = PanelType.F1DualGtn; break;
                case "f1430": t = PanelType.F1430; break;
                case "f1530": t = PanelType.F1530; break;
                case "f1dualgns": t = PanelType.F1DualGns; break;
                case "mindstar":
                case "mindstar430": t = PanelType.Mindstar430; break;
                case "mindstar530": t = PanelType.Mindstar530; break;
                case "mindstardual": t = PanelType.MindstarDual; break;
                case "kln90b": t = PanelType.Kln90B; break;
            }
            return t;
        }
        /// <summary>
        /// Returns the result of SwapPanels. After a successful swap, the aircraft is reloaded or
        /// the user is told when the change applies.
        /// </summary>
        bool SwapFiles()
        {
            // Both swappers get the same m_currentType. Which files they touch is decided inside
            // them. Only the bool from SwapPanels is used here.
            FileSwapper swapper = new FileSwapper();
            ISwappable panelSwap = new PanelSwapper(m_config.PanelFolderPath, m_currentType);
            ISwappable gpsSwap = new GpsIniSwapper(m_config.AircraftFolderPath, m_currentType);
            bool swap = swapper.SwapPanels(panelSwap, gpsSwap);
            if (swap)
            {
                // With confirmations on, the user is asked only while connected. Otherwise an
                // information message is shown instead.
                if (m_config.IsAppSetting(ApplicationSettings.Confirmations))
                {
                    if (m_config.SimConnectClient.IsConnected)
                    {
                        if (MessageBox.Show("Reload the aircraft?", "Question",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            m_config.SimConnectClient.ReloadAircraft();
                        }
                    }
                    else
                    {
                        MessageBox.Show("The changes will take effect after the next time you run "
                            + m_config.Sim.Name + ".", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Without confirmations the reload is requested even when no connection
                    // exists.
                    m_config.SimConnectClient.ReloadAircraft();
                }
            }
            return swap;
        }
        /// <summary>
        /// Nothing in this class resets the colour, so the button stays red until the screen is
        /// built again.
        /// </summary>
        void ApplyWarningColor()
        {
            m_currentRadiobutton.ForeColor = Color.Red;
        }
        /// <summary>
        /// Leaves without swapping or saving, so any change to the selection is dropped.
        /// </summary>
        void bBack_Click(object sender, EventArgs e)
        {
            ScreenClose();
        }
        /// <summary>
        /// Uses whatever m_currentType holds at click time, as set by the last handler that saw a
        /// checked button.
        /// </summary>
        void bOK_Click(object sender, EventArgs e)
        {
            // Connecting first lets SwapFiles see the current connection state when it decides
            // whether to reload.
            if (!m_config.SimConnectClient.IsConnected)
            {
                m_config.SimConnectClient.Connect();
            }
            // Settings are saved only after the panel files were swapped, so the file never
            // records a type that was not applied.
            if (SwapFiles())
            {
                WriteSettings();
            }
            else
            {
                // On failure the selected option turns red as a warning.
                ApplyWarningColor();
            }
            // With AutoReturn the screen closes whether or not the swap succeeded.
            if (m_config.IsAppSetting(ApplicationSettings.AutoReturn))
            {
                ScreenClose();
            }
        }
        /// <summary>
        /// Each handler runs on both check and uncheck, so the Checked test stops an uncheck from
        /// overwriting the current type. The sender is stored so ApplyWarningColor can mark the
        /// chosen option.
        /// </summary>
        void rBdefault_CheckedChanged(object sender, EventArgs e)
        {
            if (rBdefault.Checked)
            {
                m_currentType = PanelType.Default;
                m_currentRadiobutton = sender as RadioButton;
            }
        }
        /// <summary>
        /// When another group button is picked, this runs with Checked false and hides the three
        /// RXP model buttons without changing m_currentType.
        /// </summary>
        void rBrxp_CheckedChanged(object sender, EventArgs e)
        {
            // Model buttons are shown only while their group button is selected.
            rBrxp430.Visible = rBrxp530.Visible = rBrxpDual.Visible = rBrxp.Checked;
            if (rBrxp.Checked)
            {
                // A model button keeps its check while its group is hidden: the one still
                // checked becomes the current type again.
                rBrxp430_CheckedChanged(rBrxp430, e);
                rBrxp530_CheckedChanged(rBrxp530, e);
                rBrxpDual_CheckedChanged(rBrxpDual, e);
            }
        }
        /// <summary>
        /// Same pattern as rBrxp_CheckedChanged, but for the six FLIGHT1 model buttons.
        /// </summary>
        void rBf1_CheckedChanged(object sender, EventArgs e)
        {
            rBf1650.Visible = rBf1750.Visible = rBf1DualGtn.Visible = rBf1430.Visible = rBf1530.Visible = rBf1DualGns.Visible = rBf1.Checked;
            if (rBf1.Checked)
            {
                // Each call changes the fields only if its own button is checked, so these calls
                // can be made in any order.
                rBf1650_CheckedChanged(rBf1650, e);
                rBf1750_CheckedChanged(rBf1750, e);
                rBf1DualGtn_CheckedChanged(rBf1DualGtn, e);
                rBf1430_CheckedChanged(rBf1430, e);
                rBf1530_CheckedChanged(rBf1530, e);
                rBf1DualGns_CheckedChanged(rBf1DualGns, e);
            }
        }
        /// <summary>
        /// Reached either from a user click or when rBrxp_CheckedChanged replays the model buttons.
        /// </summary>
        void rBrxp430_CheckedChanged(object sender, EventArgs e)
        {
            if (rBrxp430.Checked)
            {
                m_currentType = PanelType.Rxp430;
                m_currentRadiobutton = sender as RadioButton;
            }
        }
        /// <summary>
        /// Maps the RXP "Both" option to RxpDual.
        /// </summary>
        void rBrxpDual_CheckedChanged(object sender, EventArgs e)
        {
            if (rBrxpDual.Checked)
            {
                m_currentType = PanelType.RxpDual;
                m_currentRadiobutton = sender as RadioButton;
            }
        }
        void rBrxp530_CheckedChanged(object sender, EventArgs e)
        {
            if (rBrxp530.Checked)
            {
                m_currentType = PanelType.Rxp530;
                m_currentRadiobutton = sender as RadioButton;
            }
        }
        /// <summary>
        /// Maps the first FLIGHT1 model to F1650, the type that the short form "f1" also gives in
        /// GetPanelType.
        /// </summary>
        void rBf1650_CheckedChanged(object sender, EventArgs e)
        {
            if (rBf1650.Checked)
            {
                m_currentType = PanelType.F1650;
                m_currentRadiobutton = sender as RadioButton;
            }
        }
        /// <summary>
        /// The FLIGHT1 "Both" option in the left column maps to F1DualGtn.
        /// </summary>
        void rBf1DualGtn_CheckedChanged(object sender, EventArgs e)
        {
            if (rBf1DualGtn.Checked)
            {
                m_currentType = PanelType.F1DualGtn;
                m_currentRadiobutton = sender as RadioButton;
            }
        }
        void rBf1750_CheckedChanged(object sender, EventArgs e)
        {
            if (rBf1750.Checked)
            {
                m_currentType = PanelType.F1750;
                m_currentRadiobutton = sender as RadioButton;
            }
        }
        void rBf1430_CheckedChanged(object sender, EventArgs e)
        {
            if (rBf1430.Checked)
            {
                m_currentType = PanelType.F1430;
                m_currentRadiobutton = sender as RadioButton;
            }
        }
        /// <summary>
        /// The FLIGHT1 "Both" option in the right column maps to F1DualGns, separate from
        /// F1DualGtn.
        /// </summary>
        void rBf1DualGns_CheckedChanged(object sender, EventArgs e)
        {
            if (rBf1DualGns.Checked)
            {
                m_currentType = PanelType.F1DualGns;
                m_currentRadiobutton = sender as RadioButton;
            }
        }
        void rBf1530_CheckedChanged(object sender, EventArgs e)
        {
            if (rBf1530.Checked)
            {
                m_currentType = PanelType.F1530;
                m_currentRadiobutton = sender as RadioButton;
            }
        }

        /// <summary>
        /// components is the container handed to every custom button and label constructor in
        /// InitializeComponent. It is disposed here before the base class disposes the control
        /// tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All model buttons start hidden and appear only through the group handlers. The Tag
        /// values mirror the strings GetPanelType accepts, but nothing in this class reads Tag. The
        /// handlers are attached here, so Checked must not be set from code before this method
        /// returns.
        /// </summary>
        void InitializeComponent()
        {
            components = new Container();
            panelCenter = new Panel();
            pGroup2 = new Panel();
            rBf1DualGns = new RadioButtonCustom(components);
            rBf1530 = new RadioButtonCustom(components);
            rBf1430 = new RadioButtonCustom(components);
            rBf1750 = new RadioButtonCustom(components);
            rBf1DualGtn = new RadioButtonCustom(components);
            rBf1650 = new RadioButtonCustom(components);
            rBrxp530 = new RadioButtonCustom(components);
            rBrxpDual = new RadioButtonCustom(components);
            rBrxp430 = new RadioButtonCustom(components);
            panelPicture = new Panel();
            pGroup1 = new Panel();
            rBf1 = new RadioButtonCustom(components);
            rBrxp = new RadioButtonCustom(components);
            rBdefault = new RadioButtonCustom(components);
            lGPS = new LabelCustom(components);
            bBack = new Button();
            bOK = new Button();
            panelBottom = new Panel();
            panelCenter.SuspendLayout();
            pGroup2.SuspendLayout();
            pGroup1.SuspendLayout();
            panelBottom.SuspendLayout();
            this.SuspendLayout();
            // panelCenter
            panelCenter.BackColor = Color.FromArgb(40, 40, 40);
            panelCenter.Controls.Add(pGroup2);
            panelCenter.Controls.Add(panelPicture);
            panelCenter.Controls.Add(pGroup1);
            panelCenter.Controls.Add(lGPS);
            panelCenter.Dock = DockStyle.Fill;
            panelCenter.Location = new Point(0, 0);
            panelCenter.Margin = new Padding(0);
            panelCenter.Name = "panelCenter";
            panelCenter.Size = new Size(512, 462);
            panelCenter.TabIndex = 10;
            // pGroup2
            pGroup2.Controls.Add(rBf1DualGns);
            pGroup2.Controls.Add(rBf1530);
            pGroup2.Controls.Add(rBf1430);
            pGroup2.Controls.Add(rBf1750);
            pGroup2.Controls.Add(rBf1DualGtn);
            pGroup2.Controls.Add(rBf1650);
            pGroup2.Controls.Add(rBrxp530);
            pGroup2.Controls.Add(rBrxpDual);
            pGroup2.Controls.Add(rBrxp430);
            pGroup2.Location = new Point(392, 3);
            pGroup2.Name = "pGroup2";
            pGroup2.Size = new Size(108, 353);
            pGroup2.TabIndex = 12;
            // rBf1DualGns
            rBf1DualGns.AutoSize = true;
            rBf1DualGns.BackColor = Color.Transparent;
            rBf1DualGns.ForeColor = Color.FromArgb(255, 177, 32);
            rBf1DualGns.Location = new Point(52, 289);
            rBf1DualGns.Name = "rBf1DualGns";
            rBf1DualGns.Size = new Size(47, 17);
            rBf1DualGns.TabIndex = 17;
            rBf1DualGns.TabStop = true;
            rBf1DualGns.Tag = "f1DualGns";
            rBf1DualGns.Text = "Bo&th";
            rBf1DualGns.UseVisualStyleBackColor = false;
            rBf1DualGns.Visible = false;
            rBf1DualGns.CheckedChanged += new EventHandler(rBf1DualGns_CheckedChanged);
            // rBf1530
            rBf1530.AutoSize = true;
            rBf1530.BackColor = Color.Transparent;
            rBf1530.ForeColor = Color.FromArgb(255, 177, 32);
            rBf1530.Location = new Point(52, 312);
            rBf1530.Name = "rBf1530";
            rBf1530.Size = new Size(43, 17);
            rBf1530.TabIndex = 16;
            rBf1530.TabStop = true;
            rBf1530.Tag = "f1530";
            rBf1530.Text = "&530";
            rBf1530.UseVisualStyleBackColor = false;
            rBf1530.Visible = false;
            rBf1530.CheckedChanged += new EventHandler(rBf1530_CheckedChanged);
            // rBf1430
            rBf1430.AutoSize = true;
            rBf1430.BackColor = Color.Transparent;
            rBf1430.ForeColor = Color.FromArgb(255, 177, 32);
            rBf1430.Location = new Point(52, 264);
            rBf1430.Name = "rBf1430";
            rBf1430.Size = new Size(43, 17);
            rBf1430.TabIndex = 15;
            rBf1430.TabStop = true;
            rBf1430.Tag = "f1430";
            rBf1430.Text = "&430";
            rBf1430.UseVisualStyleBackColor = false;
            rBf1430.Visible = false;
            rBf1430.CheckedChanged += new EventHandler(rBf1430_CheckedChanged);
            // rBf1750
            rBf1750.AutoSize = true;
            rBf1750.BackColor = Color.Transparent;
            rBf1750.ForeColor = Color.FromArgb(255, 177, 32);
            rBf1750.Location = new Point(3, 312);
            rBf1750.Name = "rBf1750";
            rBf1750.Size = new Size(43, 17);
            rBf1750.TabIndex = 10;
            rBf1750.TabStop = true;
            rBf1750.Tag = "f1750";
            rBf1750.Text = "&750";
            rBf1750.TextAlign = ContentAlignment.MiddleRight;
            rBf1750.UseVisualStyleBackColor = false;
            rBf1750.Visible = false;
            rBf1750.CheckedChanged += new EventHandler(rBf1750_CheckedChanged);
            // rBf1DualGtn
            rBf1DualGtn.AutoSize = true;
            rBf1DualGtn.BackColor = Color.Transparent;
            rBf1DualGtn.ForeColor = Color.FromArgb(255, 177, 32);
            rBf1DualGtn.Location = new Point(3, 288);
            rBf1DualGtn.Name = "rBf1DualGtn";
            rBf1DualGtn.Size = new Size(47, 17);
            rBf1DualGtn.TabIndex = 9;
            rBf1DualGtn.TabStop = true;
            rBf1DualGtn.Tag = "f1DualGtn";
            rBf1DualGtn.Text = "&Both";
            rBf1DualGtn.UseVisualStyleBackColor = false;
            rBf1DualGtn.Visible = false;
            rBf1DualGtn.CheckedChanged += new EventHandler(rBf1DualGtn_CheckedChanged);
            // rBf1650
            rBf1650.AutoSize = true;
            rBf1650.BackColor = Color.Transparent;
            rBf1650.ForeColor = Color.FromArgb(255, 177, 32);
            rBf1650.Location = new Point(3, 264);
            rBf1650.Name = "rBf1650";
            rBf1650.Size = new Size(43, 17);
            rBf1650.TabIndex = 8;
            rBf1650.TabStop = true;
            rBf1650.Tag = "f1650";
            rBf1650.Text = "&650";
            rBf1650.UseVisualStyleBackColor = false;
            rBf1650.Visible = false;
            rBf1650.CheckedChanged += new EventHandler(rBf1650_CheckedChanged);
            // rBrxp530
            rBrxp530.AutoSize = true;
            rBrxp530.BackColor = Color.Transparent;
            rBrxp530.ForeColor = Color.FromArgb(255, 177, 32);
            rBrxp530.Location = new Point(3, 199);
            rBrxp530.Name = "rBrxp530";
            rBrxp530.Size = new Size(43, 17);
            rBrxp530.TabIndex = 6;
            rBrxp530.TabStop = true;
            rBrxp530.Tag = "rxp530";
            rBrxp530.Text = "&530";
            rBrxp530.UseVisualStyleBackColor = false;
            rBrxp530.Visible = false;
            rBrxp530.CheckedChanged += new EventHandler(rBrxp530_CheckedChanged);
            // rBrxpDual
            rBrxpDual.AutoSize = true;
            rBrxpDual.BackColor = Color.Transparent;
            rBrxpDual.ForeColor = Color.FromArgb(255, 177, 32);
            rBrxpDual.ImageAlign = ContentAlignment.MiddleLeft;
            rBrxpDual.Location = new Point(3, 175);
            rBrxpDual.Name = "rBrxpDual";
            rBrxpDual.Size = new Size(47, 17);
            rBrxpDual.TabIndex = 5;
            rBrxpDual.TabStop = true;
            rBrxpDual.Tag = "rxpDual";
            rBrxpDual.Text = "&Both";
            rBrxpDual.UseVisualStyleBackColor = false;
            rBrxpDual.Visible = false;
            rBrxpDual.CheckedChanged += new EventHandler(rBrxpDual_CheckedChanged);
            // rBrxp430
            rBrxp430.AutoSize = true;
            rBrxp430.BackColor = Color.Transparent;
            rBrxp430.ForeColor = Color.FromArgb(255, 177, 32);
            rBrxp430.ImageAlign = ContentAlignment.MiddleLeft;
            rBrxp430.Location = new Point(3, 152);
            rBrxp430.Name = "rBrxp430";
            rBrxp430.Size = new Size(43, 17);
            rBrxp430.TabIndex = 4;
            rBrxp430.TabStop = true;
            rBrxp430.Tag = "rxp430";
            rBrxp430.Text = "&430";
            rBrxp430.UseVisualStyleBackColor = false;
            rBrxp430.Visible = false;
            rBrxp430.CheckedChanged += new EventHandler(rBrxp430_CheckedChanged);
            // panelPicture
            panelPicture.BackgroundImage = Properties.Resources.gps;
            panelPicture.Location = new Point(23, 250);
            panelPicture.Name = "panelPicture";
            panelPicture.Size = new Size(256, 96);
            panelPicture.TabIndex = 11;
            // pGroup1
            pGroup1.Controls.Add(rBf1);
            pGroup1.Controls.Add(rBrxp);
            pGroup1.Controls.Add(rBdefault);
            pGroup1.Location = new Point(300, 3);
            pGroup1.Name = "pGroup1";
            pGroup1.Size = new Size(88, 353);
            pGroup1.TabIndex = 9;
            // rBf1
            rBf1.AutoSize = true;
            rBf1.BackColor = Color.Transparent;
            rBf1.ForeColor = Color.FromArgb(255, 177, 32);
            rBf1.Location = new Point(4, 287);
            rBf1.Name = "rBf1";
            rBf1.Size = new Size(69, 17);
            rBf1.TabIndex = 7;
            rBf1.TabStop = true;
            rBf1.Tag = "f1";
            rBf1.Text = "&FLIGHT1";
            rBf1.UseVisualStyleBackColor = false;
            rBf1.CheckedChanged += new EventHandler(rBf1_CheckedChanged);
            // rBrxp
            rBrxp.AutoSize = true;
            rBrxp.BackColor = Color.Transparent;
            rBrxp.ForeColor = Color.FromArgb(255, 177, 32);
            rBrxp.Location = new Point(4, 176);
            rBrxp.Name = "rBrxp";
            rBrxp.Size = new Size(87, 17);
            rBrxp.TabIndex = 3;
            rBrxp.TabStop = true;
            rBrxp.Tag = "rxp";
            rBrxp.Text = "&REALITY XP";
            rBrxp.UseVisualStyleBackColor = false;
            rBrxp.CheckedChanged += new EventHandler(rBrxp_CheckedChanged);
            // rBdefault
            rBdefault.AutoSize = true;
            rBdefault.BackColor = Color.FromArgb(40, 40, 40);
            rBdefault.ForeColor = Color.FromArgb(255, 177, 32);
            rBdefault.Location = new Point(4, 65);
            rBdefault.Name = "rBdefault";
            rBdefault.Size = new Size(74, 17);
            rBdefault.TabIndex = 2;
            rBdefault.TabStop = true;
            rBdefault.Tag = "default";
            rBdefault.Text = "&DEFAULT";
            rBdefault.UseVisualStyleBackColor = false;
            rBdefault.CheckedChanged += new EventHandler(rBdefault_CheckedChanged);
            // lGPS
            lGPS.Font = new Font("Segoe UI Light", 40f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lGPS.ForeColor = Color.White;
            lGPS.Location = new Point(92, 72);
            lGPS.Name = "lGPS";
            lGPS.Size = new Size(122, 72);
            lGPS.TabIndex = 6;
            lGPS.Text = "GPS";
            lGPS.TextRenderingHint = TextRenderingHint.AntiAlias;
            // bBack
            bBack.BackColor = Color.FromArgb(255, 177, 32);
            bBack.FlatAppearance.BorderColor = Color.FromArgb(64, 64, 64);
            bBack.FlatAppearance.BorderSize = 0;
            bBack.FlatStyle = FlatStyle.Flat;
            bBack.ForeColor = Color.Black;
            bBack.Location = new Point(396, 40);
            bBack.Name = "bBack";
            bBack.Size = new Size(77, 23);
            bBack.TabIndex = 1;
            bBack.Text = "Ba&ck";
            bBack.UseVisualStyleBackColor = false;
            bBack.Click += new EventHandler(bBack_Click);
            // bOK
            bOK.BackColor = Color.FromArgb(255, 177, 32);
            bOK.FlatAppearance.BorderColor = Color.FromArgb(64, 64, 64);
            bOK.FlatAppearance.BorderSize = 0;
            bOK.FlatStyle = FlatStyle.Flat;
            bOK.ForeColor = Color.Black;
            bOK.Location = new Point(316, 40);
            bOK.Name = "bOK";
            bOK.Size = new Size(77, 23);
            bOK.TabIndex = 0;
            bOK.Text = "&OK";
            bOK.UseVisualStyleBackColor = false;
            bOK.Click += new EventHandler(bOK_Click);
            // panelBottom
            panelBottom.BackColor = Color.Black;
            panelBottom.Controls.Add(bBack);
            panelBottom.Controls.Add(bOK);
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Location = new Point(0, 362);
            panelBottom.Name = "panelBottom";
            panelBottom.Size = new Size(512, 100);
            panelBottom.TabIndex = 9;
            // ScreenGPS
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.Controls.Add(panelBottom);
            this.Controls.Add(panelCenter);
            this.Name = "ScreenGPS";
            this.Size = new Size(512, 462);
            panelCenter.ResumeLayout(false);
            pGroup2.ResumeLayout(false);
            pGroup2.PerformLayout();
            pGroup1.ResumeLayout(false);
            pGroup1.PerformLayout();
            panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Assigned once in the constructor. It supplies the settings, panel and aircraft paths,
        /// the SimConnect client, application settings and the sim name.
        /// </summary>
        private Configurator m_config;
        /// <summary>
        /// SwapFiles and WriteSettings both act on this value. ReadSettings sets it first, and the
        /// CheckedChanged handlers change it after that.
        /// </summary>
        private PanelType m_currentType;
        /// <summary>
        /// Stays null until a handler sees a checked button. It is used only to turn the chosen
        /// option red.
        /// </summary>
        private RadioButton m_currentRadiobutton;
        /// <summary>
        /// Together with m_settingsDelim this forms the written line, for example "gps=Rxp430".
        /// </summary>
        private readonly string m_settingsKey = "gps";
        private readonly char m_settingsDelim = '=';
        /// <summary>
        /// Assigned by the host. Back calls it, and OK calls it when AutoReturn is set.
        /// </summary>
        public Action ScreenClose;

        private IContainer components;
        private Panel panelCenter;
        private LabelCustom lGPS;
        private Button bBack;
        private Button bOK;
        private Panel panelBottom;
        private Panel pGroup1;
        private Panel panelPicture;
        private RadioButtonCustom rBdefault;
        private RadioButtonCustom rBrxp;
        private RadioButtonCustom rBf1;
        private Panel pGroup2;
        private RadioButtonCustom rBrxp430;
        private RadioButtonCustom rBrxp530;
        private RadioButtonCustom rBf1750;
        private RadioButtonCustom rBf1650;
        private RadioButtonCustom rBf1DualGtn;
        private RadioButtonCustom rBrxpDual;
        private RadioButtonCustom rBf1530;
        private RadioButtonCustom rBf1430;
        private RadioButtonCustom rBf1DualGns;
    }
}
