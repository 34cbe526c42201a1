#!/usr/bin/env bash
# Builds everything (the solution and the native stand-ins) and runs the tests under Mono inside Xvfb.
# Prints a closing line "N passed, N failed"; exits non-zero when the build or a test fails.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
export LD_LIBRARY_PATH="$PWD/stubs/native/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
bash stubs/build-native.sh
dotnet build DanmuMusic.sln -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mkdir -p out
status=0
xvfb-run -a mono "$runner" tests/bin/Debug/Tests.dll -noshadow -parallel none -xml out/tests.xml || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse('out/tests.xml').getroot().find('assembly')
g = lambda k: a.get(k) or '0'
print(f"{g('passed')} passed, {g('failed')} failed, {g('skipped')} skipped")
PY
exit $status
