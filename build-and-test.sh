#!/usr/bin/env bash
# Installs what a fresh Debian machine lacks, builds both parts, the example and the stand-in
# server, starts the server, runs all tests under Xvfb and stops the server.
set -euo pipefail
cd "$(dirname "$0")"
source ./start-stub-server.sh

dotnet build tests/Tests.csproj -nologo -v q
dotnet build example/Example.csproj -nologo -v q

runner=$(find ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48 -name xunit.console.exe)
status=0
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.exe -xml tests/bin/results.xml || status=$?
grep -o '<assembly [^>]*>' tests/bin/results.xml | sed -E 's/.* passed="([0-9]+)" failed="([0-9]+)".*/\1 passed, \2 failed/'
exit $status
