#!/bin/bash
# Starts/stops the shipment-tracking gateway stand-in (stubs/ExpressGateway, 127.0.0.1:8092) that
# Express/Search.aspx asks through the seeded Express_List row.
# Usage: scripts/gateway.sh start|stop   (build first: dotnet build SolneLia.slnx -c Release)
set -eu
cd "$(dirname "$0")/.."
RUN=$PWD/.run PORT=8092
PIDFILE=$RUN/gateway.pid DLL=$PWD/stubs/ExpressGateway/bin/Release/net10.0/ExpressGateway.dll
alive() { [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null; }

case "${1:-}" in
  start)
    mkdir -p "$RUN"
    if ! alive; then
      nohup dotnet "$DLL" --port $PORT > "$RUN/gateway.log" 2>&1 < /dev/null &
      echo $! > "$PIDFILE"
    fi
    for _ in $(seq 100); do
      (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && exit 0
      alive || break
      sleep 0.2
    done
    echo "tracking gateway stand-in did not start; see $RUN/gateway.log" >&2; exit 1 ;;
  stop)
    if alive; then kill "$(cat "$PIDFILE")"; fi
    rm -f "$PIDFILE" ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
