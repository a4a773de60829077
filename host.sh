#!/usr/bin/env bash
# Web host of the services 002, 010 and 009: Debian's mono-fastcgi-server4 behind nginx-light,
# both on 127.0.0.1. The port is a setting: SECURITY_PORT (default 8088), as the URLs in
# 008_SecureInvoiceClient/App.config name it.
#   bash host.sh start | stop | test   (test: build, start, run all the tests, stop)
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
port=${SECURITY_PORT:-8088}
fcgi=$((port + 1))
run=/tmp/security-host-$port

start() {
    mkdir -p "$run"
    cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    server {
        listen 127.0.0.1:$port;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fcgi;
        }
    }
}
CONF
    apps=/002_SecureInvoiceServiceA:$root/002_SecureInvoiceServiceA
    apps=$apps,/010_SecureInvoiceServiceA:$root/010_SecureInvoiceServiceA
    apps=$apps,/009_RouterService:$root/009_RouterService
    nohup fastcgi-mono-server4 --applications="$apps" --socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1 &
    echo $! > "$run/fastcgi.pid"
    for _ in $(seq 30); do
        (exec 3<>/dev/tcp/127.0.0.1/$fcgi) 2>/dev/null && break
        sleep 1
    done
    nginx -p "$run" -c "$run/nginx.conf"
    echo "services at http://localhost:$port/{002_SecureInvoiceServiceA,010_SecureInvoiceServiceA,009_RouterService}/"
}

stop() {
    [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
    [ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
    rm -f "$run/nginx.pid" "$run/fastcgi.pid"
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    test)
        dotnet build "$root/Security.sln"
        start
        trap stop EXIT
        MONO_IOMAP=all xvfb-run -a dotnet test "$root/Security.sln" --no-build ;;
    *) echo "usage: bash host.sh start|stop|test" >&2; exit 2 ;;
esac
