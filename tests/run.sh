#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono inside xvfb-run, with a small window manager
# (forms are activated only under one); prints "N passed, N failed".
set -e
cd "$(dirname "$0")/.."
dotnet build Pos_Move_Butsaalt.slnx -nologo -v q
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
set +e
xvfb-run -a -s "-screen 0 1280x1024x24" bash -c "matchbox-window-manager -use_titlebar no & for i in \$(seq 100); do xprop -root _NET_SUPPORTING_WM_CHECK | grep -q 'window id' && break; sleep 0.1; done; mono '$runner' tests/bin/Debug/net48/Pos_Move_Butsaalt.Tests.dll -parallel none -noshadow $*" | tee /tmp/xunit-out.txt
rc=${PIPESTATUS[0]}
set -e
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/xunit-out.txt | tail -1 |
  { read t e f s; echo "$((t - f - s)) passed, $((f + e)) failed, $s skipped"; }
exit $rc
