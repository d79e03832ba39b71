#!/usr/bin/env bash
# Builds the solution and starts one tool under Mono with the stand-ins of stubs/:
#   ./start.sh aircraft   the aircraft configurator, in a scratch copy of stubs/Prepar3D
#   ./start.sh input      the input configurator, with DIRECTINPUT_STANDIN set to
#                         stubs/DirectInput/controllers.txt unless it is set already
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/C182.slnx" -nologo -v q
export MONO_IOMAP=all

case "${1:-}" in
    aircraft)
        sim=$(mktemp -d)/Prepar3D
        cp -r "$root/stubs/Prepar3D" "$sim"
        tool="$sim/SELROMEX/Tools/Cessna182"
        cp -r "$root/SELROMEXP3D/src/bin/Debug/net48/." "$tool"
        echo "Stand-in simulator folder: $sim"
        cd "$tool"
        exec mono C182AircraftConfigurator.exe
        ;;
    input)
        export DIRECTINPUT_STANDIN="${DIRECTINPUT_STANDIN-$root/stubs/DirectInput/controllers.txt}"
        cd "$root/C182Configurator/src/bin/Debug/net48"
        exec mono C182Configurator.exe
        ;;
    *)
        echo "usage: $0 aircraft|input" >&2
        exit 2
        ;;
esac
