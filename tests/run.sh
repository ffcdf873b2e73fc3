#!/usr/bin/env bash
# Builds the program and its tests, runs the tests under Mono in a virtual display and ends with
# the line "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Reminder.Tests.csproj -nologo -v q -clp:ErrorsOnly
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
result=$(mktemp)
# Each run keeps its settings, databases and single-instance lock in a home of its own.
home=$(mktemp -d)
HOME="$home" TMPDIR="$home" LANG=en_US.UTF-8 MONO_IOMAP=all xvfb-run -a mono "$runner" tests/bin/Debug/net48/Reminder.Tests.dll -noshadow -noappdomain -xml "$result" | tee "$result.log" || true
python3 - "$result" <<'PY'
import re, sys, xml.etree.ElementTree as ET
total = failed = 0
try:
    for assembly in ET.parse(sys.argv[1]).getroot().iter('assembly'):
        total += int(assembly.get('total', 0)) - int(assembly.get('skipped', 0))
        failed += int(assembly.get('failed', 0)) + int(assembly.get('errors', 0))
except ET.ParseError:
    # The runner can die while Mono finalizes forms at exit, after its summary line.
    m = re.search(r'Total: (\d+), Errors: (\d+), Failed: (\d+), Skipped: (\d+)', open(sys.argv[1] + '.log').read())
    if not m:
        print('0 passed, 1 failed')
        sys.exit(1)
    total = int(m.group(1)) - int(m.group(4))
    failed = int(m.group(2)) + int(m.group(3))
print('%d passed, %d failed' % (total - failed, failed))
sys.exit(1 if failed else 0)
PY
