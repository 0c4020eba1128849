#!/bin/bash
# Stops what start.sh started, by the ids it recorded: the stand-ins, and PostgreSQL only if
# start.sh started it.
here=$(cd "$(dirname "$0")" && pwd)
pids=$here/stubs.pids
[ -e "$pids" ] || exit 0
while read -r pid; do
  if [ "$pid" = postgres ]; then
    pg_ctlcluster 15 main stop
  elif kill "$pid" 2> /dev/null; then
    for _ in $(seq 50); do kill -0 "$pid" 2> /dev/null || break; sleep 0.1; done
  fi
done < "$pids"
rm -f "$pids"
