#!/usr/bin/env bash
# Starts the stand-in server and the example form (under Xvfb where there is no display); the
# server stops when the form is closed.
set -euo pipefail
cd "$(dirname "$0")"
source ./start-stub-server.sh

dotnet build example/Example.csproj -nologo -v q
if [ -n "${DISPLAY:-}" ]; then
  mono example/bin/Debug/net48/Example.exe
else
  xvfb-run -a mono example/bin/Debug/net48/Example.exe
fi
