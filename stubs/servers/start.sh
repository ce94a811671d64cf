#!/usr/bin/env bash
# Starts the stand-ins for the outside servers on 127.0.0.1; Web.config points the site at them.
# Usage: start.sh <run dir>   (pid files go there as stub-<name>.pid)
RUN="$1"
DIR="$(cd "$(dirname "$0")" && pwd)"
start() {
  nohup python3 "$DIR/$1.py" "$2" "$RUN" > "$RUN/stub-$1.log" 2>&1 &
  echo $! > "$RUN/stub-$1.pid"
}
start push 8091
start sms 8092
start paytunnel 8093
start epx 8094
start nmi 8095
start doordash 8096
for port in 8091 8092 8093 8094 8095 8096; do
  for i in $(seq 1 50); do
    curl -s -o /dev/null "http://127.0.0.1:$port/__sent" && break
    sleep 0.1
  done
done
