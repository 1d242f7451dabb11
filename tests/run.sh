#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, and runs the tests under Mono (on Xvfb when no display is set).
set -e
cd "$(dirname "$0")/.."
dotnet build src/TelreTia.csproj -nologo -v q
for p in stubs/*/*.csproj; do [ -e "$p" ] && dotnet build "$p" -nologo -v q; done
dotnet build tests/TelreTia.Tests/TelreTia.Tests.csproj -nologo -v q
if [ -z "$DISPLAY" ]; then
    Xvfb :97 -screen 0 1280x1024x24 >/dev/null 2>&1 &
    XVFB_PID=$!
    trap 'kill $XVFB_PID 2>/dev/null' EXIT
    export DISPLAY=:97
    sleep 1
fi
RUNNER=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48)
cd tests/TelreTia.Tests/bin/Debug/net48
mono "$RUNNER/xunit.console.exe" TelreTia.Tests.dll -parallel none "$@"
