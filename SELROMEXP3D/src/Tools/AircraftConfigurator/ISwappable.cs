/*
 * Contract for items that expose a source file path, a target file path and a display label.
 */
using System;

namespace SELROMEX.P3D.Tools.AircraftConfigurator
{
    public interface ISwappable
    {
        String SourceFilePath { get; }
        String TargetFilePath { get; }

        String Label { get; }
    }
}
