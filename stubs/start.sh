#!/bin/bash
# Starts what the tests and examples need (run as root, from any folder): PostgreSQL 15 with a
# new database szamlamester loaded from sqlserver/szamlamester.sql, the SQL Server stand-in
# (port SQLSTUB_PORT, default 14333) and the online invoice API
# stand-in (port NAVSTUB_PORT, default 18088). stop.sh stops what this started.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
pids=$here/stubs.pids
cd /  # psql as postgres needs a folder it may enter
[ -e "$pids" ] && bash "$here/stop.sh"
: > "$pids"

pg_lsclusters -h | grep -q '^15 main ' || pg_createcluster 15 main
if ! pg_lsclusters -h | grep -q '^15 main .* online '; then
  pg_ctlcluster 15 main start
  echo postgres >> "$pids"
fi
runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 -d postgres \
  -c 'DROP DATABASE IF EXISTS szamlamester WITH (FORCE)' -c 'CREATE DATABASE szamlamester'
runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 -d szamlamester < "$here/sqlserver/szamlamester.sql"

# start NAME PORT: builds stubs/NAME, starts it in the background, waits for its port.
start() {
  dotnet build -c Release -v q -nologo "$here/$1/$1.csproj" > "$here/build.log" 2>&1 \
    || { cat "$here/build.log" >&2; exit 1; }
  dotnet "$here/$1/bin/Release/net10.0/$1.dll" "$2" > "$here/$1.log" 2>&1 &
  local pid=$!
  echo $pid >> "$pids"
  for _ in $(seq 150); do
    kill -0 $pid 2> /dev/null || break
    (exec 3<> "/dev/tcp/127.0.0.1/$2") 2> /dev/null && { echo "$1 stand-in on port $2"; return; }
    sleep 0.2
  done
  echo "$1 stand-in did not open port $2 within 30 s (or ended); see $here/$1.log" >&2
  exit 1
}
start sqlserver "${SQLSTUB_PORT:-14333}"
start navapi "${NAVSTUB_PORT:-18088}"
exit 0
