#!/usr/bin/env bash
# Builds the program and its tests, runs the tests under Mono in a virtual display and ends with
# the line "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Reminder.Tests.csproj -nologo -v q -clp:ErrorsOnly
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
result=$(mktemp)
status=0
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/bin/Debug/net48/Reminder.Tests.dll -noshadow -xml "$result" || status=$?
python3 - "$result" <<'PY'
import sys, xml.etree.ElementTree as ET
total = failed = 0
for assembly in ET.parse(sys.argv[1]).getroot().iter('assembly'):
    total += int(assembly.get('total', 0)) - int(assembly.get('skipped', 0))
    failed += int(assembly.get('failed', 0)) + int(assembly.get('errors', 0))
print('%d passed, %d failed' % (total - failed, failed))
PY
exit $status
