#!/bin/bash
# Builds every part, with the stand-in for Smartpoint, and runs the tests under Mono.
# Window programs need an X display: start Xvfb and set DISPLAY first (README).
set -e
cd "$(dirname "$0")"
cc -o stubs/smartpoint/Travelport.Smartpoint.App.exe stubs/smartpoint/smartpoint.c
dotnet build All.slnx
export MONO_IOMAP=all
mono "$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll
