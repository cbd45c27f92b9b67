#!/usr/bin/env bash
# Installs what is missing (Mono with its WCF and Windows Forms, Xvfb), builds the library, the
# example and the tests for net48, and runs the tests under Mono on a virtual screen.
set -euo pipefail
cd "$(dirname "$0")/.."

packages="mono-devel libmono-system-servicemodel4.0a-cil libmono-system-windows-forms4.0-cil xvfb xauth"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi

dotnet build example/Example.csproj
dotnet build tests/MMGService.Tests/MMGService.Tests.csproj

runner="$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
set +e
MONO_IOMAP=all timeout 900 xvfb-run -a mono "$runner" tests/MMGService.Tests/bin/Debug/net48/MMGService.Tests.dll -parallel none 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
set -e
sed -n 's/.*Total: \([0-9]*\), Errors: [0-9]*, Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3/p' "$log" |
    while read -r total failed skipped; do echo "tests: $((total - failed - skipped)) passed, $failed failed, $skipped skipped"; done
rm -f "$log"
exit "$rc"
