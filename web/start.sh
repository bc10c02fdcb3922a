#!/usr/bin/env bash
# Serves ConfigurationWebService at http://127.0.0.1:${PORT:-8080}/ConfigurationWebService.asmx:
# builds the library into web/bin, lays a copy of config/ in web/CommonFiles, starts the product
# database, fastcgi-mono-server4 (127.0.0.1:9001) and nginx, stays in the foreground and stops
# them all when it ends (Ctrl-C).
set -euo pipefail
cd "$(dirname "$0")/.."
web=$(pwd)/web
work=$(mktemp -d)
chmod 755 "$work"
stop() {
    trap - EXIT INT TERM
    kill $(jobs -p) 2>/dev/null || true
    wait || true
    bash db/stop.sh "$work/db"
    rm -rf "$work"
}
trap stop EXIT INT TERM

dotnet build src -c Release -o "$web/bin"
rm -rf "$web/CommonFiles"
cp -r config "$web/CommonFiles"
bash db/start.sh "$work/db"
cat > "$work/nginx.conf" <<CONF
daemon off;
pid $work/nginx.pid;
error_log $work/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $work;
  server {
    listen 127.0.0.1:${PORT:-8080};
    location / { root $web; fastcgi_pass 127.0.0.1:9001; include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_param PATH_INFO ""; }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$web"/ /socket=tcp:127.0.0.1:9001 &
nginx -c "$work/nginx.conf" &
echo "Serving http://127.0.0.1:${PORT:-8080}/ConfigurationWebService.asmx (Ctrl-C stops it)"
wait
