#!/usr/bin/env bash
# Builds the solution and the modem-line shim, then runs the tests under Mono, inside Xvfb (for the
# settings dialog) and inside stubs/masked-dev.sh (root: only the UPS stand-in's port is seen).
# Mono opens the display, closes it and opens it again: -noreset keeps Xvfb from resetting in between.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build UpsMonitor.slnx -nologo -v quiet
gcc -shared -fPIC -O2 -o stubs/ptyshim.so stubs/ptyshim.c -ldl
runner="$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
set +e
UPS_PORT_LINK=/run/ups-standin/tests-ttyUSB0 xvfb-run -a -s "-screen 0 1024x768x24 -noreset" stubs/masked-dev.sh mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow 2>&1 | tee /tmp/ups-tests.out
status=${PIPESTATUS[0]}
set -e
# the runner's summary as a plain closing line
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/ups-tests.out |
    awk '{ printf "%d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
exit $status
