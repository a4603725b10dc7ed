#!/bin/bash
# Membangun situs, membuat database bila belum ada, lalu melayaninya di http://127.0.0.1:8080/
set -e
cd "$(dirname "$0")"
dotnet build src/ngoseng.csproj
[ -f src/App_Data/cooking.db ] || sqlite3 src/App_Data/cooking.db < src/App_Data/cooking.sql
trap 'kill 0' EXIT
nginx -c "$PWD/nginx.conf" &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000
