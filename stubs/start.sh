#!/usr/bin/env bash
# Starts RFS Controller on stand-ins for its hardware: a pty given modem lines by
# stubs/footpedal/pedal_lines.so as the pedal device, and two Hamlib rigctld dummy rigs
# as the radios (127.0.0.1:4532 and :4533). The stand-ins stop when the program exits.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
bin="$root/src/bin/Debug/net48"
run=/tmp/wfview_footpedal
mkdir -p "$run"

[ -f "$bin/WFVIEW_FOOTPEDAL.exe" ] || dotnet build "$root/src"
gcc -shared -fPIC -o "$root/stubs/footpedal/pedal_lines.so" "$root/stubs/footpedal/pedal_lines.c" -ldl

if [ -z "${PEDAL_LINES:-}" ]; then
    export PEDAL_LINES="$run/lines"
    echo 00 > "$PEDAL_LINES"
fi

socat PTY,link="$run/pedal",raw,echo=0 PTY,raw,echo=0 & pids=$!
rigctld -m 1 -P RIG -T 127.0.0.1 -t 4532 & pids="$pids $!"
rigctld -m 1 -P RIG -T 127.0.0.1 -t 4533 & pids="$pids $!"
trap 'kill $pids 2>/dev/null' EXIT

[ -f "$bin/config.json" ] || printf '{ "ComPort": "%s", "RigctlLineEnding": "\\n" }\n' "$run/pedal" > "$bin/config.json"

cat <<INFO
Press pedal 1:    echo 10 > $PEDAL_LINES   (pedal 2: 01, both up: 00)
Unplug the pedal: rm $PEDAL_LINES
Radio PTT:        rigctl -m 2 -r 127.0.0.1:4532 t   (radio 2: 127.0.0.1:4533)
INFO

LD_PRELOAD="$root/stubs/footpedal/pedal_lines.so" mono "$bin/WFVIEW_FOOTPEDAL.exe"
