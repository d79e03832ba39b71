/*
 * Holds one aircraft's configuration session for a simulator. It checks that the aircraft's
 * aircraft.cfg exists under the add-ons folder, loads an ApplicationSettings flags value from a
 * key=value line in ac.cfg in the application folder, and creates a SimConnectClient bound to the
 * host window. Initialize must run before Connect, because Connect uses the client that Initialize
 * creates. Each SetAppSettings call changes the in-memory flags and rewrites ac.cfg at once,
 * keeping its other lines. Dispose releases the SimConnectClient.
 */
using System;
using System.Linq;
using System.Text;
using SELROMEX.P3D.SimConnectManaged;
using System.Windows.Forms;
using System.IO;

namespace SELROMEX.P3D.Tools.AircraftConfigurator
{
    public class Configurator : IDisposable, ISimconnectable
    {
        private Sim m_sim = null;
        private Aircraft m_aircraft = null;
        private SimConnectClient m_simconnectClient = null;
        private readonly string m_settingsFilePath;
        
        private bool m_disposed = false;
        /// <summary>
        /// This default stays in effect when ac.cfg is absent or its UI line cannot be parsed.
        /// </summary>
        private ApplicationSettings m_appSettings = ApplicationSettings.Confirmations;
        /// <summary>
        /// Key of the settings line; matching ignores case and leading spaces and only checks the
        /// start of the line.
        /// </summary>
        private readonly string m_settingsKey = "UI";
        
        public Configurator(Sim sim, Aircraft aircraft)
		{
            m_sim = sim;
            m_aircraft = aircraft;
            // Derived once here, so the settings file always sits directly in the simulator's
            // ApplicationPath.
            m_settingsFilePath = sim.ApplicationPath + "\\ac.cfg";
		}

        /// <summary>
        /// Destructor to make sure we release the remaining unmanaged resources
        /// </summary>
        ~Configurator()
        {
            Dispose(false);
        }

        /// <summary>
        /// The steps run in order and stop at the first failure. A missing aircraft.cfg returns
        /// false with no settings read and no client created. The SimConnect step only creates the
        /// client; the connection itself waits for Connect.
        /// </summary>
        public bool Initialize(IntPtr windowHandle)
        {
            bool ok = this.TestAircraftPath();

            if (ok == true)
            {
                ReadApplicationSettings();
            }

            if (ok == true)
            {
                ok = InitializeSimconnect(windowHandle);
            }

            return ok;
        }

        /// <summary>
        /// When flags are set they are OR-ed in, so setting Confirmations while it is already on
        /// changes nothing. In either case the whole value is written to ac.cfg at once, and a
        /// write failure is rethrown after a message box.
        /// </summary>
        public void SetAppSettings(ApplicationSettings setting, bool unset = false)
        {
            if (unset == true)
            {
                // Only the flags of setting are cleared; the others keep their state. For example,
                // unsetting Confirmations twice clears it and then leaves it cleared.
                if (IsAppSetting(setting) == true)
                {
                    m_appSettings &= ~setting;
                }
            }
            else
            {
                m_appSettings |= setting;
            }

            WriteApplicationSettings();
        }

        public bool IsAppSetting(ApplicationSettings setting)
        {
            // True when any flag of setting is on, so a combined argument needs only one of its
            // flags to match.
            return ((m_appSettings & setting) != 0);
        }

