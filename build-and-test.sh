#!/bin/bash
# Builds the solution and runs every test, with the SQL Server stand-in serving on this machine.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build CymeFen.sln
data=$(mktemp -d)
mono bin/SqlServerStandIn.exe 1433 "$data" > "$data.log" 2>&1 &
standin=$!
trap 'kill $standin 2>/dev/null; rm -rf "$data" "$data.log"' EXIT
xvfb-run -a dotnet test CymeFen.sln --no-build
