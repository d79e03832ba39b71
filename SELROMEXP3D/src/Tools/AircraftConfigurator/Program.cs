/*
 * Starts the single-instance configurator for one aircraft: it builds the simulator, aircraft and
 * configurator objects, creates the main form, and runs the form only if the configurator
 * initializes with that form's window handle. Any exception or failed initialization is shown in a
 * message box.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace SELROMEX.P3D.Tools.AircraftConfigurator
{
    static class Program
    {
        /// <summary>
        /// Named after the product, so every process of this application opens the same mutex.
        /// </summary>
        private static Mutex mutex = new Mutex(false, Application.ProductName + " mutex");
        private const string AIRCRAFT_ID = "C182";
        private const string AIRCRAFT_FOLDER = "SELROMEX_C182";
        private const string TOOL_FOLDER = "Cessna182";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A zero timeout tests ownership without waiting; false means another instance holds
            // the mutex. The return comes before the try, so finally only releases a mutex this
            // process acquired.
            if (!mutex.WaitOne(TimeSpan.Zero, false))
            {
                MessageBox.Show("The applicaiton is already running.", Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                Sim mySim = new Sim(TOOL_FOLDER);
                Aircraft myAircraft = new Aircraft(AIRCRAFT_ID, AIRCRAFT_FOLDER);
                Configurator myConfigurator = new Configurator(mySim, myAircraft);
                Form mainForm = new C182.Form1(myConfigurator);

                if (myConfigurator.Initialize(mainForm.Handle))
                    Application.Run(mainForm);
                else
                    throw new Exception("Can't initialize configurator.");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
            finally
            {
                mutex.ReleaseMutex();
                mutex.Close();
            }
        }
    }
}
