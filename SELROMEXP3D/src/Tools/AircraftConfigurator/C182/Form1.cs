using System;
using System.Windows.Forms;

namespace SELROMEX.P3D.Tools.AircraftConfigurator.C182
{
    /// <summary>
    /// The main window: opens the settings screens and shows the application settings.
    /// </summary>
    public partial class Form1 : Form
    {
        private Configurator m_config;
        private ScreenGPS m_screen;

        public Form1(Configurator config)
        {
            m_config = config;
            InitializeComponent();
        }

        /// <summary>
        /// Hands SimConnect's messages on to the client. The client is created after this
        /// window's handle, so it may still be null.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            SimConnectManaged.SimConnectClient client = m_config.SimConnectClient;
            if (client != null && m.Msg == (int)client.SimConnectMessage)
            {
                client.ReceiveMessage();
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// The settings are read by Configurator.Initialize, which runs after the constructor.
        /// </summary>
        void Form1_Load(object sender, EventArgs e)
        {
            cBconfirmations.Checked = m_config.IsAppSetting(ApplicationSettings.Confirmations);
            cBautoReturn.Checked = m_config.IsAppSetting(ApplicationSettings.AutoReturn);
        }

        void bGPS_Click(object sender, EventArgs e)
        {
            m_screen = new ScreenGPS(m_config);
            m_screen.Dock = DockStyle.Fill;
            m_screen.ScreenClose = ScreenClose;
            panelMain.Hide();
            this.Controls.Add(m_screen);
        }

        void ScreenClose()
        {
            m_screen.Close();
            m_screen = null;
            panelMain.Show();
        }

        void cBconfirmations_CheckedChanged(object sender, EventArgs e)
        {
            SetAppSetting(ApplicationSettings.Confirmations, cBconfirmations.Checked);
        }

        void cBautoReturn_CheckedChanged(object sender, EventArgs e)
        {
            SetAppSetting(ApplicationSettings.AutoReturn, cBautoReturn.Checked);
        }

        /// <summary>
        /// Only a change is saved, so showing the stored values on load writes nothing.
        /// </summary>
        void SetAppSetting(ApplicationSettings setting, bool on)
        {
            if (m_config.IsAppSetting(setting) != on)
            {
                m_config.SetAppSettings(setting, !on);
            }
        }
    }
}
