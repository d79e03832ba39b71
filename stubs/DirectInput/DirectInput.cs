// Stand-in for managed DirectInput: joysticks are devices that are not rebuilt here. It has only
// the members that the input configurator calls.
// The attached controllers come from the text file named by the environment variable
// DIRECTINPUT_STANDIN; unset or missing, no controller is attached. The file is read again on
// each Poll, so an edit moves an axis or presses a button in a running program.
// One line a controller, four fields separated by '|':
//   product name | vendor:product id in hex | axes as name=value (0-65535) | pressed buttons
//   Flight Yoke|068E:00F2|X=32768 Y=0 Slider=65535|0 3
// Axis names are X, Y, Z, Rx, Ry, Rz and Slider; a second Slider is the second slider. Buttons
// count from 0. Empty lines and lines that start with '#' are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectInput
{
    public enum DeviceClass
    {
        GameControl
    }

    public enum EnumDevicesFlags
    {
        AttachedOnly
    }

    [Flags]
    public enum CooperativeLevelFlags
    {
        NonExclusive = 1,
        Background = 2
    }

    public enum DeviceDataFormat
    {
        Joystick
    }

    public enum DeviceObjectTypeFlags
    {
        Axis
    }

    public static class ObjectTypeGuid
    {
        public static readonly Guid XAxis = new Guid(1, 0, 0, new byte[8]);
        public static readonly Guid YAxis = new Guid(2, 0, 0, new byte[8]);
        public static readonly Guid ZAxis = new Guid(3, 0, 0, new byte[8]);
        public static readonly Guid RxAxis = new Guid(4, 0, 0, new byte[8]);
        public static readonly Guid RyAxis = new Guid(5, 0, 0, new byte[8]);
        public static readonly Guid RzAxis = new Guid(6, 0, 0, new byte[8]);
        public static readonly Guid Slider = new Guid(7, 0, 0, new byte[8]);

        internal static Guid FromName(string name)
        {
            switch (name)
            {
                case "X": return XAxis;
                case "Y": return YAxis;
                case "Z": return ZAxis;
                case "Rx": return RxAxis;
                case "Ry": return RyAxis;
                case "Rz": return RzAxis;
                case "Slider": return Slider;
                default: throw new FormatException("Unknown axis: " + name);
            }
        }
    }

    public class DeviceInstance
    {
        public Guid InstanceGuid { get; internal set; }
        public Guid ProductGuid { get; internal set; }
        public string ProductName { get; internal set; }
    }

    public class DeviceList : List<DeviceInstance>
    {
    }

    public class DeviceObjectInstance
    {
        public Guid ObjectType { get; internal set; }
    }

    public class DeviceObjectList : List<DeviceObjectInstance>
    {
    }

    public class JoystickState
    {
        private readonly int[] m_sliders = new int[2];
        private readonly byte[] m_buttons = new byte[128];

        public int X { get; internal set; }
        public int Y { get; internal set; }
        public int Z { get; internal set; }
        public int Rx { get; internal set; }
        public int Ry { get; internal set; }
        public int Rz { get; internal set; }

        public int[] GetSlider()
        {
            return (int[])m_sliders.Clone();
        }

        /// <summary>
        /// 0x80 marks a pressed button.
        /// </summary>
        public byte[] GetButtons()
        {
            return (byte[])m_buttons.Clone();
        }

        internal void SetAxis(Guid axis, int slider, int value)
        {
            if (axis == ObjectTypeGuid.XAxis) X = value;
            else if (axis == ObjectTypeGuid.YAxis) Y = value;
            else if (axis == ObjectTypeGuid.ZAxis) Z = value;
            else if (axis == ObjectTypeGuid.RxAxis) Rx = value;
            else if (axis == ObjectTypeGuid.RyAxis) Ry = value;
            else if (axis == ObjectTypeGuid.RzAxis) Rz = value;
            else m_sliders[slider] = value;
        }

        internal void PressButton(int button)
        {
            m_buttons[button] = 0x80;
        }
    }

    public static class Manager
    {
        public static DeviceList GetDevices(DeviceClass deviceClass, EnumDevicesFlags flags)
        {
            DeviceList devices = new DeviceList();
            foreach (Controller controller in Controller.ReadAll())
            {
                devices.Add(controller.Instance);
            }
            return devices;
        }
    }

    public class Device
    {
        private readonly Guid m_instanceGuid;
        private Controller m_controller;

        public Device(Guid instanceGuid)
        {
            m_instanceGuid = instanceGuid;
            Poll();
            if (m_controller == null)
            {
                throw new ArgumentException("No such controller is attached.");
            }
        }

        public DeviceInstance DeviceInformation
        {
            get { return m_controller.Instance; }
        }

        public JoystickState CurrentJoystickState
        {
            get { return m_controller.State; }
        }

        public void SetCooperativeLevel(Control owner, CooperativeLevelFlags flags)
        {
        }

        public void SetDataFormat(DeviceDataFormat format)
        {
        }

        public void Acquire()
        {
        }

        public DeviceObjectList GetObjects(DeviceObjectTypeFlags flags)
        {
            DeviceObjectList axes = new DeviceObjectList();
            foreach (Guid axis in m_controller.Axes)
            {
                axes.Add(new DeviceObjectInstance { ObjectType = axis });
            }
            return axes;
        }

        /// <summary>
        /// Reads the file again. A controller whose line is gone keeps its last state.
        /// </summary>
        public void Poll()
        {
            foreach (Controller controller in Controller.ReadAll())
            {
                if (controller.Instance.InstanceGuid == m_instanceGuid)
                {
                    m_controller = controller;
                }
            }
        }
    }

    /// <summary>
    /// One line of the controller file.
    /// </summary>
    internal class Controller
    {
        public DeviceInstance Instance = new DeviceInstance();
        public List<Guid> Axes = new List<Guid>();
        public JoystickState State = new JoystickState();

        public static List<Controller> ReadAll()
        {
            List<Controller> controllers = new List<Controller>();
            string path = Environment.GetEnvironmentVariable("DIRECTINPUT_STANDIN");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return controllers;
            }

            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length > 0 && !line.StartsWith("#"))
                {
                    controllers.Add(Parse(line, controllers.Count));
                }
            }
            return controllers;
        }

        private static Controller Parse(string line, int index)
        {
            string[] fields = line.Split('|');
            string[] ids = fields[1].Trim().Split(':');
            ushort vendor = ushort.Parse(ids[0], NumberStyles.HexNumber);
            ushort product = ushort.Parse(ids[1], NumberStyles.HexNumber);

            Controller controller = new Controller();
            controller.Instance.ProductName = fields[0].Trim();
            controller.Instance.InstanceGuid = new Guid(index + 1, 0, 0, new byte[8]);
            // The vendor id is the low word of the first field, the product id the high word.
            controller.Instance.ProductGuid = new Guid((product << 16) | vendor, 0, 0, new byte[8]);

            int sliders = 0;
            foreach (string axis in fields[2].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = axis.Split('=');
                Guid type = ObjectTypeGuid.FromName(pair[0]);
                controller.Axes.Add(type);
                controller.State.SetAxis(type, sliders, int.Parse(pair[1]));
                if (type == ObjectTypeGuid.Slider)
                {
                    sliders++;
                }
            }

            if (fields.Length > 3)
            {
                foreach (string button in fields[3].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    controller.State.PressButton(int.Parse(button));
                }
            }
            return controller;
        }
    }
}
