#!/usr/bin/env bash
# Installs what is missing (Debian packages, NuGet restore), builds every part and runs every test.
# Ends with a line "N passed, N failed"; exits non-zero when the build or a test fails.
set -uo pipefail
cd "$(dirname "$0")"

SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
need=""
for p in mono-complete mono-4.0-service xvfb xauth libgdiplus fonts-dejavu-core poppler-utils libsqlite3-0 sqlite3 gcc make cups printer-driver-cups-pdf xdg-utils; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    $SUDO apt-get update -qq && DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $need >/dev/null || exit 1
fi

# A printer for the print jobs: CUPS with its PDF printer, which writes each print to ~/PDF.
pgrep -x cupsd >/dev/null || $SUDO /usr/sbin/cupsd
for i in 1 2 3 4 5; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || { $SUDO lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null && $SUDO lpadmin -d PDF; }

dotnet build Flaresim.sln -c Release -nologo -v:q || exit 1

# Each test project's output folder holds the xunit console runner; native stand-ins found there too.
results=$(mktemp -d)
# Mono's file dialogs start in the last folder they saw (~/.mono/mwf_config); one from an earlier run may be gone.
rm -f "$HOME/.mono/mwf_config"
export MONO_IOMAP=all
for dll in artifacts/bin/*.Tests/release/*.Tests.dll; do
    name=$(basename "$dll" .dll)
    dir=$(cd "$(dirname "$dll")" && pwd)
    LD_LIBRARY_PATH="$dir" xvfb-run -a mono "$dir/xunit.console.exe" "$dll" -noshadow -nologo -xml "$results/$name.xml"
done
python3 - "$results" <<'PY'
import glob, sys, xml.etree.ElementTree as ET
passed = failed = 0
for f in glob.glob(sys.argv[1] + "/*.xml"):
    for a in ET.parse(f).getroot().iter("assembly"):
        passed += int(a.get("passed", 0)); failed += int(a.get("failed", 0)) + int(a.get("errors", 0))
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed or not passed else 0)
PY
