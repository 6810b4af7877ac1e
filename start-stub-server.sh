# Sourced by build-and-test.sh and run-example.sh: installs what a fresh Debian machine lacks,
# builds the stand-in server in stubs/ and starts it on 127.0.0.1:18080, the ServerUrl of the
# tests and the example; it is stopped by its pid when the calling script exits.
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null \
   || ! command -v xdotool >/dev/null || ! dpkg -s libgdiplus >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth xdotool libgdiplus >/dev/null
fi

dotnet build stubs/StubServer.csproj -nologo -v q -c Release
dotnet stubs/bin/Release/net10.0/StubServer.dll 18080 &
stub=$!
trap 'kill $stub' EXIT
for _ in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/18080) 2>/dev/null && break; sleep 0.1; done
