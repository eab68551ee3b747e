#!/usr/bin/env bash
# Starts/stops the private PostgreSQL 15 cluster (.run/pg, 127.0.0.1:55432) and the SQL Server
# stand-in (stubs/SqlServer, 127.0.0.1:14330) that the sites and tests reach through SqlClient.
# Usage: scripts/db.sh start|stop   (build first: dotnet build SolneLia.slnx -c Release)
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD RUN=$PWD/.run PGBIN=/usr/lib/postgresql/15/bin
PGDATA=$RUN/pg PGPORT=55432 TDSPORT=14330
PIDFILE=$RUN/sqlserver.pid LOG=$RUN/sqlserver.log
DLL=$ROOT/stubs/SqlServer/bin/Release/net10.0/SqlServer.dll

# postgres refuses to run as root: run its tools as the postgres user then.
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
alive() { [ -f "$1" ] && kill -0 "$(head -1 "$1")" 2>/dev/null; }
port_open() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

start() {
  mkdir -p "$RUN"
  if [ ! -f "$PGDATA/PG_VERSION" ]; then
    mkdir -p "$PGDATA"
    [ "$(id -u)" = 0 ] && chown postgres "$RUN" "$PGDATA"
    as_pg "$PGBIN/initdb" -D "$PGDATA" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 >"$RUN/initdb.log"
  fi
  if ! alive "$PGDATA/postmaster.pid"; then
    as_pg "$PGBIN/pg_ctl" -D "$PGDATA" -l "$RUN/pg.log" -w -o "-h 127.0.0.1 -p $PGPORT -k $PGDATA -c max_connections=250" start >/dev/null
  fi
  if ! alive "$PIDFILE"; then
    [ -f "$DLL" ] || { echo "missing $DLL: run dotnet build SolneLia.slnx -c Release first" >&2; exit 1; }
    nohup dotnet "$DLL" --port "$TDSPORT" --pg "Host=127.0.0.1;Port=$PGPORT;Username=postgres" \
      --schema "$ROOT/Database" >>"$LOG" 2>&1 </dev/null &
    echo $! >"$PIDFILE"
  fi
  for _ in $(seq 100); do
    port_open "$TDSPORT" && return 0
    alive "$PIDFILE" || break
    sleep 0.2
  done
  echo "SQL Server stand-in did not start; see $LOG" >&2; exit 1
}

stop() {
  if alive "$PIDFILE"; then kill "$(cat "$PIDFILE")"; fi
  rm -f "$PIDFILE"
  if alive "$PGDATA/postmaster.pid"; then as_pg "$PGBIN/pg_ctl" -D "$PGDATA" -m fast -w stop >/dev/null; fi
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
