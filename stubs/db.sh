#!/usr/bin/env bash
# Stand-in for the ERP's SQL server: starts PostgreSQL on this machine when it isn't running, then
# creates the database `subiekt` afresh from schema.sql, reading dates as DMY like the users' server.
set -e
here=$(cd "$(dirname "$0")" && pwd)
pg_lsclusters -h | grep -q online || service postgresql start
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
SET client_min_messages = warning;
DROP DATABASE IF EXISTS subiekt WITH (FORCE);
DROP ROLE IF EXISTS subiekt;
CREATE ROLE subiekt LOGIN PASSWORD 'subiekt';
CREATE DATABASE subiekt OWNER subiekt;
ALTER DATABASE subiekt SET DateStyle = 'ISO, DMY';
SQL
PGPASSWORD=subiekt psql -q -v ON_ERROR_STOP=1 -h localhost -U subiekt -d subiekt -f "$here/schema.sql"
