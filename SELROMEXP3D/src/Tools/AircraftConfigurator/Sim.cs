/*
 * Locates the Prepar3D folder from where the running executable lives: the application directory
 * is found first, and FindPath climbs three parent folders from it. AddonsPath appends
 * SimObjects\Airplanes to that result.
 */
namespace SELROMEX.P3D.Tools.AircraftConfigurator
{
    public class Sim
    {
        public Sim(string toolFolder)
        {
            this.ApplicationPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            FindPath();
            this.Name = "Prepar3D";
        }

        #region Properties
        public string Name { get; private set; }
        public string Path { get; private set; }
        public string AddonsPath
        {
            get
            {
                return this.Path + "\\SimObjects\\Airplanes";
            }
        }
        public string ApplicationPath { get; private set; }
        #endregion

        private void FindPath()
        {
            // For example, an executable in R\a\b\c gives Path R; with fewer than three ancestors
            // Parent becomes null and reading FullName throws.
            int STEPS_COUNT = 3;

            System.IO.DirectoryInfo simInfo = new System.IO.DirectoryInfo(this.ApplicationPath);
            for (int i = 0; i < STEPS_COUNT; i++)
            {
                simInfo = simInfo.Parent;
            }

            this.Path = simInfo.FullName;
        }
    }
}
