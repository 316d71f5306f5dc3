#!/usr/bin/env bash
# Runs a command against the reader stand-in, inside a private network namespace so that the
# discovery multicast never leaves the machine: brings up lo, points Mono's registry at
# stubs/registry (the loopback adapter's Connection key, which ServiceDiscovery looks up), preloads
# stubs/serial/ptyshim.so (built here with gcc) so that Mono's SerialPort opens a pseudo-terminal,
# starts ReaderStandIn in the background (TCP port 8899, text protocol on 224.0.0.2:6790, and a
# second module on 8898 that socat bridges to the serial port /dev/ttyUSB9), runs the command given
# as arguments (default: the CommandDemo window, under xvfb-run when there is no display), then
# stops the stand-in. With --no-standin first, only the namespace and environment are set up (the
# tests start their own stand-ins).
# Build first (outside the namespace): ReaderStandIn and whatever the command runs.
# Usage: stubs/run.sh [--no-standin] [command args...]   e.g. stubs/run.sh mono path/to/Example.exe PASSWORD
set -euo pipefail
here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
root="$(dirname "$here")"
standin="$here/ReaderStandIn/bin/Debug/net48/ReaderStandIn.exe"
if [ "${1:-}" = "--no-standin" ]; then
    shift
    standin=""
elif [ ! -f "$standin" ]; then
    echo "run.sh: build $standin first" >&2
    exit 1
fi
if [ $# -eq 0 ]; then
    set -- mono "$root/CommandDemo/bin/Debug/net48/CommandDemo.exe"
    if [ -z "${DISPLAY:-}" ]; then
        set -- xvfb-run -a "$@"
    fi
fi
shim="$here/serial/ptyshim.so"
if [ ! -f "$shim" ] || [ "$here/serial/ptyshim.c" -nt "$shim" ]; then
    gcc -shared -fPIC -o "$shim" "$here/serial/ptyshim.c" -ldl
fi
export MONO_REGISTRY_PATH="$here/registry" MONO_IOMAP=all STANDIN="$standin" LD_PRELOAD="$shim"
exec unshare -n bash -c '
    ip link set lo up
    if [ -n "$STANDIN" ]; then
        mono "$STANDIN" --port 8899 --serial-port 8898 & pid=$!
        # socat ends when the serial port is closed; start it again for the next open.
        (trap "kill \$s 2>/dev/null; wait \$s; exit" TERM
         while true; do socat pty,link=/dev/ttyUSB9,raw,echo=0 tcp:127.0.0.1:8898 2>/dev/null & s=$!; wait $s; sleep 1; done) & bridge=$!
        trap "kill $bridge $pid 2>/dev/null; wait $bridge $pid 2>/dev/null" EXIT
        trap "exit 130" INT; trap "exit 143" TERM HUP
        sleep 1
    fi
    "$@"
' run.sh "$@"
