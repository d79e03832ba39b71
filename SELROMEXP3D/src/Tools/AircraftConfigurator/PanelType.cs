/*
 * Enumerates panel variants as single-byte codes 0 through 14; None is zero, which is also what
 * default(PanelType) yields.
 */
namespace SELROMEX.P3D.Tools.AircraftConfigurator {
    public enum PanelType : byte {
        None = 0,
        Default = 1,
        Rxp430 = 2,
        Rxp530 = 3,
        RxpDual = 4,
        F1650 = 5,
        F1750 = 6,
        F1DualGtn = 7,
        F1430 = 8,
        F1530 = 9,
        F1DualGns = 10,
        Mindstar430 = 11,
        Mindstar530 = 12,
        MindstarDual = 13,
        Kln90B = 14
    };
}
