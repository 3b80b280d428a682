#!/bin/bash
# Builds the site and serves it on http://127.0.0.1:$PORT/ (default 8080) through
# fastcgi-mono-server4 behind nginx; Ctrl-C or a kill stops both.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
SITE=$PWD/src
RUN=$PWD/obj/run-$PORT
dotnet build src/Jalvitec.csproj -nologo -v q
[ -f src/App_Data/Database.db ] || sqlite3 src/App_Data/Database.db < src/App_Data/Database.sql
mkdir -p "$RUN"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/body;
    client_max_body_size 4m;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        location / {
            fastcgi_pass 127.0.0.1:$((PORT + 1000));
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap exit INT TERM
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$((PORT + 1000)) &
nginx -c "$RUN/nginx.conf" &
echo "Serving http://127.0.0.1:$PORT/"
wait -n
