#!/bin/sh
# Loads the database, in this order: schema dbo, the SQL Server stand-in's functions, then each file of db/ in
# the order of their numbers: 01_system, the modules (02_engineering ... 07_accounts), 99_rights last.
# Connection from the PG* variables (see ../start.sh).
set -e
cd "$(dirname "$0")"
psql -v ON_ERROR_STOP=1 -q -c "create schema if not exists dbo"
for f in ../stubs/SqlServer/compat.sql [0-9][0-9]_*.sql; do
  PGOPTIONS="-c search_path=dbo -c client_min_messages=warning" psql -v ON_ERROR_STOP=1 -q -f "$f" >/dev/null
done
