#!/usr/bin/env bash
# Stops what ./start.sh started (MariaDB is left running).
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="$ROOT/.run"
[ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null
[ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null
for p in "$RUN"/stub-*.pid; do
  [ -f "$p" ] && kill "$(cat "$p")" 2>/dev/null
done
for i in $(seq 1 30); do
  (exec 3<>/dev/tcp/127.0.0.1/9000) 2>/dev/null || break
  sleep 1
done
rm -f "$RUN"/*.pid
exit 0
