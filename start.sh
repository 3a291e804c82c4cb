#!/usr/bin/env bash
# Starts the program here: builds if needed, starts the analyzer stand-in on 127.0.0.1:5001,
# puts stubs/Config.xml beside the program (when no settings are there yet) and runs it, under
# Xvfb when no display is set.
set -e
cd "$(dirname "$0")"
dotnet build VnaPanel.slnx -v q -nologo
app=src/bin/Debug/net48/VnaPanel.exe
mono stubs/Analyzer/bin/Debug/net48/AnalyzerStandIn.exe 5001 &
analyzer_pid=$!
trap 'kill "$analyzer_pid" 2>/dev/null || true' EXIT
for i in $(seq 50); do
    (echo > /dev/tcp/127.0.0.1/5001) 2>/dev/null && break
    sleep 0.1
done
[ -f "$(dirname "$app")/Config.xml" ] || cp stubs/Config.xml "$(dirname "$app")/Config.xml"
export MONO_IOMAP=all
if [ -z "$DISPLAY" ]; then
    xvfb-run -a -s "-screen 0 1400x900x24" mono "$app"
else
    mono "$app"
fi
