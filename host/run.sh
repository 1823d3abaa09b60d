#!/usr/bin/env bash
# Starts the game-server stand-in on a free local port, then the game (host/) against it with a fresh
# persistentDataPath (or UNITY_PERSISTENT_DATA_PATH's). Commands are read from standard input (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/GameServer -v q -nologo >/dev/null
dotnet build host -v q -nologo >/dev/null
export UNITY_PERSISTENT_DATA_PATH=${UNITY_PERSISTENT_DATA_PATH:-$(mktemp -d)}
# The server keeps its users beside the game's data folder, so a second start on the same folder logs in again.
export GAME_SERVER_STATE=${GAME_SERVER_STATE:-${UNITY_PERSISTENT_DATA_PATH%/}.server.json}
log=$(mktemp)
dotnet run --no-build --project stubs/GameServer -- --port 0 >"$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
until grep -q "^listening on " "$log"; do kill -0 $server 2>/dev/null || { cat "$log"; exit 1; }; sleep 0.2; done
export GAME_SERVER_URL=$(sed -n 's/^listening on //p' "$log" | head -1)
dotnet run --no-build --project host
