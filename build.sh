#!/usr/bin/env bash
# Builds Seldatix, TubeTracker and their tests, then runs the tests under Mono (in Xvfb) against
# the stand-in server of stubs/, started here on 127.0.0.1 when nothing answers on its port.
# Needs dotnet, mono, xvfb-run, sqlite3 and python3 (README: "Before the first build").
set -euo pipefail
cd "$(dirname "$0")"
for tool in dotnet mono xvfb-run sqlite3 python3; do
    command -v "$tool" > /dev/null || { echo "build.sh: $tool is missing, see README.md"; exit 1; }
done
export STUB_PORT="${STUB_PORT:-8765}"
export YT_BASE_URL="${YT_BASE_URL:-http://127.0.0.1:$STUB_PORT/youtube/v3/}"
export YT_PAGE_URL="${YT_PAGE_URL:-http://127.0.0.1:$STUB_PORT/}"
export URL_GOOG_CLUE="${URL_GOOG_CLUE:-http://127.0.0.1:$STUB_PORT/search?hl=[lang]&gl=[loc]&tbs=clue:1&q=[keyword]}"
export MONO_IOMAP=all

dotnet build tests/Seldatix.Tests -c Release -nologo -v q
dotnet build tests/TubeTracker.Tests -c Release -nologo -v q

if ! python3 -c "import urllib.request; urllib.request.urlopen('http://127.0.0.1:$STUB_PORT/search?q=')" 2> /dev/null; then
    python3 stubs/youtube_stub.py &
    trap 'kill $!' EXIT
    sleep 1
fi

# The runner goes beside the tests, where the program looks for its data folder.
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48"
status=0
for tests in tests/*/bin/Release/net48/*.Tests.dll; do
    cp "$runner"/* "$(dirname "$tests")"
    HOME="$(mktemp -d)" xvfb-run -a mono "$(dirname "$tests")/xunit.console.exe" "$tests" -noshadow -parallel none | tee test.log || status=1
    # The plain closing line: "N passed, N failed".
    sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' test.log |
        awk '{ print $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed, " $4 " skipped" }'
done
rm -f test.log
exit $status
