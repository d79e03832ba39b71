using System;
using System.Collections.Generic;
using Microsoft.DirectX.DirectInput;

namespace _C182Configurator
{
    /// <summary>
    /// An acquired controller, the axes that the grid offers for it and the vendor and product id
    /// that orders the controllers for P3D.
    /// </summary>
    public class JoystickData
    {
        public Device joystick;

        /// <summary>
        /// Vendor id then product id, four hex digits each, e.g. "06A30BAC".
        /// </summary>
        public string vidpid;

        /// <summary>
        /// "DISABLED" first, then the axes by the names of the AxisID column.
        /// </summary>
        public List<string> axesList = new List<string>();

        public JoystickData(Device device)
        {
            joystick = device;

            // The product guid holds the vendor id in its low word and the product id in its high
            // word.
            byte[] id = device.DeviceInformation.ProductGuid.ToByteArray();
            vidpid = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", id[1], id[0], id[3], id[2]);

            axesList.Add("DISABLED");
            foreach (DeviceObjectInstance axis in device.GetObjects(DeviceObjectTypeFlags.Axis))
            {
                string name = axisName(axis.ObjectType);
                if (name != null)
                {
                    axesList.Add(name);
                }
            }
        }

        /// <summary>
        /// A second slider is the throttle, which monitorJoysticks reads from the second slider.
        /// </summary>
        private string axisName(Guid type)
        {
            if (type == ObjectTypeGuid.XAxis) return "XAxis";
            if (type == ObjectTypeGuid.YAxis) return "YAxis";
            if (type == ObjectTypeGuid.ZAxis) return "ZAxis";
            if (type == ObjectTypeGuid.RxAxis) return "RxAxis";
            if (type == ObjectTypeGuid.RyAxis) return "RyAxis";
            if (type == ObjectTypeGuid.RzAxis) return "RzAxis";
            if (type == ObjectTypeGuid.Slider) return axesList.Contains("Slider") ? "Throttle" : "Slider";
            return null;
        }
    }
}
