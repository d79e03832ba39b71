using System.Collections.Generic;

namespace _C182Configurator
{
    /// <summary>
    /// One row of the axis grid: the function, the controller and axis that drive it, and the
    /// live preview value. Rows are equal when their functions are, so loadConfig finds the
    /// default row that a saved line replaces.
    /// </summary>
    public class AxisProperties
    {
        /// <summary>
        /// Controller names as the Controller column shows them, with their ids.
        /// </summary>
        private static Dictionary<string, uint> ms_controllers = new Dictionary<string, uint>();

        private const string DISABLED = "DISABLED";

        public static void addController(string name, uint id)
        {
            ms_controllers[name] = id;
        }

        public AxisProperties(string function, uint joyId)
        {
            Function = function;
            JoyID = joyId.ToString();
            AxisID = DISABLED;
            Invert = false;
            AxisValue = -1;
        }

        /// <summary>
        /// Reads a line that ToString wrote, e.g. "Flaps Lever=joystick:1:YAxis:1". A controller
        /// that is no longer attached gives the default row on controller 0.
        /// </summary>
        public AxisProperties(string line)
        {
            int separator = line.IndexOf('=');
            string[] parts = line.Substring(separator + 1).Split(':');
            Function = line.Substring(0, separator);
            JoyID = parts[1];
            AxisID = parts[2];
            Invert = parts[3] == "1";
            AxisValue = -1;

            if (!ms_controllers.ContainsValue(uint.Parse(JoyID)))
            {
                JoyID = "0";
                AxisID = DISABLED;
                Invert = false;
            }
        }

        #region Properties
        public string Function { get; set; }

        /// <summary>
        /// The registered name of JoyID. Setting a registered name sets JoyID.
        /// </summary>
        public string JoyName
        {
            get
            {
                foreach (KeyValuePair<string, uint> controller in ms_controllers)
                {
                    if (controller.Value.ToString() == JoyID) return controller.Key;
                }
                return null;
            }
            set
            {
                uint id;
                if (value != null && ms_controllers.TryGetValue(value, out id))
                {
                    JoyID = id.ToString();
                }
            }
        }

        public string JoyID { get; set; }
        public string AxisID { get; set; }
        public bool Invert { get; set; }

        /// <summary>
        /// 0 to 100 for the preview, -1 for no axis.
        /// </summary>
        public int AxisValue { get; set; }
        #endregion

        public override bool Equals(object obj)
        {
            AxisProperties other = obj as AxisProperties;
            return other != null && other.Function == Function;
        }

        public override int GetHashCode()
        {
            return Function.GetHashCode();
        }

        /// <summary>
        /// "&lt;Function&gt;=joystick:&lt;JoyID&gt;:&lt;AxisID&gt;:&lt;1 inverted, 0 not&gt;".
        /// </summary>
        public override string ToString()
        {
            return Function + "=joystick:" + JoyID + ":" + AxisID + ":" + (Invert ? "1" : "0");
        }
    }
}
