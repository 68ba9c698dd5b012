#!/bin/sh
# Builds and runs the example on a throwaway database: scripts/example.sh [codigo] [nome]
set -e
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null 2>&1; then
    SUDO=; [ "$(id -u)" = 0 ] || SUDO=sudo
    $SUDO apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq mono-devel >/dev/null
fi
export MONO_EVENTLOG_TYPE="local:${TMPDIR:-/tmp}/transporte-eventlog"
scripts/db.sh start
trap 'scripts/db.sh stop' EXIT
dotnet build example/Example.csproj -v:q -nologo -clp:ErrorsOnly -clp:NoSummary
mono example/bin/Debug/net48/Example.exe "$@"
