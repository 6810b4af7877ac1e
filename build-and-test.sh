#!/usr/bin/env bash
# Installs what a fresh Debian machine lacks, builds both parts and the stand-in server, starts the
# server on 127.0.0.1:18080 (the tests' ServerUrl), runs all tests under Xvfb and stops the server.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null \
   || ! dpkg -s libgdiplus >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth libgdiplus >/dev/null
fi

dotnet build tests/Tests.csproj -nologo -v q
dotnet build stubs/StubServer.csproj -nologo -v q -c Release

dotnet stubs/bin/Release/net10.0/StubServer.dll 18080 &
stub=$!
trap 'kill $stub' EXIT
for _ in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/18080) 2>/dev/null && break; sleep 0.1; done

runner=$(find ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48 -name xunit.console.exe)
status=0
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.exe -xml tests/bin/results.xml || status=$?
grep -o '<assembly [^>]*>' tests/bin/results.xml | sed -E 's/.* passed="([0-9]+)" failed="([0-9]+)".*/\1 passed, \2 failed/'
exit $status
