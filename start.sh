#!/usr/bin/env bash
# Starts the Selbevio service stand-in and the device with the app on it; type commands on stdin.
# Usage: ./start.sh [PORT] [DATA_FOLDER]
set -euo pipefail
cd "$(dirname "$0")"
port="${1:-5050}"
data="${2:-$PWD/device-data}"
dotnet build Selbevio.sln -v q -nologo > /dev/null
dotnet stubs/SelbevioServer/bin/Debug/net10.0/SelbevioServer.dll "$port" "$data/service" > /dev/null &
server=$!
trap 'kill $server' EXIT
sleep 1
SELBEVIO_SERVICE_URL="http://127.0.0.1:$port" dotnet stubs/Android.Host/bin/Debug/net10.0/Android.Host.dll "$data"
