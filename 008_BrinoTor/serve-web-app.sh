#!/usr/bin/env bash
# Serves an ASP.NET application folder on http://127.0.0.1:HTTP_PORT/ the way IIS would here: Debian's
# fastcgi-mono-server4 on 127.0.0.1:FASTCGI_PORT behind nginx, whose config, pid, temp files and logs live in a
# private temp folder. Runs until it gets a signal (or one of the two ends), then stops both.
#   usage: serve-web-app.sh APP_FOLDER HTTP_PORT FASTCGI_PORT
set -euo pipefail
app="$(cd "$1" && pwd)"
http_port="$2"
fastcgi_port="$3"

source "$(dirname "$0")/background.sh"
chmod 755 "$tmp"

cat > "$tmp/nginx.conf" <<CONF
daemon off;
pid $tmp/nginx.pid;
error_log $tmp/error.log;
events { worker_connections 256; }
http {
    access_log $tmp/access.log;
    client_body_temp_path $tmp/client_body;
    fastcgi_temp_path $tmp/fastcgi_temp;
    proxy_temp_path $tmp/proxy_temp;
    uwsgi_temp_path $tmp/uwsgi_temp;
    scgi_temp_path $tmp/scgi_temp;
    client_max_body_size 100m;
    server {
        listen 127.0.0.1:$http_port;
        root $app;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fastcgi_port;
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$app" /socket=tcp:127.0.0.1:"$fastcgi_port" &
pids+=($!)
nginx -p "$tmp" -c "$tmp/nginx.conf" &
pids+=($!)
wait -n
