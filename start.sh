#!/usr/bin/env bash
# Builds the site and serves it at http://127.0.0.1:8080/TreeViewExample.aspx through
# fastcgi-mono-server4 behind nginx. Usage: ./start.sh [site folder, src by default].
# Stopping this command stops both servers.
cd "$(dirname "$0")"
site=$(realpath "${1:-src}")
dotnet build "$site" -nologo -v q || exit 1
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap exit INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD" -c nginx.conf -e stderr &
wait -n
