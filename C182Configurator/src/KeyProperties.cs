namespace _C182Configurator
{
    /// <summary>
    /// One row of the shortcut grid. A keyboard shortcut reads like "Ctrl+Shift+A", a joystick
    /// button "joystick:&lt;n&gt;:&lt;button&gt;", and "" is none. Rows are equal when their
    /// functions are.
    /// </summary>
    public class KeyProperties
    {
        public KeyProperties(string function, string shortcut)
        {
            Function = function;
            Shortcut = shortcut;
        }

        /// <summary>
        /// Reads a line that ToString wrote.
        /// </summary>
        public KeyProperties(string line)
        {
            int separator = line.IndexOf('=');
            Function = line.Substring(0, separator);
            Shortcut = line.Substring(separator + 1);
        }

        public string Function { get; set; }
        public string Shortcut { get; set; }

        public override bool Equals(object obj)
        {
            KeyProperties other = obj as KeyProperties;
            return other != null && other.Function == Function;
        }

        public override int GetHashCode()
        {
            return Function.GetHashCode();
        }

        /// <summary>
        /// "&lt;Function&gt;=&lt;Shortcut&gt;", never empty.
        /// </summary>
        public override string ToString()
        {
            return Function + "=" + Shortcut;
        }
    }
}
