#!/usr/bin/env bash
# Starts DanmuMusic (003) under Xvfb with its stand-ins from stubs/: the web stand-in (every web host), the chat
# daemon stand-in and the OBS side of the overlay's shared memory. The room comes from the scene settings file
# that the room chooser writes (<application data>/DanmuMusic/scenes.json); when there is none, one is written
# for the room given here.
#   ./start.sh [platformId [room]]        default: douyu 10001
# Chat lines for the room (format: stubs/DaemonStandIn/Daemon.cs), once 启动 is pressed, e.g.:
#   echo 'chat viewer1 Audience Web 点歌 晴空小路' > /tmp/danmumusic-run/chat.fifo
#   echo 'gift viewer1 1 10' > /tmp/danmumusic-run/chat.fifo
# Environment: WEB_PORT (default 47801), DANMU_DAEMON (default 127.0.0.1:47800), RUN_DIR (logs and the chat
# fifo; default /tmp/danmumusic-run).
set -euo pipefail
cd "$(dirname "$0")"
repo=$(pwd)
export MONO_IOMAP=all
export LD_LIBRARY_PATH="$repo/stubs/native/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export DANMU_DAEMON="${DANMU_DAEMON:-127.0.0.1:47800}"
web_port="${WEB_PORT:-47801}"
export DANMU_WEB_STANDIN="http://127.0.0.1:$web_port"

if [ ! -f DanmuMusic/bin/Debug/DanmuMusic.exe ] || [ ! -f stubs/WebStandIn/bin/Debug/WebStandIn.exe ] || [ ! -f stubs/DaemonStandIn/bin/Debug/DaemonStandIn.exe ] \
    || [ ! -f stubs/ObsReader/bin/Debug/ObsReader.exe ] || [ ! -f stubs/native/bin/libwinmm.so ] || [ ! -f stubs/native/bin/libMsacm32.so ]; then
    bash stubs/build-native.sh
    dotnet build DanmuMusic.sln -nologo -v q -clp:ErrorsOnly
fi

scene="${XDG_CONFIG_HOME:-$HOME/.config}/DanmuMusic/scenes.json"
if [ ! -f "$scene" ]; then
    mkdir -p "$(dirname "$scene")"
    printf '{"Scenes":[{"Selected":true,"UniqueRoom":{"PlatformId":"%s","RoomName":"%s"},"Title":"%s","Guid":"1"}]}\n' \
        "${1:-douyu}" "${2:-10001}" "${1:-douyu}" > "$scene"
fi
echo "scene settings: $scene"

run="${RUN_DIR:-${TMPDIR:-/tmp}/danmumusic-run}"
mkdir -p "$run"
pids=()
cleanup() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; }
trap cleanup EXIT

mono stubs/WebStandIn/bin/Debug/WebStandIn.exe "$web_port" > "$run/web.log" 2>&1 & pids+=($!)
rm -f "$run/chat.fifo"; mkfifo "$run/chat.fifo"
mono stubs/DaemonStandIn/bin/Debug/DaemonStandIn.exe < "$run/chat.fifo" > "$run/daemon.log" 2>&1 & pids+=($!)
sleep infinity > "$run/chat.fifo" & pids+=($!)
mono stubs/ObsReader/bin/Debug/ObsReader.exe > "$run/obs.log" 2>&1 & pids+=($!)
sleep 1
echo "web stand-in: $DANMU_WEB_STANDIN, daemon stand-in: $DANMU_DAEMON; logs and chat.fifo in $run/"
xvfb-run -a mono DanmuMusic/bin/Debug/DanmuMusic.exe
