#!/usr/bin/env bash
# Builds everything and runs all tests under Mono. Needs an X display in DISPLAY (e.g. Xvfb).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/C182.slnx" -nologo -v q
# The input configurator saves under HOME, which Mono reads once per process: the tests get a
# scratch one, while dotnet and NuGet keep the real one.
export NUGET_PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}"
export DOTNET_CLI_HOME="${DOTNET_CLI_HOME:-$HOME}"
export MONO_IOMAP=all
HOME=$(mktemp -d) dotnet test "$root/C182.slnx" --no-build -nologo
