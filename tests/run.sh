#!/bin/bash
# Builds, starts the site (start.sh) on a fresh database and other loopback ports, checks each job with
# curl, and stops what it started. The last line is "N passed, N failed".
cd "$(dirname "$0")/.."
dotnet build -nologo -v q Game.Web.csproj > /dev/null || exit 1
T=$(mktemp -d)
cp -r src "$T/site"
rm -rf "$T/site/App_Data"
sed -i 's/127.0.0.1:8081/127.0.0.1:18081/' "$T/site/Web.config"
SITE="$T/site" PORT=18080 bash start.sh > "$T/start.log" 2>&1 &
STARTED=$!
trap 'kill $STARTED; wait $STARTED; rm -rf "$T"' EXIT
URL=http://127.0.0.1:18080
for i in $(seq 90); do curl -sf -o /dev/null $URL/GetIP.aspx && break; sleep 1; done

pass=0 fail=0
# check NAME EXPECTED ACTUAL: passes when ACTUAL holds EXPECTED
check() {
    if [[ "$3" == *"$2"* ]]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL $1: expected '$2' in: ${3:0:400}"; fi
}
db() { sqlite3 "$T/site/App_Data/game.db" "$@"; }

check "GetIP answers the caller's address" "127.0.0.1" "$(curl -s $URL/GetIP.aspx)"

echo "$pass passed, $fail failed"
[ $fail -eq 0 ]
