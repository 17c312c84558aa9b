#!/usr/bin/env bash
# Starts PelteNor.exe, the PFC to PST Wizard, under Mono: on $DISPLAY, or under Xvfb when there is none,
# with the stand-in of the vendor's update server on 127.0.0.1:8765 (the UpdateVersionLink of PelteNor.exe.config).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
cd "$here/bin"
# Mono reports every other Mono process as "mono-sgen"; run by a copy of the runtime named after the program,
# the program's single-instance check finds its other instance, as it does on Windows.
[ -x PelteNor ] || cp "$(readlink -f "$(command -v mono)")" PelteNor
export PATH="$here/stubs/iexplore:$PATH"
export FONTCONFIG_FILE="$here/PelteNor/fonts.conf"
mono UpdateServer.exe 8765 >/dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
if [ -z "${DISPLAY:-}" ]; then
  xvfb-run -a ./PelteNor PelteNor.exe "$@"
else
  ./PelteNor PelteNor.exe "$@"
fi
