#!/usr/bin/env bash
# Starts the SQL Server stand-in with the schema and the sample data, runs the example host with
# PMain, and stops the stand-in when the window closes. Without a display: xvfb-run -a bash example/start.sh
set -e
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj -nologo -v q
port=$(sed -n 's/.*Data Source=127.0.0.1,\([0-9]*\).*/\1/p' example/App.config)
mono stubs/SqlServer/bin/Debug/net48/SqlServerStandIn.exe "$port" db/schema.sql stubs/SqlServer/sample.sql > /tmp/sqlstandin.$$.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 100); do grep -q "listening on" /tmp/sqlstandin.$$.log && break; kill -0 $server || { cat /tmp/sqlstandin.$$.log; exit 1; }; sleep 0.1; done
# A form is activated (and PMain loads its list) only under a window manager: Xvfb has none, so start one there.
wm() { xprop -root _NET_SUPPORTING_WM_CHECK 2>/dev/null | grep -q "window id"; }
wm || { matchbox-window-manager -use_titlebar no & for i in $(seq 100); do wm && break; sleep 0.1; done; }
MONO_IOMAP=all mono example/bin/Debug/net48/Example.exe
