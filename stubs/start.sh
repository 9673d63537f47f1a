#!/bin/sh
# Starts node stand-ins on /dev/ttyUSB0, /dev/ttyUSB1, ... (one for each argument, see
# stubs/node/Node.cs; logs in /tmp/nodeN.log), then the program under Mono, under Xvfb when
# there is no display. The stand-ins stop with the program. Without arguments: a border router
# that reports two radio nodes, a router and a node, set up as a valid 3-node demo.
set -e
cd "$(dirname "$0")/.."
if [ $# -eq 0 ]; then
    set -- "8 --mac 00124B0000000001 --node 00124B00000000A1 --node 00124B00000000A2" \
           "7 --mac 00124B0000000002 --orbit 1" "6 --mac 00124B0000000003 --orbit 2"
fi
dotnet build SYSANO-UI-Tool.csproj -v q -nologo
dotnet build stubs/node/Node.csproj -v q -nologo
gcc -shared -fPIC -O2 -o bin/libptyfix.so stubs/node/ptyfix.c -ldl
pids=""
n=0
for node in "$@"; do
    socat PTY,link=/dev/ttyUSB$n,raw,echo=0 \
        EXEC:"mono $PWD/stubs/node/bin/Debug/net48/node.exe $node --log /tmp/node$n.log" &
    pids="$pids $!"
    n=$((n + 1))
done
trap 'kill $pids 2>/dev/null' EXIT
set -- env MONO_IOMAP=all LD_PRELOAD="$PWD/bin/libptyfix.so" mono bin/Debug/net48/SYSANO-UI-Tool.exe
if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a -s "-screen 0 1400x1000x24" "$@"; fi
