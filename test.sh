#!/usr/bin/env bash
# Builds and runs all the tests: start.sh sets up the database and serves the web root for them, and is stopped afterwards.
set -e
cd "$(dirname "$0")"
port=${PORT:-8080}
log=$(mktemp)
setsid bash start.sh "$port" > "$log" 2>&1 &
server=$!
trap 'kill -- -$server' EXIT
until curl -sf -m 120 -o /dev/null "http://127.0.0.1:$port/Platform"; do
    kill -0 $server 2> /dev/null && [ $SECONDS -lt 600 ] || { cat "$log"; exit 1; }
    sleep 1
done
BACKEND_URL=http://127.0.0.1:$port dotnet test tests
