#!/usr/bin/env bash
# Starts a program from bin/ with the stand-ins: the update-site server (stubs/UpdateSite) on
# 127.0.0.1:8087 serving SITE_FOLDER (an empty folder if none is given), and local.config beside
# the exe pointing the program's update site and WAN IP page at it; the pen driver's stand-in
# replays stubs/PegasusDriver/events.txt unless PEGROUTE_EVENTS names another file. The server
# stops when the last program started from this run (the board or the updater) has ended.
# usage: stubs/start.sh updater.exe|FenmeNix.exe [SITE_FOLDER]
set -e
here=$(cd "$(dirname "$0")" && pwd)
bin="$here/../bin"
site=${2:-$(mktemp -d)}
mono "$bin/UpdateSite.exe" "$site" 8087 &
server=$!
trap 'kill $server' EXIT
cat > "$bin/local.config" <<CONFIG
<appSettings>
  <add key="UpdateSite" value="http://127.0.0.1:8087/FenmeNix" />
  <add key="WanIpSite" value="http://127.0.0.1:8087/ip" />
</appSettings>
CONFIG
export PEGROUTE_EVENTS=${PEGROUTE_EVENTS:-$here/PegasusDriver/events.txt}
export PEGDL_PAGES=${PEGDL_PAGES:-$(mktemp)}
cd "$bin"
# The board and the updater start each other; the site serves until none started from here runs.
STARTED_BY=$$ mono "$1" || true
while grep -qsxz "STARTED_BY=$$" /proc/[0-9]*/environ; do sleep 1; done
