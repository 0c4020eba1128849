#!/usr/bin/env bash
# The one test command: installs what is missing, builds the solution, starts the stand-ins and
# runs every test under mono.
set -eu
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null || ! [ -d /usr/lib/postgresql/15 ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete postgresql-15
fi
dotnet build vfponlineszamla.slnx -nologo -v q
bash stubs/start.sh
trap "bash '$PWD/stubs/stop.sh'" EXIT
cd tests/bin/Debug/net48 && MONO_IOMAP=all mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests.dll
