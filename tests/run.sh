#!/usr/bin/env bash
# Builds the program, the pedal stand-in library and the tests, then runs all tests
# under mono and Xvfb with the library preloaded.
set -euo pipefail
cd "$(dirname "$0")/.."

gcc -shared -fPIC -o stubs/footpedal/pedal_lines.so stubs/footpedal/pedal_lines.c -ldl
dotnet build tests/WFVIEW_FOOTPEDAL.Tests

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
export PEDAL_LINES="$work/lines"

timeout 600 xvfb-run -a env LD_PRELOAD="$PWD/stubs/footpedal/pedal_lines.so" \
    mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/WFVIEW_FOOTPEDAL.Tests/bin/Debug/net48/WFVIEW_FOOTPEDAL.Tests.dll -noshadow
