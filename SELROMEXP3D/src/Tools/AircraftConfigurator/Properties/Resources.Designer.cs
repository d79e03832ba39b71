namespace SELROMEX.P3D.Tools.AircraftConfigurator.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager(
                        "SELROMEX.P3D.Tools.AircraftConfigurator.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The picture under the GPS screen's title, 256×96.
        /// </summary>
        internal static global::System.Drawing.Bitmap gps
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("gps");
            }
        }
    }
}
