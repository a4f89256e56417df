#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Mono with Xvfb.
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/Exports.Tests -nologo -v q
runner=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" \
  mono "$runner" tests/Exports.Tests/bin/Debug/net48/Exports.Tests.dll -noappdomain -parallel none "$@" 2>&1 \
  | grep -v -E '^(X11 Error|  (Error|Request|Resource ID|Serial|Hwnd|Control):|  at System\.)'
test "${PIPESTATUS[0]}" -eq 0
