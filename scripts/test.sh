#!/bin/bash
# Builds the solution and runs every test under Mono; ends with "N passed, N failed".
cd "$(dirname "$0")/.."
mkdir -p .run
dotnet build SolneLia.slnx -c Release -v q -nologo || exit 1
# the database, the tracking gateway and the sites; stopped again at the end if this run started them
started=0
[ -f .run/sqlserver.pid ] && kill -0 "$(cat .run/sqlserver.pid)" 2>/dev/null || started=1
scripts/db.sh start || exit 1
scripts/gateway.sh start || exit 1
scripts/site.sh start Office 8090 9090 || exit 1
scripts/site.sh start Web 8091 9091 || exit 1
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe"
MONO_IOMAP=all mono "$RUNNER" tests/SolneLia.Tests/bin/Release/net48/SolneLia.Tests.dll --noresult --noheader > .run/test.log 2>&1
status=$?
cat .run/test.log
summary=$(grep -m1 "Test Count:" .run/test.log)
passed=$(echo "$summary" | sed -n 's/.*Passed: \([0-9]*\).*/\1/p')
failed=$(echo "$summary" | sed -n 's/.*Failed: \([0-9]*\).*/\1/p')
[ $started -eq 1 ] && scripts/stop.sh
echo "${passed:-0} passed, ${failed:-0} failed"
[ $status -eq 0 ] && [ -n "$summary" ] && [ "${failed:-1}" -eq 0 ]
