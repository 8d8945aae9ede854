#!/usr/bin/env bash
# Starts the game with the ad schedule server's stand-in (schedule_server.py) on this machine: the
# game's schedule request goes to it through http_proxy, and the server stops when the game ends.
cd "$(dirname "$0")/.." || exit 1
port=${SCHEDULE_PORT:-8765}
python3 stubs/schedule_server.py "$port" & server=$!
trap 'kill $server' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.1; done
http_proxy=http://127.0.0.1:$port dotnet run --project Game.csproj
