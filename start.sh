#!/usr/bin/env bash
# Sets up the database, builds, and serves the web root on 127.0.0.1, port $1 (8080 unless told another),
# through fastcgi-mono-server4 (on the next port) behind nginx, until stopped.
set -e
cd "$(dirname "$0")"
port=${1:-8080}
root=$(pwd)/Telnolor.Library.MVC
bash db/setup.sh
dotnet build "$root/Telnolor.Library.MVC.csproj"
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$port;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME $root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$((port + 1));
        }
    }
}
CONF
fastcgi-mono-server4 /socket=tcp:127.0.0.1:$((port + 1)) /applications=/:"$root" &
trap "kill $!" EXIT
nginx -c "$run/nginx.conf"
