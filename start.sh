#!/usr/bin/env bash
# Starts PelteNor.exe, the PFC to PST Wizard, under Mono: on $DISPLAY, or under Xvfb when there is none.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
cd "$here/bin"
# Mono reports every other Mono process as "mono-sgen"; run by a copy of the runtime named after the program,
# the program's single-instance check finds its other instance, as it does on Windows.
[ -x PelteNor ] || cp "$(readlink -f "$(command -v mono)")" PelteNor
export PATH="$here/stubs/iexplore:$PATH"
export FONTCONFIG_FILE="$here/004_PelteNor/fonts.conf"
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a ./PelteNor PelteNor.exe "$@"
fi
exec ./PelteNor PelteNor.exe "$@"
