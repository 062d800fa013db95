#!/bin/bash
# Builds the web app and serves it with the SQL Server stand-in; Ctrl-C stops all three.
cd "$(dirname "$0")" || exit 1
dotnet build ShoutoutWallTest || exit 1
trap 'kill $(jobs -p)' EXIT
python3 stubs/sqlserver.py 14330 &
fastcgi-mono-server4 "/applications=/:$PWD/ShoutoutWallTest/src/" /socket=tcp:127.0.0.1:9000 &
echo "Open http://127.0.0.1:8080/AllShoutout.aspx"
nginx -p "$PWD/" -c nginx.conf
