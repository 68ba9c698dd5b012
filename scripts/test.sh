#!/bin/sh
# Builds everything and runs the tests under Mono on a throwaway database (PGPORT, default 55432).
# Installs Debian's mono-devel where mono is missing, and libgdiplus where it is missing.
set -e
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null 2>&1; then
    SUDO=; [ "$(id -u)" = 0 ] || SUDO=sudo
    $SUDO apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq mono-devel >/dev/null
fi
# System.Drawing (image sizes of the proof-of-delivery images) needs libgdiplus under Mono.
if ! /sbin/ldconfig -p 2>/dev/null | grep -q libgdiplus; then
    SUDO=; [ "$(id -u)" = 0 ] || SUDO=sudo
    $SUDO apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq libgdiplus >/dev/null
fi
export MONO_EVENTLOG_TYPE="local:${TMPDIR:-/tmp}/transporte-eventlog"
scripts/db.sh start
trap 'scripts/db.sh stop' EXIT
dotnet build Transporte.sln
sed -i "s/Port=55432/Port=${PGPORT:-55432}/g" Tests/bin/Debug/net48/Tests.dll.config
dotnet test Transporte.sln --no-build "$@"
