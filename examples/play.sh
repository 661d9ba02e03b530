#!/usr/bin/env bash
# Starts the game server stand-in and the player together; the server stops when the player ends.
# Commands are read from standard input (see README). With --auto-work the player alone shows the
# menus on the game's test data, without the server.
set -e
cd "$(dirname "$0")/.."
dotnet build examples/Player/Player.csproj --nologo -v q > /dev/null
if [ "$1" = --auto-work ]; then
    exec dotnet examples/Player/bin/Debug/net10.0/Player.dll --auto-work
fi
dotnet build stubs/GameServer/GameServer.csproj --nologo -v q > /dev/null
port=${FREEKICK_SERVER_PORT:-5080}
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --port "$port" > /dev/null &
server=$!
trap 'kill $server' EXIT
sleep 1
FREEKICK_API_URL=http://127.0.0.1:$port/ dotnet examples/Player/bin/Debug/net10.0/Player.dll
