#!/bin/bash
# Builds the site when needed, creates its database from schema.sql when missing, and serves it with
# nginx in front of fastcgi-mono-server4 on 127.0.0.1:$PORT (8080), with the stand-in hosts of
# stubs/hosts.py beside it, until stopped. $SITE (src/) is the site's folder; its Web.config names the
# hosts' port. FastCGI listens on $PORT + 1000.
set -e
cd "$(dirname "$0")"
SITE=$(realpath "${SITE:-src}")
PORT=${PORT:-8080}
if [ ! -f src/bin/Game.Web.dll ] || [ -n "$(find Game.Web.csproj src lib stubs -name '*.cs*' -newer src/bin/Game.Web.dll)" ]; then
    dotnet build -nologo -v q Game.Web.csproj
fi
mkdir -p "$SITE/App_Data"
[ -f "$SITE/App_Data/game.db" ] || sqlite3 "$SITE/App_Data/game.db" < schema.sql
RUN=$(mktemp -d)
sed -e "s|@RUN@|$RUN|g; s|@SITE@|$SITE|g; s|@PORT@|$PORT|g; s|@FASTCGI_PORT@|$((PORT + 1000))|g" nginx.conf > "$RUN/nginx.conf"
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$RUN"' EXIT
trap 'exit 0' INT TERM
python3 stubs/hosts.py "$SITE" &
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$((PORT + 1000)) &
nginx -e "$RUN/error.log" -c "$RUN/nginx.conf" &
echo "serving $SITE on http://127.0.0.1:$PORT/"
wait
