#!/bin/bash
# Runs COMMAND with the device stand-in on a serial port: a socat pty at $DEVICE_PORT
# (default /dev/ttyUSB0) running stubs/device.py, and the modem-line shim stubs/modemlines.c
# preloaded so that Mono can open the pty. Exits with COMMAND's status.
# Usage: stubs/device.sh COMMAND...
STUBS="$(cd "$(dirname "$0")" && pwd)"
export DEVICE_PORT="${DEVICE_PORT:-/dev/ttyUSB0}"
SHIM="$STUBS/build/modemlines.so"
if [ ! -f "$SHIM" ]; then
    mkdir -p "$STUBS/build"
    gcc -shared -fPIC -o "$SHIM" "$STUBS/modemlines.c" -ldl || exit 1
fi

socat pty,raw,echo=0,link="$DEVICE_PORT" EXEC:"python3 $STUBS/device.py" &
SOCAT_PID=$!
for _ in $(seq 50); do [ -e "$DEVICE_PORT" ] && break; sleep 0.1; done

LD_PRELOAD="$SHIM" "$@"
STATUS=$?
kill "$SOCAT_PID" 2>/dev/null
wait "$SOCAT_PID" 2>/dev/null
exit $STATUS
