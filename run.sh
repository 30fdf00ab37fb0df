#!/usr/bin/env bash
# One entry point: `bash run.sh test` builds everything and runs all tests;
# `bash run.sh tracker` starts the tracker; `bash run.sh migrate FOLDER` starts MigrateXmlToSqlite.
set -eu
cd "$(dirname "$0")"
root=$(pwd)
export MONO_IOMAP=all
# The Windows folder the tracker leaves out of game detection; Linux has none.
export WINDIR="${WINDIR:-/windows}"
# Native stand-ins of the Windows DLLs (stubs/native) are found through LD_LIBRARY_PATH.
export LD_LIBRARY_PATH="$root/out/native${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
# Mono's configuration, with kernel32.dll and gdi32.dll sent to those stand-ins (made by their Makefile).
export MONO_CONFIG="$root/out/native/mono-config"
# The sound device stand-in (the machines here have no sound card).
export ALSA_CONFIG_PATH="$root/stubs/alsa/asound.conf"

build() {
  if [ -f stubs/native/Makefile ]; then make -s -C stubs/native OUT="$root/out/native"; fi
  dotnet build GameplayTimeTracker.sln -nologo -v q -clp:ErrorsOnly
}

case "${1:-test}" in
  build) build ;;
  test)
    build
    xvfb-run -a -s "-screen 0 1280x800x24 -noreset" mono tests/bin/Debug/xunit.console.exe tests/bin/Debug/GameplayTimeTracker.Tests.dll -parallel none ;;
  tracker) shift; build; exec mono out/GameplayTimeTracker.exe "$@" ;;
  migrate) shift; build; exec mono out/MigrateXmlToSqlite.exe "$@" ;;
  *) echo "usage: bash run.sh [build|test|tracker|migrate FOLDER]" >&2; exit 2 ;;
esac
