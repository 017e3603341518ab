#!/bin/bash
# 安装缺少的软件，启动 PostgreSQL（首次建库）、编译并在 http://localhost:8080/default.aspx 启动站点
set -e
cd "$(dirname "$0")"
ROOT=$(pwd)
need=""
for p in mono-complete mono-fastcgi-server4 nginx postgresql; do dpkg -s $p >/dev/null 2>&1 || need="$need $p"; done
if [ -n "$need" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need
fi
service postgresql start
if ! su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='typhoon'\"" | grep -q 1; then
  su postgres -c "psql -qc \"CREATE ROLE typhoon LOGIN PASSWORD 'typhoon'\"" || true
  su postgres -c "createdb -O typhoon typhoon"
  PGPASSWORD=typhoon psql -h 127.0.0.1 -U typhoon -d typhoon -q -f db/schema.sql
fi
dotnet build src/Typhoon.csproj -nologo -v q
dotnet build stubs/Feeds/Feeds.csproj -nologo -v q
mkdir -p logs/tmp
nginx -p "$ROOT" -c conf/nginx.conf -s stop 2>/dev/null || true
pkill -f fastcgi-mono-server4 || true
pkill -f Feeds.exe || true
sleep 1
# 外部服务的替身（产品、信号、短信），见 stubs/Feeds
nohup mono stubs/Feeds/bin/Feeds.exe stubs/Feeds/data http://127.0.0.1:8091/ > logs/feeds.log 2>&1 &
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > logs/fastcgi.log 2>&1 &
nginx -p "$ROOT" -c conf/nginx.conf
for i in $(seq 1 90); do
  [ "$(curl -s -o /dev/null -w '%{http_code}' http://localhost:8080/default.aspx)" = 200 ] && echo "site: http://localhost:8080/default.aspx" && exit 0
  sleep 2
done
echo "site did not start; see logs/" >&2
exit 1
