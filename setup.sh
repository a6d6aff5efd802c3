#!/usr/bin/env bash
# setup.sh: installs what a new Debian machine (x86-64 or arm64) lacks to build, test and play
# Bertil: Alien Hunter, then restores the .NET tools (dotnet-mgcb). Run as root or with sudo.
set -euo pipefail
cd "$(dirname "$0")"
packages="xvfb xauth libgl1-mesa-dri xdotool libsdl2-2.0-0 libopenal-dev libfreeimage-dev libfreetype-dev fonts-dejavu-core ffmpeg"
missing=""
for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
if [ -n "$missing" ]; then
  $sudo apt-get update -q
  $sudo env DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
# The content pipeline looks for its audio and video tools under these names (arm64 has no bundled ones).
for t in ffmpeg ffprobe; do
  command -v "mgcb-$t" >/dev/null 2>&1 || $sudo ln -sf "$(command -v $t)" "/usr/local/bin/mgcb-$t"
done
dotnet tool restore
