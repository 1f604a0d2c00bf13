#!/bin/bash
# Builds the solution and the tests, starts MariaDB (test database velbevio_test), runs the tests under Mono.
# Ends with the line "N passed, N failed"; exits non-zero when a test fails or nothing ran.
set -o pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build CMS.slnx -nologo -v q || exit 1
dotnet build tests/Tests.csproj -nologo -v q || exit 1
bash tools/mariadb.sh || exit 1
mysql -e "DROP DATABASE IF EXISTS velbevio_test; CREATE DATABASE velbevio_test CHARACTER SET utf8mb4;" || exit 1
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
rm -f tests/bin/Debug/results.xml
(cd tests/bin/Debug && mono "$RUNNER" Tests.dll -parallel none -xml results.xml "$@")
python3 - <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse("tests/bin/Debug/results.xml").getroot().find("assembly")
    p, f = int(a.get("passed")), int(a.get("failed")) + int(a.get("errors", 0))
except Exception:
    p, f = 0, 1
print(f"{p} passed, {f} failed")
sys.exit(0 if p > 0 and f == 0 else 1)
PY
