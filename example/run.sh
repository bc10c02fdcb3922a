#!/usr/bin/env bash
# Runs the example on a copy of config/: builds it into a temporary folder, starts the product
# database (127.0.0.1:55432), runs the program with mono, and stops the database.
set -euo pipefail
cd "$(dirname "$0")/.."
work=$(mktemp -d)
chmod 755 "$work"
trap 'bash db/stop.sh "$work/db"; rm -rf "$work"' EXIT
dotnet build example -o "$work/example" >/dev/null
cp -r config "$work/example/CommonFiles"
bash db/start.sh "$work/db"
mono "$work/example/TrackIt.Core.Configuration.Example.exe"
