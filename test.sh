#!/usr/bin/env bash
# Builds Allarel, starts it with ./start.sh, runs the tests against it, then stops it.
set -uo pipefail
ROOT="$(cd "$(dirname "$0")" && pwd)"
cd "$ROOT"
dotnet build src/Allarel.csproj -v q -nologo || exit 1
./start.sh || { ./stop.sh; exit 1; }
dotnet test tests/Allarel.Tests.csproj -nologo
rc=$?
./stop.sh
exit $rc
