#!/bin/sh
# Loads the database, in this order: schema dbo, the SQL Server stand-in's functions, then each file of db/.
# Module issues add their files before 99_rights.sql. Connection from the PG* variables (see ../start.sh).
set -e
cd "$(dirname "$0")"
psql -v ON_ERROR_STOP=1 -q -c "create schema if not exists dbo"
for f in ../stubs/SqlServer/compat.sql 01_system.sql 99_rights.sql; do
  PGOPTIONS="-c search_path=dbo -c client_min_messages=warning" psql -v ON_ERROR_STOP=1 -q -f "$f" >/dev/null
done
