/*
 * Drives the C182 input configurator window with controllers described by a text file that
 * DIRECTINPUT_STANDIN points to. Tests rewrite that file during a run to move an axis or press a
 * button. Steps edit the axis grid through its editing control and through protected handlers
 * invoked by reflection, and they assign shortcuts through AssignmentWindow dialogs opened by a
 * queued double-click. Saving writes axisConfig.cfg under both the FSX and P3D folders, and, with
 * SIMCONNECT_STANDIN_LOG set, one line to the log. Grid rows are addressed by fixed indexes that
 * follow the order in which the window lists its functions.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _C182Configurator;
using Xunit;

namespace C182.Tests
{
    /// <summary>
    /// Each test starts from a copy of the example controller file and no saved configuration.
    /// The test run's HOME is a scratch folder.
    /// </summary>
    public class InputConfiguratorTests
    {
        const int RudderTrim = 1, FlapsLever = 3, ApOn = 8, ApHdg = 9, ApNav = 10;
        /// <summary>
        /// Deleted in the constructor, so no saved configuration carries over from one test to the
        /// next.
        /// </summary>
        static readonly string Saved = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/SELROMEX";
        static readonly string FsxConfig = Saved + "/FSX/Cessna182/axisConfig.cfg";
        static readonly string P3dConfig = Saved + "/P3D/Cessna182/axisConfig.cfg";
        /// <summary>
        /// GetTempFileName already creates the file, which is why the copy below has to overwrite
        /// it.
        /// </summary>
        readonly string m_controllers = Path.GetTempFileName();
        /// <summary>
        /// Deleted in the constructor, so it holds only lines appended during this test.
        /// </summary>
        readonly string m_log = Path.GetTempFileName();
        MainWindow m_window;

        public InputConfiguratorTests()
        {
            // The example controller file is found five levels above the test assembly's folder.
            string example = Path.GetDirectoryName(typeof(InputConfiguratorTests).Assembly.Location) + "/../../../../../stubs/DirectInput/controllers.txt";
            File.Copy(example, m_controllers, true);
            // Tests later edit this copy during a run, and the window reads the changes.
            Environment.SetEnvironmentVariable("DIRECTINPUT_STANDIN", m_controllers);
            // Unset, opening SimConnect throws COMException, so no simulator runs unless a test
            // sets this variable.
            Environment.SetEnvironmentVariable("SIMCONNECT_STANDIN_LOG", null);
            File.Delete(m_log);
            if (Directory.Exists(Saved))
            {
                Directory.Delete(Saved, true);
            }
        }

        void Run(params Func<bool>[] steps)
        {
            // A check that the shortcut grid holds its 26 rows is put before the test's own steps.
            Ui.Play(() => Application.Run(m_window = new MainWindow()),
                new Func<bool>[] { () => Shortcuts.Rows.Count == 26 }.Concat(steps).ToArray());
        }

        DataGridView Axes
        {
            get { return Ui.Find<DataGridView>(m_window, "axisSetupTable"); }
        }

        DataGridView Shortcuts
        {
            get { return Ui.Find<DataGridView>(m_window, "keySetupTable"); }
        }

        AxisProperties Axis(int row)
        {
            // Axis rows are bound to AxisProperties objects, so the bound item holds the row's
            // parsed state.
            return (AxisProperties)Axes.Rows[row].DataBoundItem;
        }

        string Shortcut(int row)
        {
            // Column 1 holds the shortcut text, and column 0 holds the function.
            return (string)Shortcuts[1, row].Value;
        }

        /// <summary>
        /// Picks an item of a combo box cell, or clicks a check box cell, as a user does.
        /// </summary>
        Func<bool> Edit(int row, int column, string item = null)
        {
            return Ui.Do(() =>
            {
                // The current cell is set first, so that BeginEdit and the content click both act
                // on this cell.
                Axes.CurrentCell = Axes[column, row];
                if (item == null)
                {
                    Invoke(Axes, "OnCellContentClick", new DataGridViewCellEventArgs(column, row));
                    return;
                }
                // BeginEdit(true) creates the combo box editing control. Setting SelectedItem from
                // code does not raise SelectionChangeCommitted, so that event is raised by
                // reflection.
                Axes.BeginEdit(true);
                ComboBox combo = (ComboBox)Axes.EditingControl;
                combo.SelectedItem = item;
                Invoke(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
            });
        }

        /// <summary>
        /// Raises a control's event as its own input handling does.
        /// </summary>
        static void Invoke(Control control, string method, EventArgs e)
        {
            // Finds the non-public instance On... method that takes exactly the type of the given
            // arguments.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Puts the flaps lever on the second controller's Y axis and clicks the column 3 check
        /// box. After saving, the row reads joystick:1:YAxis:1.
        /// </summary>
        Func<bool> Flaps()
        {
            return Ui.Do(() =>
            {
                Edit(FlapsLever, 1, "2: Throttle Quadrant")();
                Edit(FlapsLever, 2, "YAxis")();
                Edit(FlapsLever, 3)();
            });
        }

        /// <summary>
        /// Double-clicks a shortcut row; in the dialog that opens, presses the keys if any, waits
        /// for the assignment to read as expected and clicks the button.
        /// </summary>
        Func<bool>[] Assign(int row, Keys keys, string expected, string button = "button_OK")
        {
            // Captured by the closure, so later steps reach the dialog that an earlier step found
            // open.
            AssignmentWindow dialog = null;
            return new Func<bool>[]
            {
                Ui.Do(() => Shortcuts.BeginInvoke((MethodInvoker)(() =>
                    Invoke(Shortcuts, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, row))))),
                () => (dialog = Ui.Open<AssignmentWindow>()) != null,
                Ui.Do(() =>
                {
                    if (keys != Keys.None)
                    {
                        Invoke(dialog, "OnKeyDown", new KeyEventArgs(keys));
                    }
                }),
                () => button != "button_OK" || dialog.getAssignment() == expected,
                Ui.Click(() => Ui.Find<Button>(dialog, button)),
                () => Ui.Open<AssignmentWindow>() == null
            };
        }

        #region Jobs
        [Fact]
        public void Start_WithoutController_ReportsAndEnds()
        {
            Environment.SetEnvironmentVariable("DIRECTINPUT_STANDIN", null);
            // With no controller file named, the window reports the missing joystick and ends
            // disposed.
            Ui.Play(() => Application.Run(m_window = new MainWindow()), Ui.Answer("No Joystick found"));
            Assert.True(m_window.IsDisposed);
        }

        [Fact]
        public void Start_ShowsRowsOfEveryFunction()
        {
            Run(() => m_window.Text == "C182 Input Configurator" && Axes.Rows.Count == 7
                && Shortcuts[0, ApOn].ToolTipText == "Autopilot On Button" && Axes[0, FlapsLever].ToolTipText == "Control the Flaps Switch");
        }

        [Fact]
        public void Axis_ChangeMarksConfigAndPreviewFollowsController()
        {
            // A control used off its own thread then throws, so a preview that does stops.
            Control.CheckForIllegalCrossThreadCalls = true;
            // Rewriting the controller file while the window runs moves the flaps reading from 75
            // to 99. Opening and leaving an edit on rudder trim without picking an item keeps its
            // controller.
            Run(Flaps(),
                Ui.Do(() => Assert.Equal("* C182 Input Configurator", m_window.Text)),
                Ui.Do(() => Assert.True(Ui.Find<Button>(m_window, "button_OK").Enabled)),
                () => Axis(FlapsLever).AxisValue == 75,
                Ui.Do(() => File.WriteAllText(m_controllers, File.ReadAllText(m_controllers).Replace("Y=16384", "Y=655"))),
                () => Axis(FlapsLever).AxisValue == 99,
                Ui.Do(() =>
                {
                    Axes.CurrentCell = Axes[1, RudderTrim];
                    Axes.BeginEdit(true);
                    Axes.CurrentCell = Axes[0, RudderTrim];
                    Assert.Equal("1: Flight Yoke", Axis(RudderTrim).JoyName);
                }));
        }

        [Fact]
        public void Shortcuts_AreTypedPressedMovedAndCleared()
        {
            Keys ctrlShiftA = Keys.Control | Keys.Shift | Keys.A;
            // Cancel on the duplicate question leaves AP HDG empty, and OK moves the shortcut from
            // AP ON to AP HDG. The controller-file edit makes the dialog read joystick:1:3.
            Run(Steps(
                Assign(ApOn, ctrlShiftA, "Ctrl+Shift+A"),
                Ui.Do(() => Assert.Equal("Ctrl+Shift+A", Shortcut(ApOn))),
                Assign(ApHdg, ctrlShiftA, "Ctrl+Shift+A"),
                Ui.Answer("already used by 'AP ON'", "Cancel"),
                Ui.Do(() => Assert.Equal(new[] { "Ctrl+Shift+A", "" }, new[] { Shortcut(ApOn), Shortcut(ApHdg) })),
                Assign(ApHdg, ctrlShiftA, "Ctrl+Shift+A"),
                Ui.Answer("already used by 'AP ON'", "OK"),
                Ui.Do(() => File.WriteAllText(m_controllers, File.ReadAllText(m_controllers).Replace("Slider=49152|", "Slider=49152|3"))),
                Assign(ApNav, Keys.None, "joystick:1:3"),
                Ui.Do(() => Assert.Equal(new[] { "", "Ctrl+Shift+A", "joystick:1:3" }, new[] { Shortcut(ApOn), Shortcut(ApHdg), Shortcut(ApNav) })),
                Assign(ApNav, Keys.None, "", "button_Clear"),
                Ui.Do(() => Assert.Equal("", Shortcut(ApNav)))));
        }

        /// <summary>
        /// Joins steps and lists of steps into one list.
        /// </summary>
        static Func<bool>[] Steps(params object[] parts)
        {
            // Each part is either a whole step array or a single Func<bool>; any other type throws
            // InvalidCastException on the cast.
            return parts.SelectMany(part => part as Func<bool>[] ?? new[] { (Func<bool>)part }).ToArray();
        }
        [Fact]
        public void Save_WritesFsxAndRemappedP3dConfigAndTellsSim()
        {
            // Set so the SimConnect opened on save succeeds and writes its transmitted event to
            // m_log.
            Environment.SetEnvironmentVariable("SIMCONNECT_STANDIN_LOG", m_log);
            // After saving, the title loses its leading * and OK is disabled. The P3D file swaps
            // controller indexes 0 and 1: flaps on 1 becomes 0, and AP NAV on 0 becomes 1.
            Run(Steps(
                Flaps(),
                Ui.Do(() => File.WriteAllText(m_controllers, File.ReadAllText(m_controllers).Replace("Slider=65535|", "Slider=65535|3"))),
                Assign(ApNav, Keys.None, "joystick:0:3"),
                Ui.Click(() => Ui.Find<Button>(m_window, "button_OK")),
                new Func<bool>(() => m_window.Text == "C182 Input Configurator" && !Ui.Find<Button>(m_window, "button_OK").Enabled)));

            string[] fsx = File.ReadAllLines(FsxConfig);
            string[] p3d = File.ReadAllLines(P3dConfig);
            // 7 axis lines, one blank separator and 26 shortcut lines.
            Assert.Equal(7 + 1 + 26, fsx.Length);
            Assert.Equal(new[] { "Elevator Trim=joystick:0:DISABLED:0", "Flaps Lever=joystick:1:YAxis:1", "", "AP ON=", "AP NAV=joystick:0:3" },
                new[] { fsx[0], fsx[FlapsLever], fsx[7], fsx[8 + ApOn], fsx[8 + ApNav] });
            Assert.Equal(new[] { "Elevator Trim=joystick:1:DISABLED:0", "Flaps Lever=joystick:0:YAxis:1", "", "AP ON=", "AP NAV=joystick:1:3" },
                new[] { p3d[0], p3d[FlapsLever], p3d[7], p3d[8 + ApOn], p3d[8 + ApNav] });
            // A single line: the sim event name that the client event was mapped to.
            Assert.Equal(new[] { "#0x00012152" }, File.ReadAllLines(m_log));
        }

        [Fact]
        public void Restart_ShowsSavedRows()
        {
            Run(Steps(
                Flaps(),
                Assign(ApOn, Keys.Alt | Keys.F5, "Alt+F5"),
                Ui.Click(() => Ui.Find<Button>(m_window, "button_OK")),
                new Func<bool>(() => m_window.Text == "C182 Input Configurator")));
            // A second window reads the saved FSX file back into both grids.
            Run(() => (string)Axes[1, FlapsLever].Value == "2: Throttle Quadrant" && (string)Axes[2, FlapsLever].Value == "YAxis"
                && (bool)Axes[3, FlapsLever].Value && Shortcut(ApOn) == "Alt+F5");
        }

        [Fact]
        public void Closing_WithUnsavedChanges_AsksFirst()
        {
            // Close is queued, so the question can be answered by the next step; answering No
            // keeps the window open.
            Run(Flaps(),
                Ui.Do(() => m_window.BeginInvoke((MethodInvoker)m_window.Close)),
                Ui.Answer("Changes are not saved. Do you want to exit?", "No"),
                Ui.Do(() => Assert.True(m_window.Visible)));
        }

        [Fact]
        public void Help_OpensHelpWindow()
        {
            Run(Ui.Do(() => Ui.Find<MenuStrip>(m_window, "menuStrip").Items["helpToolStripMenuItem"].PerformClick()),
                () => Ui.Open<_C182Configurator.Help>() != null);
        }
        #endregion

        #region Rules
        /// <summary>
        /// A saved row whose controller is no longer attached falls back to the default row; a
        /// button of such a controller is saved again as it is.
        /// </summary>
        [Fact]
        public void Load_RowOfMissingController_FallsBackToDefault()
        {
            // Controller 5 is not attached, so the flaps row falls back to its default, while
            // Cockpit Heat on controller 1 is kept.
            Directory.CreateDirectory(Path.GetDirectoryName(FsxConfig));
            File.WriteAllLines(FsxConfig, new[] { "Flaps Lever=joystick:5:YAxis:1", "Cockpit Heat=joystick:1:Throttle:0", "", "AP NAV=joystick:5:3" });
            Run(Steps(
                new Func<bool>(() => Axis(FlapsLever).ToString() == "Flaps Lever=joystick:0:DISABLED:0"
                    && Axis(6).ToString() == "Cockpit Heat=joystick:1:Throttle:0"),
                Flaps(),
                Ui.Click(() => Ui.Find<Button>(m_window, "button_OK")),
                new Func<bool>(() => m_window.Text == "C182 Input Configurator")));
            // Only the P3D file is checked; the button on controller 5 is written there without
            // remapping.
            Assert.Equal("AP NAV=joystick:5:3", File.ReadAllLines(P3dConfig)[8 + ApNav]);
        }

        [Fact]
        public void Lines_AreWrittenAndReadBack()
        {
            // The controllers are registered in static state with indexes 0 and 1, so "2: Throttle
            // Quadrant" reads back as JoyID "1".
            AxisProperties.addController("1: Flight Yoke", 0);
            AxisProperties.addController("2: Throttle Quadrant", 1);
            AxisProperties axis = new AxisProperties("Flaps Lever", 0) { JoyName = "2: Throttle Quadrant", AxisID = "Slider", Invert = true };
            // Round trip: parsing ToString's line must restore every field.
            AxisProperties read = new AxisProperties(axis.ToString());
            Assert.Equal(new object[] { "Flaps Lever", "1", "2: Throttle Quadrant", "Slider", true },
                new object[] { read.Function, read.JoyID, read.JoyName, read.AxisID, read.Invert });

            // Covers an empty shortcut, a key with three modifiers and a joystick button.
            foreach (string shortcut in new[] { "", "Ctrl+Alt+Shift+D1", "joystick:1:12" })
            {
                KeyProperties key = new KeyProperties(new KeyProperties("Magneto Inc.", shortcut).ToString());
                Assert.Equal(new[] { "Magneto Inc.", shortcut }, new[] { key.Function, key.Shortcut });
            }
        }
        #endregion
    }
}
