#!/usr/bin/env bash
# Starts the site: builds the solution, then the SQL Server stand-in (stubs/SqlServer),
# the FastCGI server (Mono's fastcgi-mono-server4, standing in for IIS) and nginx in front of it.
#   ./run.sh          build and start (keeps the data in run/data.db)
#   ./run.sh --fresh  build and start with an empty database (database/*.sql run again)
#   ./run.sh test     build, start with an empty database, run the tests, stop
#   ./run.sh stop     stop what an earlier start left running
# Ports: SITE_PORT (8080), FCGI_PORT (9000), SQL_PORT (14330; written into Web.config and yingsmember.config).
set -e
cd "$(dirname "$0")"
ROOT=$(pwd)
RUN=$ROOT/run
SITE_PORT=${SITE_PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
SQL_PORT=${SQL_PORT:-14330}
export MONO_IOMAP=all

stop() {
    for p in nginx fastcgi sqlserver; do
        if [ -f "$RUN/$p.pid" ]; then
            kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
            rm -f "$RUN/$p.pid"
        fi
    done
    sleep 1
}

wait_port() {
    for _ in $(seq 1 120); do
        (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.5
    done
    echo "nothing answers on port $1 ($2): see $RUN/$2.log" >&2
    return 1
}

start() {
    stop
    mkdir -p "$RUN/nginx"
    [ "$1" = fresh ] && rm -f "$RUN"/data.db*
    for f in Web.config yingsmember.config; do
        [ -f "$f" ] && sed -i "s/127\.0\.0\.1,[0-9]*/127.0.0.1,$SQL_PORT/" "$f"
    done

    dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port "$SQL_PORT" --data "$RUN/data.db" --schema "$ROOT/database" > "$RUN/sqlserver.log" 2>&1 &
    echo $! > "$RUN/sqlserver.pid"
    wait_port "$SQL_PORT" sqlserver

    fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:"$FCGI_PORT" > "$RUN/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"

    cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events { worker_connections 64; }
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_body_temp_path $RUN/nginx/body;
    fastcgi_temp_path $RUN/nginx/fastcgi;
    proxy_temp_path $RUN/nginx/proxy;
    uwsgi_temp_path $RUN/nginx/uwsgi;
    scgi_temp_path $RUN/nginx/scgi;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:$SITE_PORT;
        root $ROOT;
        index default.aspx index.aspx;
        # IIS sends the responseEncoding of Web.config as the pages' charset
        charset utf-8;
        charset_types application/json;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_index default.aspx;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
    nginx -c "$RUN/nginx.conf" -p "$RUN" 2> "$RUN/nginx.log"
    wait_port "$FCGI_PORT" fastcgi
    wait_port "$SITE_PORT" nginx
    echo "http://127.0.0.1:$SITE_PORT/"
}

case "$1" in
    stop) stop ;;
    test)
        dotnet build Enterprise.sln
        start fresh
        set +e
        dotnet test tests/Enterprise.Tests.csproj
        rc=$?
        stop
        exit $rc ;;
    *)
        dotnet build Enterprise.sln
        if [ "$1" = --fresh ]; then start fresh; else start; fi ;;
esac
