#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Mono with Xvfb; extra arguments go to
# the xunit console (for example -class Exports.Tests.DetailTests).
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/Exports.Tests -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=$(mktemp)
set +e
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" \
  mono "$runner" tests/Exports.Tests/bin/Debug/net48/Exports.Tests.dll -noappdomain -parallel none "$@" > "$out" 2>&1
rc=$?
set -e
# Mono's X11 driver reports harmless X errors with long stacks: leave those out.
grep -v -E '^(X11 Error|  (Error|Request|Resource ID|Serial|Hwnd|Control):|  at System\.)' "$out" || true
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$out" | tail -n 1)
rm -f "$out"
if [ -n "$summary" ]; then
  read -r total errors failed skipped <<< "$(echo "$summary" | tr -dc '0-9 ,' | tr ',' ' ')"
  echo "xunit: $((total - errors - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
fi
exit $rc
