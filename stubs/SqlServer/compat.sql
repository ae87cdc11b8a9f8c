-- Part of the SQL Server stand-in (see TSql.cs): the T-SQL functions and operators that the program's
-- SQL uses and PostgreSQL lacks. Loaded into schema dbo before the tables.
create or replace function isnull(integer, integer) returns integer language sql immutable as 'select coalesce($1, $2)';
create or replace function isnull(bigint, bigint) returns bigint language sql immutable as 'select coalesce($1, $2)';
create or replace function isnull(numeric, numeric) returns numeric language sql immutable as 'select coalesce($1, $2)';
create or replace function isnull(text, text) returns text language sql immutable as 'select coalesce($1, $2)';
-- A date and a string (isnull(date, '')): the string converts to a date as T-SQL converts it, '' to 1900-01-01.
create or replace function isnull(timestamp, text) returns timestamp language sql immutable as
  $$ select coalesce($1, case when trim($2) = '' then timestamp '1900-01-01' else $2::timestamp end) $$;
create or replace function isnull(timestamp, timestamp) returns timestamp language sql immutable as 'select coalesce($1, $2)';
create or replace function getdate() returns timestamp language sql stable as 'select localtimestamp';

-- datepart / dateadd take T-SQL's unit keyword, which the stand-in passes as text ('month', 'yy', ...).
create or replace function tsql_unit(text) returns text language sql immutable as $$
  select case lower($1) when 'yy' then 'year' when 'yyyy' then 'year' when 'qq' then 'quarter' when 'q' then 'quarter'
    when 'mm' then 'month' when 'm' then 'month' when 'dd' then 'day' when 'd' then 'day' when 'dy' then 'doy' when 'y' then 'doy'
    when 'wk' then 'week' when 'ww' then 'week' when 'dw' then 'dow' when 'weekday' then 'dow' when 'dayofyear' then 'doy'
    when 'hh' then 'hour' when 'mi' then 'minute' when 'n' then 'minute' when 'ss' then 'second' when 's' then 'second'
    else lower($1) end $$;
create or replace function datepart(text, timestamp) returns integer language sql immutable as $$
  select case when tsql_unit($1) = 'dow' then date_part('dow', $2)::int + 1 else date_part(tsql_unit($1), $2)::int end $$;
-- datename gives the part as text: the month and the weekday by their (English) names, the other parts as numbers.
create or replace function datename(text, timestamp) returns text language sql immutable as $$
  select case tsql_unit($1) when 'month' then trim(to_char($2, 'FMMonth')) when 'dow' then trim(to_char($2, 'FMDay'))
    else datepart($1, $2)::text end $$;
create or replace function dateadd(text, integer, timestamp) returns timestamp language sql immutable as $$
  select $3 + ($2 * case tsql_unit($1) when 'quarter' then 3 else 1 end || ' ' ||
    case tsql_unit($1) when 'quarter' then 'month' when 'doy' then 'day' when 'dow' then 'day' else tsql_unit($1) end)::interval $$;

-- T-SQL joins strings with +.
do $$ begin
  if not exists (select 1 from pg_operator where oprname = '+' and oprleft = 'text'::regtype and oprright = 'text'::regtype) then
    create operator + (leftarg = text, rightarg = text, procedure = textcat);
  end if;
end $$;

-- T-SQL's rtrim takes a number too (the data dictionary's look-up lists trim their integer keys).
create or replace function rtrim(integer) returns text language sql immutable as 'select $1::text';

-- SQL Server's list of a database's files (name, filename): PostgreSQL's data directory of the database and its
-- write-ahead log, under the endings SQL Server gives data (.mdf) and log (.ldf) files.
create or replace view sysfiles1 as
  select current_database() || '_Data' as name, 'base/' || oid || '.mdf' as filename from pg_database where datname = current_database()
  union all select current_database() || '_Log', 'pg_wal/' || current_database() || '.ldf';
