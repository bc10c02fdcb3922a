#!/usr/bin/env bash
# Starts a throwaway PostgreSQL cluster in FOLDER, on 127.0.0.1 port PGPORT (55432 by default),
# and loads schema.sql into its database "product".
# Usage: db/start.sh FOLDER    Stop it with db/stop.sh FOLDER.
set -euo pipefail
folder=$1
port=${PGPORT:-55432}
bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
as_owner() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
mkdir -p "$folder"
if [ "$(id -u)" = 0 ]; then chown postgres "$folder"; fi
as_owner "$bin/initdb" -D "$folder/data" -U postgres -A trust >/dev/null
as_owner "$bin/pg_ctl" -D "$folder/data" -l "$folder/postgres.log" -w \
    -o "-p $port -k $folder -c listen_addresses=127.0.0.1" start >/dev/null
as_owner "$bin/createdb" -h 127.0.0.1 -p "$port" -U postgres product
as_owner "$bin/psql" -q -h 127.0.0.1 -p "$port" -U postgres -d product -v ON_ERROR_STOP=1 < "$(dirname "$0")/schema.sql"
