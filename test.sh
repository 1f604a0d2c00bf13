#!/bin/bash
# Builds the solution and the tests, starts MariaDB (test database velbevio_test), runs the tests under Mono,
# then starts a fresh site (.run-test, port 8090), installs it over HTTP and requests every page.
# Ends with the line "N passed, N failed"; exits non-zero when a test fails or nothing ran.
set -o pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build CMS.slnx -nologo -v q || exit 1
dotnet build tests/Tests.csproj -nologo -v q || exit 1
bash tools/mariadb.sh || exit 1
mysql -e "DROP DATABASE IF EXISTS velbevio_test; CREATE DATABASE velbevio_test CHARACTER SET utf8mb4;" || exit 1
mkdir -p .run/mail
/usr/bin/python3 tools/smtp_sink.py --host 127.0.0.1 --port 2525 --dir .run/mail > /dev/null 2>&1 & SMTP_PID=$!; sleep 1
/usr/bin/python3 stubs/VendorServer/vendor_server.py --host 127.0.0.1 --port 8071 > /dev/null 2>&1 & VENDOR_PID=$!
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
rm -f tests/bin/Debug/results.xml
# the test assembly's folder is the tests' web folder: /Js is /js there as in the site start.sh lays out
mkdir -p tests/bin/Debug/js; [ -L tests/bin/Debug/Js ] || { rm -rf tests/bin/Debug/Js; ln -s js tests/bin/Debug/Js; }
(cd tests/bin/Debug && mono "$RUNNER" Tests.dll -parallel none -xml results.xml "$@")
kill $SMTP_PID $VENDOR_PID 2>/dev/null
# the site checks: a fresh site on its own port, installed over HTTP, then every page requested
CHECKS=$(pwd)/tests/bin/Debug/checks.txt; : > "$CHECKS"
export RUN_DIR=$(pwd)/.run-test PORT=${TEST_PORT:-8090} FCGI_PORT=${TEST_FCGI_PORT:-9091}
./start.sh stop >/dev/null 2>&1; rm -rf "$RUN_DIR/site"
if ./start.sh >/dev/null; then
  for c in "install_check.sh http://127.0.0.1:$PORT velbevio_test_install" "site_check.sh http://127.0.0.1:$PORT"; do
    SITE=$RUN_DIR/site bash tests/$c && echo "pass ${c%% *}" >> "$CHECKS" || echo "fail ${c%% *}" >> "$CHECKS"
  done
else
  echo "fail start.sh" >> "$CHECKS"
fi
./start.sh stop >/dev/null
python3 - "$CHECKS" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse("tests/bin/Debug/results.xml").getroot().find("assembly")
    p, f = int(a.get("passed")), int(a.get("failed")) + int(a.get("errors", 0))
except Exception:
    p, f = 0, 1
for line in open(sys.argv[1]):
    print(line.strip()); p, f = (p + 1, f) if line.startswith("pass") else (p, f + 1)
print(f"{p} passed, {f} failed")
sys.exit(0 if p > 0 and f == 0 else 1)
PY
