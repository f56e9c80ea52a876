#!/bin/bash
# Builds the solution and runs every test, with the SQL Server stand-in serving on this machine.
set -eo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build CymeFen.sln
data=$(mktemp -d)
mono bin/SqlServerStandIn.exe 1433 "$data" > "$data.log" 2>&1 &
standin=$!
for i in $(seq 50); do [ -s "$data.log" ] && break; sleep 0.2; done
trap 'kill $standin 2>/dev/null; rm -rf "$data" "$data.log" "$data.test"' EXIT
status=0
xvfb-run -a dotnet test CymeFen.sln --no-build | tee "$data.test" || status=$?
awk '/^ *(Passed|Failed)! / { for (i = 1; i < NF; i++) { if ($i == "Passed:") p += $(i + 1); if ($i == "Failed:") f += $(i + 1) } }
	END { printf "%d passed, %d failed\n", p, f }' "$data.test"
exit $status
