#!/usr/bin/env bash
# Installs Mono when it is missing, builds every part, the example and the tests, and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null 2>&1; then
  apt-get update && apt-get install -y mono-complete
fi
dotnet build 001_CaldeZoModels/CaldeZoModels.csproj
dotnet build Example/Example.csproj
dotnet build tests/Tests.csproj
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# A temporary HOME keeps the user's registry (~/.mono/registry) and application data untouched.
out="$(mktemp)"
status=0
HOME="$(mktemp -d)" MONO_IOMAP=all mono "$runner" tests/bin/Debug/net48/Tests.dll | tee "$out" || status=$?
# The runner's summary, as the plain closing line "N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" |
  awk '{ printf "%d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
exit $status
