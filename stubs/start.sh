#!/usr/bin/env bash
# Starts WelroTro as its users run it, with the stand-ins of stubs/: builds it, makes the sample
# bases and a working copy of the service's data in its folder if absent, starts the service
# stand-in (port 8731) and the update server stand-in (port 8732) on 127.0.0.1 unless they run,
# then runs the program under the current display, or under Xvfb :99 when there is none.
set -e
cd "$(dirname "$0")/.."
STUBS="$PWD/stubs"
dotnet build src/WelroTro.csproj -nologo -v q
cd src/bin/Debug/net48
[ -f Parametres.mdb ] || python3 "$STUBS/make_bases.py" .
[ -f service_data.xml ] || cp "$STUBS/service_data.xml" .
[ -f LisezMoi.txt ] || echo "WelroTro 1.0.0" > LisezMoi.txt
python3 "$STUBS/service.py" 8731 service_data.xml >>service.log 2>&1 &
python3 -m http.server 8732 --bind 127.0.0.1 --directory "$STUBS/update" >>update.log 2>&1 &
if [ -z "$DISPLAY" ]; then
  Xvfb :99 >/dev/null 2>&1 &
  export DISPLAY=:99
fi
sleep 1
MONO_IOMAP=all mono WelroTro.exe
