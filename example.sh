#!/usr/bin/env bash
# Starts the example host: builds it (and the parts it creates), then runs it on Mono with the
# arguments given. Run without arguments for its usage.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null 2>&1; then
  apt-get update && apt-get install -y mono-complete
fi
log="$(mktemp)"
dotnet build Example/Example.csproj >"$log" 2>&1 || { cat "$log" >&2; exit 1; }
MONO_IOMAP=all exec mono Example/bin/Debug/net48/Example.exe "$@"