        private bool TestAircraftPath()
        {
            // Built from AircraftFolderPath: the add-ons path, the aircraft folder, then
            // \aircraft.cfg.
            string aircraftCfgFile = AircraftFolderPath + "\\aircraft.cfg";

            bool found = File.Exists(aircraftCfgFile);

            if (found == false)
            {
                MessageBox.Show("Can't find aircraft.cfg file: " + aircraftCfgFile,
                    "Initialization error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return (found);
        }

        #region Settings
        /// <summary>
        /// Takes the first line whose trimmed text starts with the key, splits it on '=' and parses
        /// the part after the first '=' as enum names or a number. A line without '=' or with a
        /// value that cannot be parsed ends the scan and keeps the current value; for example, the
        /// line UI=Confirmations restores that flag. Without a settings file nothing changes.
        /// </summary>
        private void ReadApplicationSettings()
        {
            try
            {
                if (File.Exists(m_settingsFilePath) == true)
                {
                    using (StreamReader reader = new StreamReader(new FileStream(m_settingsFilePath, FileMode.Open, FileAccess.Read)))
                    {
                        string line = null;
                        char[] sep = { '=' };
                        string[] parts = new string[2];
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.Trim().StartsWith(m_settingsKey, true, null) == true)
                            {
                                parts = line.Split(sep);
                                try
                                {
                                    m_appSettings = (ApplicationSettings)Enum.Parse(typeof(ApplicationSettings), parts[1]);
                                    break;
                                }
                                catch
                                {
                                    break;
                                }
                            }
                        }
                        parts = null;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Always returns true, because it only creates the client and gives it the window handle
        /// that SimConnect will post to.
        /// </summary>
        private bool InitializeSimconnect(IntPtr handle)
        {
            m_simconnectClient = new SimConnectClient(m_sim.Name);
            m_simconnectClient.Handle = handle;
            return true;
        }

        /// <summary>
        /// Rebuilds the file text in memory. Every line starting with the key is replaced by UI=
        /// followed by the current value's enum text, other lines are copied with CRLF endings, and
        /// the setting line is appended if no line matched. For example, a file holding only Foo=1
        /// becomes Foo=1 followed by UI=Confirmations. A missing file is created with just the
        /// setting line.
        /// </summary>
        private void WriteApplicationSettings()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                string toWrite = m_settingsKey + "=" + m_appSettings + "\r\n";

                if (File.Exists(m_settingsFilePath) == true)
                {
                    string[] lines = File.ReadAllLines(m_settingsFilePath);
                    bool rewritten = false;
                    foreach (string line in lines)
                    {
                        if (line.Trim().StartsWith(m_settingsKey, true, null) == true)
                        {
                            rewritten = true;
                            sb.Append(toWrite);
                        }
                        else
                        {
                            sb.Append(line + "\r\n");
                        }
                    }

                    // setting doesn't exist in ac.cfg yet - add it to the end
                    if (rewritten == false)
                    {
                        sb.Append(toWrite);
                    }
                }
                else
                {
                    // ac.cfg didn't exist before - create it
                    sb.Append(toWrite);
                }

                // Overwrites the whole file in one call; any failure while reading or writing
                // lands in the catch below.
                File.WriteAllText(m_settingsFilePath, sb.ToString());
                sb = null;
            }
            catch
            {
                // The exception is rethrown after the message, so callers of SetAppSettings also
                // see it.
                MessageBox.Show("Can't save / write cfg file.", "Saving", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                throw;
            }
        }
        #endregion

        #region Properties
        public Sim Sim
        {
            get { return m_sim; }
        }

        public Aircraft Aircraft
        {
            get { return m_aircraft; }
        }

        public SimConnectClient SimConnectClient
        {
            get { return m_simconnectClient; }
        }

        public string SettingsFilePath
        {
            get { return m_settingsFilePath; }
        }
        #endregion

        #region ISimconnectable
        /// <summary>
        /// Needs a successful Initialize first, because the client stays null until
        /// InitializeSimconnect runs. The Boolean result of the client's Connect is not passed on.
        /// </summary>
        public void Connect()
        {
            m_simconnectClient.Connect();
        }

        /// <summary>
        /// Joined with a backslash: AddonsPath, then \, then the aircraft's Folder.
        /// </summary>
        public string AircraftFolderPath
        {
            get { return m_sim.AddonsPath + "\\" + m_aircraft.Folder; }
        }

        public string PanelFolderPath
        {
            get { return m_sim.AddonsPath + "\\" + m_aircraft.PanelFolder; }
        }

        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only once, and disposes the SimConnectClient only on the explicit Dispose path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    // Free up managed resources
                    if (m_simconnectClient != null)
                    {
                        m_simconnectClient.Dispose();
                        m_simconnectClient = null;
                    }
                }
                m_disposed = true;
            }
        }
        #endregion
    }

}
