/*
 * Combinable bit flags for application options; None means no option is set.
 */
using System;

namespace SELROMEX.P3D.Tools.AircraftConfigurator {
    [Flags]
    public enum ApplicationSettings {
        None = 0,
        Confirmations = 1,
        AutoReturn = 2
    };
}
