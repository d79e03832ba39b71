/*
 * Declares a contract for objects that expose aircraft and panel folder paths and can connect. It
 * also declares internal group and event identifiers, each with an explicit value starting at
 * zero.
 */
using System;
using Microsoft.Win32.SafeHandles;
using LockheedMartin.Prepar3D.SimConnect;
using SELROMEX.P3D.SimConnectManaged;

namespace SELROMEX.P3D.Tools.AircraftConfigurator {
    interface ISimconnectable {
        String AircraftFolderPath { get; }
        String PanelFolderPath { get; }
        void Connect();
    }
}

namespace SELROMEX.P3D.SimConnectManaged {
	internal enum GROUPID {
		MAIN_GROUP = 0,
	};

	internal enum EVENTS {
		SIM_START = 0,
		SIM_STOP = 1,
		FOUR_SEC = 2,
		RELOAD_USER_AIRCRAFT = 3
	};
}
