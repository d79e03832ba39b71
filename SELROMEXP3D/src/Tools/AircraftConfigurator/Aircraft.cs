namespace SELROMEX.P3D.Tools.AircraftConfigurator
{
    public class Aircraft
    {
        public Aircraft(string name, string simFolder)
        {
            Name = name;
            Folder = simFolder;
         }

        #region Properties
        public string Name { get; private set; }
        /// <summary>
        /// Panel files sit in the panel subfolder of the aircraft folder, e.g.
        /// "SELROMEX_C182\panel".
        /// </summary>
        public string PanelFolder
        {
            get
            {
                return Folder + "\\panel";
            }
        }
        public string Folder { get; private set; }
        #endregion
    }
}
