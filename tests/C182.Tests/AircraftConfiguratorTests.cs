/*
 * Drives the aircraft configurator end to end on a simulator folder tree rebuilt from
 * stubs/Prepar3D around the folder that holds the tool's assembly. Each job test starts the main
 * window, either through Program.Main by reflection or by building Form1 over a Configurator,
 * hands it a sequence of step functions, and then checks the files left in the aircraft folder and
 * in ac.cfg. Every test writes to the same shared folders, so the constructor's reset of
 * SimObjects, ac.cfg, the log and SIMCONNECT_STANDIN_LOG is what keeps tests independent. The rule
 * tests build swappers, screens and Configurator directly, without a window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SELROMEX.P3D.Tools.AircraftConfigurator;
using SELROMEX.P3D.Tools.AircraftConfigurator.C182;
using Xunit;

namespace C182.Tests
{
    /// <summary>
    /// Each test lays out the stand-in simulator of stubs/ again around the tool's folder.
    /// </summary>
    public class AircraftConfiguratorTests
    {
        static readonly string ToolFolder = Path.GetDirectoryName(typeof(Sim).Assembly.Location);
        /// <summary>
        /// Three levels above the tool folder is taken as the simulator root, which matches the
        /// ac.cfg copied from SELROMEX/Tools/Cessna182 under stubs/Prepar3D; a tool folder of
        /// X/SELROMEX/Tools/Cessna182 gives X.
        /// </summary>
        static readonly string SimFolder = Path.GetFullPath(Path.Combine(ToolFolder, "../../.."));
        /// <summary>
        /// Tests delete files here to reach the missing-file paths, and Read resolves its paths
        /// against this folder.
        /// </summary>
        static readonly string AircraftFolder = Path.Combine(SimFolder, "SimObjects/Airplanes/SELROMEX_C182");
        /// <summary>
        /// The tests compare its gps= and UI= lines exactly, including the \r\n endings.
        /// </summary>
        static readonly string AcCfg = Path.Combine(ToolFolder, "ac.cfg");
        /// <summary>
        /// Given to SIMCONNECT_STANDIN_LOG by tests that want a running simulator; each
        /// TransmitClientEvent appends its mapped sim event name here.
        /// </summary>
        static readonly string Log = Path.Combine(SimFolder, "simconnect.log");

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every one of them.
        /// </summary>
        public AircraftConfiguratorTests()
        {
            string stubs = Path.GetFullPath(Path.Combine(SimFolder, "../../stubs/Prepar3D"));
            // The old tree is removed before copying, so files that an earlier test deleted or
            // swapped come back from stubs and are not merged with leftovers.
            if (Directory.Exists(Path.Combine(SimFolder, "SimObjects")))
            {
                Directory.Delete(Path.Combine(SimFolder, "SimObjects"), true);
            }
            Ui.CopyTree(Path.Combine(stubs, "SimObjects"), Path.Combine(SimFolder, "SimObjects"));
            // Overwrite is true because ac.cfg is left behind by every earlier test.
            File.Copy(Path.Combine(stubs, "SELROMEX/Tools/Cessna182/ac.cfg"), AcCfg, true);
            // Tests poll File.Exists(Log) as the sign of the first transmitted event, so no
            // earlier log may remain.
            File.Delete(Log);
            // Unset, the SimConnect constructor throws COMException, so by default no simulator is
            // running.
            Environment.SetEnvironmentVariable("SIMCONNECT_STANDIN_LOG", null);
        }

        /// <summary>
        /// Builds the window as Program.Main does.
        /// </summary>
        static Form1 Start()
        {
            Configurator config = new Configurator(new Sim("Cessna182"), new Aircraft("C182", "SELROMEX_C182"));
            Form1 form = new Form1(config);
            // Reading form.Handle creates the window handle, so Initialize gets a real handle; the
            // assertion stops the test if initialization fails.
            Assert.True(config.Initialize(form.Handle));
            return form;
        }

        /// <summary>
        /// Set only when the lambda passed in Run executes, after the steps array has already been
        /// built.
        /// </summary>
        Form1 m_form;

        /// <summary>
        /// Starts the window as Program.Main does, and plays the steps on it.
        /// </summary>
        void Run(params Func<bool>[] steps)
        {
            Ui.Play(() => Application.Run(m_form = Start()), steps);
        }

        /// <summary>
        /// The lookup is deferred until the step runs, because m_form is still unset when Run's
        /// arguments are built.
        /// </summary>
        Func<Control> Named(string name)
        {
            return () => Ui.Find<Control>(m_form, name);
        }

        static void RunMain(params Func<bool>[] steps)
        {
            // Program and Main are found by name and invoked by reflection because neither is
            // public.
            Type program = typeof(Sim).Assembly.GetType("SELROMEX.P3D.Tools.AircraftConfigurator.Program");
            // Main closes its mutex on the way out; a new one stands for a new process.
            program.GetField("mutex", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, new Mutex(false, Application.ProductName + " mutex"));
            Ui.Play(() => program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null), steps);
        }

        static string Read(string relativePath)
        {
            // Trim drops the trailing line break, so a file's content compares as a single string.
            return File.ReadAllText(Path.Combine(AircraftFolder, relativePath)).Trim();
        }

        #region Jobs
        [Fact]
        public void Start_OpensMainWindow()
        {
            Form1 shown = null;
            RunMain(() => (shown = Ui.Open<Form1>()) != null);
            Assert.Equal("C182 Aircraft Configurator", shown.Text);
        }

        [Fact]
        public void Start_WithoutAircraftCfg_ReportsAndEnds()
        {
            File.Delete(Path.Combine(AircraftFolder, "aircraft.cfg"));
            // Two messages are expected in this order, and no Form1 may stay open afterwards.
            RunMain(Ui.Answer("Can't find aircraft.cfg file"), Ui.Answer("Can't initialize configurator."));
            Assert.Null(Ui.Open<Form1>());
        }

        [Fact]
        public void Gps_ShowsStoredUnit()
        {
            Run(
                Ui.Click(Named("bGPS")),
                () => Ui.Find<ScreenGPS>(m_form, "ScreenGPS") != null,
                Ui.Do(() =>
                {
                    // The shipped ac.cfg reads gps=rxp530, so the RXP group and its 530 choice
                    // start checked and the 430 choice is shown.
                    Assert.True(Ui.Find<RadioButton>(m_form, "rBrxp").Checked);
                    Assert.True(Ui.Find<RadioButton>(m_form, "rBrxp530").Checked);
                    Assert.True(Ui.Find<RadioButton>(m_form, "rBrxp430").Visible);
                }));
        }

        [Fact]
        public void Gps_Ok_SwapsFilesStoresChoiceAndTellsWhenItApplies()
        {
            // Clicking rBdefault between the two rBf1 clicks checks that returning to the F1 group
            // keeps rBf1750 chosen; the saved line is gps=F1750.
            Run(
                Ui.Click(Named("bGPS")),
                Ui.Click(Named("rBf1")),
                Ui.Click(Named("rBf1750")),
                Ui.Click(Named("rBdefault")),
                Ui.Click(Named("rBf1")),
                Ui.Click(Named("bOK")),
                Ui.Answer("The changes will take effect after the next time you run Prepar3D."));
            Assert.Equal("stand-in panel_f1_750.cfg", Read("panel/panel.cfg"));
            Assert.Equal("stand-in f1gtn_default.ini", Read("f1gtn.ini"));
            // The UI line is kept as it was, while the gps line takes the new unit.
            Assert.Equal("gps=F1750\r\nUI=Confirmations\r\n", File.ReadAllText(AcCfg));
        }

        [Fact]
        public void Gps_Ok_ReloadsAircraftInRunningSim_AskingOnlyWithConfirmations()
        {
            // Set before the window starts, so the SimConnect opened during initialization
            // succeeds.
            Environment.SetEnvironmentVariable("SIMCONNECT_STANDIN_LOG", Log);
            // The first OK, with confirmations on, asks and transmits one event; after
            // confirmations are unchecked, the second OK transmits without asking. The test
            // therefore expects one question across both OKs.
            Run(
                Ui.Click(Named("bGPS")),
                Ui.Click(Named("bOK")),
                Ui.Answer("Reload the aircraft?", "Yes"),
                () => File.Exists(Log),
                Ui.Click(Named("bBack")),
                Ui.Click(Named("cBconfirmations")),
                Ui.Click(Named("bGPS")),
                Ui.Click(Named("bOK")),
                () => File.ReadAllLines(Log).Length == 2);
            Assert.Equal(new[] { "RELOAD_USER_AIRCRAFT", "RELOAD_USER_AIRCRAFT" }, File.ReadAllLines(Log));
            Assert.Single(Ui.Messages);
        }

        [Fact]
        public void Gps_Ok_WithMissingSource_ReportsAndMarksOption()
        {
            // With the 750 panel source gone, OK reports an error, leaves panel.cfg and ac.cfg
            // unchanged and turns rBf1750 red.
            File.Delete(Path.Combine(AircraftFolder, "panel/panel_f1_750.cfg"));
            Run(
                Ui.Click(Named("bGPS")),
                Ui.Click(Named("rBf1")),
                Ui.Click(Named("rBf1750")),
                Ui.Click(Named("bOK")),
                Ui.Answer("Can't find a source file"),
                Ui.Do(() => Assert.Equal(Color.Red, Ui.Find<RadioButton>(m_form, "rBf1750").ForeColor)));
            Assert.Equal("gps=rxp530\r\nUI=Confirmations\r\n", File.ReadAllText(AcCfg));
            Assert.Equal("stand-in panel.cfg", Read("panel/panel.cfg"));
        }

        [Fact]
        public void Settings_AreSavedShownAfterRestartAndAutoReturnCloses()
        {
            Run(
                Ui.Click(Named("cBconfirmations")),
                Ui.Click(Named("cBautoReturn")));
            // Read after the first window ends; only AutoReturn remains on the UI line.
            Assert.Contains("UI=AutoReturn\r\n", File.ReadAllText(AcCfg));

            // The second Run acts as a restart. The check boxes come back from ac.cfg, and because
            // confirmations are off, OK returns to panelMain with no message.
            Run(
                Ui.Do(() =>
                {
                    Assert.False(Ui.Find<CheckBox>(m_form, "cBconfirmations").Checked);
                    Assert.True(Ui.Find<CheckBox>(m_form, "cBautoReturn").Checked);
                }),
                Ui.Click(Named("bGPS")),
                Ui.Click(Named("bOK")),
                () => Ui.Find<ScreenGPS>(m_form, "ScreenGPS") == null && Ui.Find<Panel>(m_form, "panelMain").Visible);
            Assert.Empty(Ui.Messages);
        }

        [Fact]
        public void Gps_Back_ReturnsToMainWindow()
        {
            Run(
                Ui.Click(Named("bGPS")),
                Ui.Click(Named("bBack")),
                () => Ui.Find<ScreenGPS>(m_form, "ScreenGPS") == null && Ui.Find<Panel>(m_form, "panelMain").Visible);
        }
        #endregion

        #region Rules
        [Fact]
        public void Swappers_NameTheFilesOfEachUnit()
        {
            // Paths are joined with a backslash; PanelType.None uses panel_default.cfg as its
            // source.
            Assert.Equal(new[] { "p\\panel_f1_gns_430.cfg", "p\\panel.cfg", "p\\panel_default.cfg" },
                new[] { new PanelSwapper("p", PanelType.F1430).SourceFilePath, new PanelSwapper("p", PanelType.F1430).TargetFilePath,
                    new PanelSwapper("p", PanelType.None).SourceFilePath });
            // An F1 650 unit uses f1gtn_default.ini as its source, while an RXP unit has empty
            // source and target paths.
            Assert.Equal(new[] { "a\\f1gns_dual.ini", "a\\f1gns.ini", "a\\f1gtn_default.ini", "a\\f1gtn.ini", "", "" },
                new[] { new GpsIniSwapper("a", PanelType.F1DualGns).SourceFilePath, new GpsIniSwapper("a", PanelType.F1DualGns).TargetFilePath,
                    new GpsIniSwapper("a", PanelType.F1650).SourceFilePath, new GpsIniSwapper("a", PanelType.F1650).TargetFilePath,
                    new GpsIniSwapper("a", PanelType.Rxp530).SourceFilePath, new GpsIniSwapper("a", PanelType.Rxp530).TargetFilePath });
        }

        /// <summary>
        /// The gps line: reading stops at a blank line, "f1" is the 650, and a unit the screen
        /// does not list shows as DEFAULT.
        /// </summary>
        [Fact]
        public void GpsLine_IsReadUpToBlankLineWithShortFormsAndDefault()
        {
            // No Initialize call is needed here; a new ScreenGPS is built after each write to
            // ac.cfg.
            Configurator config = new Configurator(new Sim("Cessna182"), new Aircraft("C182", "SELROMEX_C182"));
            // "gps = f1" with spaces and lower case selects the 650, and the rxp530 line after the
            // blank line is never reached.
            File.WriteAllText(AcCfg, "gps = f1\r\n\r\ngps=rxp530\r\n");
            Assert.True(Ui.Find<RadioButton>(new ScreenGPS(config), "rBf1650").Checked);
            File.WriteAllText(AcCfg, "gps=Kln90B\r\n");
            Assert.True(Ui.Find<RadioButton>(new ScreenGPS(config), "rBdefault").Checked);
        }

        /// <summary>
        /// The UI line: the first one is read; saving rewrites every one and keeps the others,
        /// or adds one to a new file. Unsetting twice leaves the setting off.
        /// </summary>
        [Fact]
        public void UiLine_IsReadAndRewritten()
        {
            // The lower-case key on the first line is read, which turns AutoReturn on. Unsetting
            // Confirmations then rewrites both UI lines to UI=AutoReturn and keeps the gps line.
            File.WriteAllText(AcCfg, "ui=Confirmations, AutoReturn\r\nUI=None\r\ngps=F1750\r\n");
            Configurator config = new Configurator(new Sim("Cessna182"), new Aircraft("C182", "SELROMEX_C182"));
            Assert.True(config.Initialize(IntPtr.Zero));
            Assert.True(config.IsAppSetting(ApplicationSettings.AutoReturn));
            config.SetAppSettings(ApplicationSettings.Confirmations, true);
            config.SetAppSettings(ApplicationSettings.Confirmations, true);
            Assert.Equal("UI=AutoReturn\r\nUI=AutoReturn\r\ngps=F1750\r\n", File.ReadAllText(AcCfg));

            File.Delete(AcCfg);
            // With the file deleted, setting Confirmations again creates a file holding only the
            // UI line, built from both settings now on.
            config.SetAppSettings(ApplicationSettings.Confirmations);
            Assert.Equal("UI=Confirmations, AutoReturn\r\n", File.ReadAllText(AcCfg));
        }

        [Fact]
        public void Gps_Ok_WithMissingTarget_ChangesNothing()
        {
            // Without the f1gtn.ini target, panel.cfg stays as shipped even though both panel
            // files exist, and ac.cfg keeps rxp530.
            File.Delete(Path.Combine(AircraftFolder, "f1gtn.ini"));
            Run(Ui.Click(Named("bGPS")),
                Ui.Click(Named("rBf1")),
                Ui.Click(Named("rBf1750")),
                Ui.Click(Named("bOK")),
                Ui.Answer("Can't find a target file"));
            Assert.Equal("stand-in panel.cfg", Read("panel/panel.cfg"));
            Assert.Equal("gps=rxp530\r\nUI=Confirmations\r\n", File.ReadAllText(AcCfg));
        }
        #endregion
    }
}
