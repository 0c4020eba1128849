#!/usr/bin/env bash
# The one test command: installs what is missing, builds the solution and runs every test under mono.
set -eu
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete
fi
dotnet build vfponlineszamla.slnx -nologo -v q
cd tests/bin/Debug/net48
MONO_IOMAP=all mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests.dll
