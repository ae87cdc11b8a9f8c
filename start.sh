#!/bin/bash
# Starts the program on 127.0.0.1 and prints its URL:
#   PostgreSQL (creating the database web2004 and loading db/ when it is not there; "./start.sh fresh" loads it anew),
#   a build when src/bin is missing, fastcgi-mono-server4 with src/ as web root, and nginx in front of it.
# WEB2004_PORT sets the port (8080). Run-time files go to run/.
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="$ROOT/run"
PORT="${WEB2004_PORT:-8080}"
mkdir -p "$RUN/tmp"
for p in mono nginx; do
  [ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
done

# PostgreSQL: Debian's cluster, listening on localhost only.
VER=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$VER main" || pg_createcluster "$VER" main >/dev/null
pg_lsclusters -h | grep -q "^$VER main .* online" || pg_ctlcluster "$VER" main start
for i in $(seq 30); do runuser -u postgres -- pg_isready -q && break; sleep 1; done
sql() { runuser -u postgres -- psql -qtAc "$1"; }
[ "$1" = fresh ] && sql "drop database if exists web2004 with (force)"
if [ -z "$(sql "select 1 from pg_database where datname='web2004'")" ]; then
  [ -n "$(sql "select 1 from pg_roles where rolname='web2004'")" ] || sql "create role web2004 login password 'web2004'"
  sql "grant pg_checkpoint to web2004"  # the SQL Server stand-in answers log upkeep with CHECKPOINT
  sql "create database web2004 owner web2004"
  sql "alter database web2004 set search_path = dbo"
  PGHOST=127.0.0.1 PGUSER=web2004 PGPASSWORD=web2004 PGDATABASE=web2004 "$ROOT/db/load.sh"
fi

[ -f "$ROOT/src/bin/Web2004.dll" ] || dotnet build "$ROOT/src/Web2004.csproj" -nologo -v q

# fastcgi-mono-server4 on a socket of run/, nginx in front of it.
rm -f "$RUN/mono.sock"
cd "$ROOT/src"
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=unix:"$RUN/mono.sock" \
  >"$RUN/mono.log" 2>&1 &
echo $! >"$RUN/mono.pid"
cat >"$RUN/nginx.conf" <<EOF
daemon on;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/tmp; fastcgi_temp_path $RUN/tmp; proxy_temp_path $RUN/tmp;
  uwsgi_temp_path $RUN/tmp; scgi_temp_path $RUN/tmp;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/src;
    location = / { rewrite ^ /Default.aspx last; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_param AUTH_PASSWORD \$http_authorization;
      fastcgi_pass unix:$RUN/mono.sock;
    }
  }
}
EOF
nginx -c "$RUN/nginx.conf"
for i in $(seq 60); do [ -S "$RUN/mono.sock" ] && break; sleep 1; done
chmod 666 "$RUN/mono.sock"
echo "http://127.0.0.1:$PORT/"
