/*
 * Replaces configuration files by copying a source file over an existing target, each pair
 * described by an ISwappable. SwapPanels validates the panel pair and the optional GPS ini pair
 * before copying anything, then copies the panel file and, only if that worked, the GPS ini. Every
 * failure is shown in a message box and turned into a false result.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SELROMEX.P3D.Tools.AircraftConfigurator
{
    public class FileSwapper
    {
        #region Constructor, Destructor
        public FileSwapper()
        {

        }
        #endregion // Constructor, Destructor

        

        #region Public methods
        /// <summary>
        /// Returns false at the first failed check or copy; if the GPS ini copy fails, the panel
        /// file already copied stays in place, as nothing is rolled back.
        /// </summary>
        public bool SwapPanels(ISwappable panelData, ISwappable gpsIniData = null)
        {
            bool hasGpsIni = gpsIniData != null;

            bool isSuccessful = Validate(panelData);
            if (isSuccessful && hasGpsIni)
                isSuccessful = Validate(gpsIniData);
            if (isSuccessful)
            {
                isSuccessful = ProceedPanels(panelData);
                if (isSuccessful)
                    if (hasGpsIni)
                        isSuccessful = ProceedGpsIni(gpsIniData);
            }
            return isSuccessful;
        }

        #endregion // Public methods

        #region Private methods
        private bool Swap(ISwappable data)
        {
            // Validation repeats here, so a file that disappeared after the check in SwapPanels is
            // reported before the copy.
            bool isSwapped = Validate(data);

            if (isSwapped)
            {
                try
                {
                    // Overwrite is true because Validate has just required the target to exist.
                    File.Copy(data.SourceFilePath, data.TargetFilePath, true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Swapper error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return isSwapped;
        }

        private bool Validate(ISwappable data)
        {
            string sourceFilePath = data.SourceFilePath;
            // An empty source means this variant has no file: it counts as valid and the target is
            // not checked.
            if (sourceFilePath == string.Empty)
                // There also are variants without Gps File
                return true;

            if (!File.Exists(sourceFilePath))
            {
                MessageBox.Show("Can't find a source file: " + sourceFilePath,
                                data.Label + " error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            string targetFilePath = data.TargetFilePath;
            if (!File.Exists(targetFilePath))
            {
                MessageBox.Show("Can't find a target file: " + targetFilePath,
                                data.Label + " error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private bool ProceedPanels(ISwappable data)
        {
            return Swap(data);
        }
        /// <summary>
        /// Repeats the empty-source test so File.Copy is never reached with an empty path, which it
        /// would reject with an exception.
        /// </summary>
        private bool ProceedGpsIni(ISwappable data)
        {
            //Simulator will load f1gtn.ini or f1gns.ini only on loading aircraft
            //Simulator copyes f1gtn.ini (f1gns.ini) into userCfg.opt folder on first loading
            //Correctly gauge will be loaded on when we remove and load aircraft again

            if (data.SourceFilePath == string.Empty)
                // There also are variants of gauge without Gps File
                return true;
            else
                return Swap(data);
        }
        #endregion // Private methods
    }
}
