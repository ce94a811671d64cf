#!/usr/bin/env bash
# Starts Allarel on this machine: MariaDB, the database from db/, the stand-ins
# under stubs/, fastcgi-mono-server4 and nginx on 127.0.0.1. Stop it with ./stop.sh.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="$ROOT/.run"
PORT=8080
mkdir -p "$RUN"
"$ROOT/stop.sh"   # an instance left running from an earlier start

# MariaDB: table names are spelled in several cases by the code.
CNF=/etc/mysql/mariadb.conf.d/99-allarel.cnf
if [ ! -f "$CNF" ]; then
  printf '[mysqld]\nlower_case_table_names=1\nbind-address=127.0.0.1\n' > "$CNF"
  service mariadb stop >/dev/null 2>&1 || true
fi
service mariadb start >/dev/null
mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS allarel CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'allarel'@'localhost' IDENTIFIED BY 'allarel';
CREATE USER IF NOT EXISTS 'allarel'@'127.0.0.1' IDENTIFIED BY 'allarel';
GRANT ALL PRIVILEGES ON allarel.* TO 'allarel'@'localhost';
GRANT ALL PRIVILEGES ON allarel.* TO 'allarel'@'127.0.0.1';
GRANT SELECT ON mysql.proc TO 'allarel'@'localhost';
GRANT SELECT ON mysql.proc TO 'allarel'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
cat "$ROOT"/db/tables/*.sql $(ls "$ROOT"/db/procedures/*.sql 2>/dev/null) "$ROOT"/db/seed/*.sql | mysql -uroot allarel

# Stand-ins for the outside servers.
for s in "$ROOT"/stubs/*/start.sh; do
  [ -f "$s" ] && bash "$s" "$RUN"
done

# The site: Mono's FastCGI server behind nginx.
if [ ! -f "$ROOT/src/bin/Allarel.dll" ]; then
  dotnet build "$ROOT/src/Allarel.csproj" -v q -nologo
fi
# The web root is src/ as deployed: every entry but the build's obj folder.
mkdir -p "$ROOT/src/App_Data/Mail" "$RUN/nginx"
SITE="$RUN/site"
rm -rf "$SITE" && mkdir -p "$SITE"
for e in "$ROOT"/src/*; do
  case "$(basename "$e")" in obj) ;; *) ln -s "$e" "$SITE/" ;; esac

done
# Mono's OleDb (the Excel import) throws from its finalizer; under the legacy unhandled-exception
# policy that no longer ends the server process, as it would not on .NET.
HOST="$RUN/fastcgi"
mkdir -p "$HOST"
cp /usr/lib/mono/4.5/fastcgi-mono-server4.exe "$HOST/"
printf '<?xml version="1.0" encoding="utf-8"?>\n<configuration>\n  <dllmap dll="fpm_helper" target="libfpm_helper.so"/>\n  <runtime><legacyUnhandledExceptionPolicy enabled="1"/></runtime>\n</configuration>\n' > "$HOST/fastcgi-mono-server4.exe.config"
# The code falls back to the Windows zone id "Central Standard Time": Mono finds it in a zoneinfo
# folder (TZDIR) that adds that name for America/Chicago beside the system's zones.
ZONES="$RUN/zoneinfo"
rm -rf "$ZONES" && mkdir -p "$ZONES"
ln -s /usr/share/zoneinfo/* "$ZONES/" && ln -s America/Chicago "$ZONES/Central Standard Time"
TZDIR="$ZONES" nohup mono "$HOST/fastcgi-mono-server4.exe" /applications=/:"$SITE" /socket=tcp:127.0.0.1:9000 /printlog=True \
  > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 256; }
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/nginx;
  fastcgi_temp_path $RUN/nginx;
  proxy_temp_path $RUN/nginx;
  uwsgi_temp_path $RUN/nginx;
  scgi_temp_path $RUN/nginx;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$PORT;
    location / {
      root $SITE;
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_read_timeout 300;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf"

for i in $(seq 1 120); do
  if [ "$(curl -s -o /dev/null -w '%{http_code}' -m 60 "http://127.0.0.1:$PORT/Home/Login")" = 200 ]; then
    echo "Allarel is running at http://127.0.0.1:$PORT/"
    exit 0
  fi
  sleep 1
done
echo "Allarel did not answer; see $RUN/fastcgi.log" >&2
exit 1
