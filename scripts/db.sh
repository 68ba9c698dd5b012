#!/bin/sh
# Throwaway PostgreSQL 15 cluster for the tests and the example: 127.0.0.1, port 55432,
# database "transporte", user postgres (trust on loopback). Usage: scripts/db.sh start|stop
set -e
PGBIN=/usr/lib/postgresql/15/bin
PGPORT=${PGPORT:-55432}
PGDATA=${PGDATA:-/tmp/transporte-pg}
SQL="$(cd "$(dirname "$0")/.." && pwd)/002_DAL/sql"
as_pg() { if [ "$(id -u)" = 0 ]; then su postgres -s /bin/sh -c "$*"; else sh -c "$*"; fi; }

case "$1" in
start)
    as_pg "$PGBIN/pg_ctl -D $PGDATA stop -m fast" >/dev/null 2>&1 || true
    rm -rf "$PGDATA"; mkdir -p "$PGDATA"
    [ "$(id -u)" = 0 ] && chown postgres "$PGDATA"
    as_pg "$PGBIN/initdb -D $PGDATA -U postgres -A trust -E UTF8 --locale=C.UTF-8" >/dev/null
    as_pg "$PGBIN/pg_ctl -D $PGDATA -l $PGDATA/log -w -o '-h 127.0.0.1 -p $PGPORT -k $PGDATA' start" >/dev/null
    $PGBIN/psql -h 127.0.0.1 -p $PGPORT -U postgres -q -c "create database transporte"
    for f in $(ls "$SQL"/*.sql 2>/dev/null | sort); do
        $PGBIN/psql -h 127.0.0.1 -p $PGPORT -U postgres -d transporte -q -v ON_ERROR_STOP=1 -f "$f" >/dev/null
    done
    echo "PostgreSQL on 127.0.0.1:$PGPORT, database transporte"
    ;;
stop)
    as_pg "$PGBIN/pg_ctl -D $PGDATA stop -m fast" >/dev/null 2>&1 || true
    rm -rf "$PGDATA"
    ;;
*)
    echo "usage: $0 start|stop" >&2; exit 2
    ;;
esac
