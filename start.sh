#!/usr/bin/env bash
# Builds the program if needed and starts it under Mono with the stand-in for the online
# library's site (stubs/site, served on 127.0.0.1:$SITE_PORT, 8641 by default).
set -e
cd "$(dirname "$0")"
OUT=bin/Debug/net48
PORT=${SITE_PORT:-8641}
dotnet build PocketSkyView.csproj -nologo -v q
if ! (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; then
	python3 -m http.server "$PORT" --bind 127.0.0.1 --directory stubs/site >/dev/null 2>&1 &
	sleep 1
fi
if [ ! -f $OUT/PocketSkyView.xml ]; then
	sed "s/127\.0\.0\.1:8641/127.0.0.1:$PORT/" stubs/site/PocketSkyView.xml > $OUT/PocketSkyView.xml
fi
export MONO_IOMAP=all
if [ -z "$DISPLAY" ]; then
	exec xvfb-run -a sh -c "openbox & exec mono $OUT/PocketSkyView.exe"
fi
exec mono $OUT/PocketSkyView.exe
