#!/usr/bin/env bash
# play.sh: starts the highscore server stand-in (stubs/HighscoreServer) in the background on this
# machine, then the game pointed at it; the server stops when the game ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build BertilHunter.sln -v q -nologo -clp:ErrorsOnly
address="http://127.0.0.1:${BAH_HIGHSCORE_PORT:-8080}/score/"
dotnet stubs/HighscoreServer/bin/Debug/net10.0/HighscoreServer.dll "$address" highscores.txt &
server=$!
trap 'kill $server' EXIT
sleep 1
cd src/bin/Debug/net10.0
BAH_HIGHSCORE_SERVER="$address" ./BertilHunter
