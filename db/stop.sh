#!/usr/bin/env bash
# Stops the cluster that db/start.sh started in FOLDER, if it is there.
# Usage: db/stop.sh FOLDER
set -euo pipefail
bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
if [ ! -d "$1/data" ]; then exit 0; fi
if [ "$(id -u)" = 0 ]; then
    runuser -u postgres -- "$bin/pg_ctl" -D "$1/data" -m fast stop >/dev/null
else
    "$bin/pg_ctl" -D "$1/data" -m fast stop >/dev/null
fi
