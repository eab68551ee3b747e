#!/bin/bash
# Serves one site folder on 127.0.0.1: nginx in front of fastcgi-mono-server4.
# Usage: scripts/site.sh start|stop <site folder> <http port> <fastcgi port>
set -eu
cd "$(dirname "$0")/.."
ROOT=$PWD SITE=$2 HTTP=$3 FCGI=$4
RUN=$ROOT/.run/$SITE
alive() { [ -f "$1" ] && kill -0 "$(head -1 "$1")" 2>/dev/null; }

start() {
  mkdir -p "$RUN"
  { [ "$(id -u)" = 0 ] && echo "user root;"
    cat <<CONF
worker_processes 1; daemon off; pid $RUN/nginx.pid; error_log $RUN/error.log warn;
events { worker_connections 256; }
http { access_log $RUN/access.log; client_body_temp_path $RUN/body; fastcgi_temp_path $RUN/fcgi;
  proxy_temp_path $RUN/proxy; uwsgi_temp_path $RUN/uwsgi; scgi_temp_path $RUN/scgi; client_max_body_size 20m;
  server { listen 127.0.0.1:$HTTP;
    location / { fastcgi_pass 127.0.0.1:$FCGI; include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME $ROOT/$SITE\$fastcgi_script_name; fastcgi_index Default.aspx; } } }
CONF
  } > "$RUN/nginx.conf"
  if ! alive "$RUN/fcgi.pid"; then
    MONO_IOMAP=all nohup fastcgi-mono-server4 --applications=/:"$ROOT/$SITE" --socket=tcp:127.0.0.1:$FCGI \
      > "$RUN/fcgi.log" 2>&1 < /dev/null &
    echo $! > "$RUN/fcgi.pid"
  fi
  if ! alive "$RUN/nginx.pid"; then
    nohup nginx -c "$RUN/nginx.conf" -p "$RUN/" > "$RUN/nginx.out" 2>&1 < /dev/null &
  fi
  # nginx answers 502 until mono listens
  for _ in $(seq 150); do
    code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$HTTP/favicon.ico" || true)
    [ "$code" != 000 ] && [ "$code" != 502 ] && return 0
    sleep 0.2
  done
  echo "$SITE did not start; see $RUN" >&2; exit 1
}

stop() {
  for p in nginx fcgi; do alive "$RUN/$p.pid" && kill "$(head -1 "$RUN/$p.pid")"; rm -f "$RUN/$p.pid"; done
  return 0
}

case "$1" in
  start) start ;;
  stop) stop ;;
esac
