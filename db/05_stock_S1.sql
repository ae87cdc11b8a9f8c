-- Stock, group S1: material issue to production (against a work order's material list or a preparation note; posting
-- per line and in summary; query, delete, export, the printed issue summary), material returns from production,
-- warehouse transfers of materials and material receipts without an order; the warehouses and the opening stock of
-- the seed's materials. Objects of other groups these pages use: 05_stock_S1_borrowed.sql, and, as they stand on the
-- production tables that 06_production.sql creates after this file, 06_stock_S1_borrowed.sql.

-- Issue lines (stYCLLY, 05_stock.sql) with their material (name, unit, material clerk sWLY = sWLYBH, environmental flag),
-- their work order (nGZDID, customer order sKHDH, the sales order's due date dtJHRQ), the quantity of the line they are
-- issued against (dlDJSL: the work order's material line, nLYLB 1, or the preparation note's line, nLYLB 2) and what
-- that line still lacks after every issue on it (dlYLQKCL), and the status as text. The work orders, material lists and
-- preparation notes are created after this file: a PL/pgSQL body binds when it runs.
create function stYCLLY_rows()
  returns table (nYCLLYID int, sLLDBH varchar, nTLDID int, nLYLB int, sGZDBH varchar, sYCLBH varchar, dlYLSL numeric,
    sLYBM varchar, sLYRY varchar, sHCBH varchar, sCCPH varchar, dtCCRQ timestamp, sYHID varchar, dtXTSJ timestamp,
    nYCLLYZT int, ZWSM varchar, nGZDID int, sKHDH varchar, dtJHRQ timestamp, dlDJSL numeric, dlYLQKCL numeric,
    sYLJC varchar, sKCDW varchar, sWLY varchar, sWLYBH varchar, sWLYMC varchar, sSFHB varchar)
  language plpgsql stable as $$
#variable_conflict use_column
begin
  return query
  select l.nYCLLYID, l.sLLDBH, l.nTLDID, l.nLYLB, l.sGZDBH, l.sYCLBH, l.dlYLSL, l.sLYBM, l.sLYRY, l.sHCBH, l.sCCPH, l.dtCCRQ,
    l.sYHID, l.dtXTSJ, l.nYCLLYZT, (case l.nYCLLYZT when 0 then '未过帐' else '已过帐' end)::varchar,
    coalesce(g.nGZDID, 0), coalesce(g.sKHDH, ''), o.dtJHRQ,
    coalesce(d.dlBLSL, 0), greatest(coalesce(d.dlBLSL, 0) - coalesce(d.dlYFSL, 0), 0),
    coalesce(y.sYLJC, ''), coalesce(y.sKCDW, ''), coalesce(y.sWLY, ''), coalesce(y.sWLY, ''), coalesce(y.sWLYMC, '')::varchar,
    coalesce(y.sSFHB, '')
  from stYCLLY l
  left join lateral (select w.nGZDID, w.sKHDH, w.nDDID from prGZD w where w.sGZDBH = l.sGZDBH and l.sGZDBH <> ''
    order by w.nGZDID limit 1) g on true
  left join smXSDD o on o.nXSDDID = g.nDDID
  left join lateral (
    select t.dlBLSL, (select sum(i.dlYLSL) from stYCLLY i where i.nLYLB = 1 and i.nTLDID = t.nTLDID) as dlYFSL
      from prTLD t where l.nLYLB = 1 and t.nTLDID = l.nTLDID
    union all
    select b.dlBLSL, (select sum(i.dlYLSL) from stYCLLY i where i.nLYLB = 2 and i.nTLDID = b.nBLDID)
      from prBLD b where l.nLYLB = 2 and b.nBLDID = l.nTLDID) d on true
  left join v_teYLDA y on y.sYLBH = l.sYCLBH;
end $$;

-- Issue lines not yet posted; posted ones of the current month (still open: they may be deleted); posted ones of earlier
-- months.
create view v_stTLDYL as select * from stYCLLY_rows() where nYCLLYZT = 0;
create view v_stTLDYL01 as select * from stYCLLY_rows() where nYCLLYZT = 1 and dtCCRQ >= date_trunc('month', localtimestamp);
create view v_stTLDYL02 as select * from stYCLLY_rows() where nYCLLYZT = 1 and dtCCRQ < date_trunc('month', localtimestamp);

-- Posting of an issue line (过帐, stYCLLYDB.nstYCLLY_GZ): the quantity actually issued, which becomes the line's, leaves
-- the stock of its material in its warehouse; the line is posted. -101 when the warehouse holds less, -1 when the line
-- is not there or already posted.
create function sp_stYCLLY_GZ(p_nYCLLYID int, p_dlGZSL numeric) returns int language plpgsql as $$
declare
  r record;
  stock numeric;
begin
  select * into r from stYCLLY where nYCLLYID = p_nYCLLYID and nYCLLYZT = 0 for update;
  if not found or p_dlGZSL < 0 then return -1; end if;
  select k.dlKCSL into stock from stYCLKC k where k.sYCLBH = r.sYCLBH and k.sHCBH = r.sHCBH for update;
  if p_dlGZSL > coalesce(stock, 0) then return -101; end if;
  update stYCLKC set dlKCSL = dlKCSL - p_dlGZSL,
      dlKCJE = case when dlKCSL = p_dlGZSL then 0 else dlKCJE - round(p_dlGZSL * dlKCDJ, 4) end, dtZHGXSJ = localtimestamp
    where sYCLBH = r.sYCLBH and sHCBH = r.sHCBH;
  update stYCLLY set nYCLLYZT = 1, dlYLSL = p_dlGZSL where nYCLLYID = p_nYCLLYID;
  return 0;
end $$;

-- A quantity of a material into or out of (negative) a warehouse's stock at a unit price; what comes in is averaged in.
create function stYCLKC_Move(p_sYCLBH varchar, p_sHCBH varchar, p_dlSL numeric, p_dlDJ numeric) returns void language sql as $$
  insert into stYCLKC as k (sYCLBH, sHCBH, dlKCSL, dlKCDJ, dlKCJE, dtZHGXSJ)
    values (p_sYCLBH, p_sHCBH, p_dlSL, p_dlDJ, round(p_dlSL * p_dlDJ, 4), localtimestamp)
    on conflict (sYCLBH, sHCBH) do update set dlKCSL = k.dlKCSL + excluded.dlKCSL,
      dlKCJE = case when k.dlKCSL + excluded.dlKCSL = 0 then 0 else k.dlKCJE + excluded.dlKCJE end,
      dlKCDJ = case when excluded.dlKCSL > 0 and k.dlKCSL + excluded.dlKCSL > 0
        then round((k.dlKCJE + excluded.dlKCJE) / (k.dlKCSL + excluded.dlKCSL), 4) else k.dlKCDJ end,
      dtZHGXSJ = localtimestamp;
$$;

-- A posted issue line that is deleted (the query page deletes the posted lines of the current month) gives its
-- quantity back to the stock of its warehouse.
create function stYCLLY_Delete() returns trigger language plpgsql as $$
begin
  if old.nYCLLYZT = 1 and old.dlYLSL <> 0 then
    perform stYCLKC_Move(old.sYCLBH, old.sHCBH, old.dlYLSL,
      coalesce((select k.dlKCDJ from stYCLKC k where k.sYCLBH = old.sYCLBH and k.sHCBH = old.sHCBH), 0));
  end if;
  return old;
end $$;
create trigger stYCLLY_Delete after delete on stYCLLY for each row execute function stYCLLY_Delete();

-- Transfers (stYCLZC, 05_stock.sql) with their material and the status as text: not yet posted; posted in the current
-- month; posted in earlier months.
create view v_stYCLZC_all as
  select z.*, (case z.nZCZT when 0 then '未过帐' else '已过帐' end)::varchar as ZWSM, coalesce(y.sYLJC, '') as sYLJC,
    coalesce(y.sKCDW, '') as sKCDW, coalesce(y.sYLGG, '') as sYLGG, coalesce(y.sYLLB, '') as sYLLB, coalesce(y.sZZCS, '') as sZZCS,
    coalesce(y.sWLY, '') as sWLY, coalesce(y.sWLYMC, '') as sWLYMC
  from stYCLZC z left join v_teYLDA y on y.sYLBH = z.sYCLBH;
create view v_stYCLZC as select * from v_stYCLZC_all where nZCZT = 0;
create view v_stYCLZC01 as select * from v_stYCLZC_all where nZCZT = 1 and dtZCRQ >= date_trunc('month', localtimestamp);
create view v_stYCLZC02 as select * from v_stYCLZC_all where nZCZT = 1 and dtZCRQ < date_trunc('month', localtimestamp);

-- Posting of a transfer (转仓过帐): its quantity leaves the stock of the warehouse it comes from, at that warehouse's
-- price, and goes into the one it goes to; the transfer is posted. -1 when it is not there or already posted.
create function sp_stYCLZC_GZ(p_nYCLZCID int) returns int language plpgsql as $$
declare
  r record;
  price numeric;
begin
  select * into r from stYCLZC where nYCLZCID = p_nYCLZCID and nZCZT = 0 for update;
  if not found then return -1; end if;
  price := coalesce((select k.dlKCDJ from stYCLKC k where k.sYCLBH = r.sYCLBH and k.sHCBH = r.sLYHCBH), 0);
  perform stYCLKC_Move(r.sYCLBH, r.sLYHCBH, -r.dlZCSL, price);
  perform stYCLKC_Move(r.sYCLBH, r.sMDHCBH, r.dlZCSL, price);
  update stYCLZC set nZCZT = 1 where nYCLZCID = p_nYCLZCID;
  return 0;
end $$;

-- Material returns from production (原料回收) sYCLHSDH, one row per line: quantity dlHSSL of material sYCLBH returned by
-- department sTLBM from work order sSCTLDH (its material line nTLDID) into warehouse sHCBH; nYCLHSZT 0 not yet posted,
-- 1 posted (sp_stYCLHS_GZ).
create table stYCLHS (
  nYCLHSID int generated by default as identity primary key,
  sYCLHSDH varchar(200) not null default '',
  sYCLHSRY varchar(200) not null default '',
  dtYCLHSRQ timestamp,
  sSCTLDH varchar(200) not null default '',
  sTLBM varchar(200) not null default '',
  sHCBH varchar(200) not null default '',
  nTLDID int not null default 0,
  sYCLBH varchar(200) not null default '',
  dlHSSL numeric(18,4) not null default 0,
  sYHID varchar(200) not null default '',
  dtXTSJ timestamp,
  nYCLHSZT int not null default 0,
  sHSBZ varchar(200) not null default ''
);

-- Returns with their material and the status as text: not yet posted; posted in the current month; in earlier months.
create view v_stYCLHS_all as
  select h.*, (case h.nYCLHSZT when 0 then '未过帐' else '已过帐' end)::varchar as ZWSM, coalesce(y.sYLJC, '') as sYLJC,
    coalesce(y.sKCDW, '') as sKCDW, coalesce(y.sWLY, '') as sWLY, coalesce(y.sWLYMC, '') as sWLYMC
  from stYCLHS h left join v_teYLDA y on y.sYLBH = h.sYCLBH;
create view v_stYCLHS as select * from v_stYCLHS_all where nYCLHSZT = 0;
create view v_stYCLHS01 as select * from v_stYCLHS_all where nYCLHSZT = 1 and dtYCLHSRQ >= date_trunc('month', localtimestamp);
create view v_stYCLHS02 as select * from v_stYCLHS_all where nYCLHSZT = 1 and dtYCLHSRQ < date_trunc('month', localtimestamp);

-- Posting of a return (回收过帐): its quantity goes back into the stock of its warehouse at the price the material has
-- there (else its dearest price elsewhere); the return is posted. -1 when it is not there or already posted.
create function sp_stYCLHS_GZ(p_nYCLHSID int) returns int language plpgsql as $$
declare
  r record;
  price numeric;
begin
  select * into r from stYCLHS where nYCLHSID = p_nYCLHSID and nYCLHSZT = 0 for update;
  if not found then return -1; end if;
  price := coalesce((select k.dlKCDJ from stYCLKC k where k.sYCLBH = r.sYCLBH and k.sHCBH = r.sHCBH),
    (select max(k.dlKCDJ) from stYCLKC k where k.sYCLBH = r.sYCLBH), 0);
  perform stYCLKC_Move(r.sYCLBH, r.sHCBH, r.dlHSSL, price);
  update stYCLHS set nYCLHSZT = 1 where nYCLHSID = p_nYCLHSID;
  return 0;
end $$;

-- The data dictionary of the tables the transfer and return pages keep through WebTools, and of the issue lines (the
-- issue page logs a line's row before deleting it).
insert into DataDictionary (ParentName, ObjectType, ObjectName, ObjectDataType, ObjectCaptionCn, ObjectLength, ObjectDisplayWidth,
    ObjectIndex, IsKeyField, IsVisible, IsReadOnly, IsSearchField, ControlType, LookupTable, LookupViewField, LookupReturnField,
    ModuleCode) values
  ('', 'table', 'stYCLZC', '', '原料转仓', 0, 0, 0, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'nYCLZCID', 'int', '编号', 4, 60, 1, 1, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'sZCDH', 'varchar', '转仓单号', 20, 100, 2, 0, 1, 0, 1, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'dtZCRQ', 'datetime', '转仓日期', 10, 100, 3, 0, 1, 0, 1, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'sZCRY', 'varchar', '转仓人员', 20, 100, 4, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'sLYHCBH', 'varchar', '来源仓', 20, 80, 5, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'sMDHCBH', 'varchar', '目的仓', 20, 80, 6, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'sYCLBH', 'varchar', '原料编号', 20, 100, 7, 0, 1, 0, 1, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'dlZCSL', 'float', '转仓数量', 18, 80, 8, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'sZCPH', 'varchar', '批号', 20, 100, 9, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'sZCBZ', 'varchar', '备注', 200, 150, 10, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'nZCZT', 'int', '状态', 4, 60, 11, 0, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'sYHID', 'varchar', '建立人', 20, 60, 12, 0, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLZC', 'field', 'dtXTSJ', 'datetime', '建立时间', 10, 100, 13, 0, 0, 0, 0, 0, '', '', '', 'st'),
  ('', 'table', 'stYCLHS', '', '原料回收', 0, 0, 0, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'nYCLHSID', 'int', '编号', 4, 60, 1, 1, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'sYCLHSDH', 'varchar', '回收单号', 20, 100, 2, 0, 1, 0, 1, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'dtYCLHSRQ', 'datetime', '回收日期', 10, 100, 3, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'sYCLHSRY', 'varchar', '回收人员', 20, 100, 4, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'sSCTLDH', 'varchar', '工作单号', 20, 100, 5, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'sTLBM', 'varchar', '退料部门', 20, 100, 6, 0, 1, 0, 0, 1, 'A_Dept', 'DeptName', 'DeptCode', 'st'),
  ('stYCLHS', 'field', 'sHCBH', 'varchar', '仓库', 20, 80, 7, 0, 1, 0, 0, 1, 'stHCDA', 'sHCMC', 'sHCBH', 'st'),
  ('stYCLHS', 'field', 'nTLDID', 'int', '投料单明细', 4, 60, 8, 0, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'sYCLBH', 'varchar', '原料编号', 20, 100, 9, 0, 1, 0, 1, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'dlHSSL', 'float', '回收数量', 18, 80, 10, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'sHSBZ', 'varchar', '备注', 200, 150, 11, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'nYCLHSZT', 'int', '状态', 4, 60, 12, 0, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'sYHID', 'varchar', '建立人', 20, 60, 13, 0, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLHS', 'field', 'dtXTSJ', 'datetime', '建立时间', 10, 100, 14, 0, 0, 0, 0, 0, '', '', '', 'st'),
  ('', 'table', 'stYCLLY', '', '原料领用', 0, 0, 0, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'nYCLLYID', 'int', '编号', 4, 60, 1, 1, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'sLLDBH', 'varchar', '领料单号', 20, 100, 2, 0, 1, 0, 1, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'sGZDBH', 'varchar', '工作单号', 20, 100, 3, 0, 1, 0, 1, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'sYCLBH', 'varchar', '原料编号', 20, 100, 4, 0, 1, 0, 1, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'dlYLSL', 'float', '领用数量', 18, 80, 5, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'sHCBH', 'varchar', '仓库', 20, 80, 6, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'sLYBM', 'varchar', '领用部门', 20, 100, 7, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'sLYRY', 'varchar', '领料人员', 20, 100, 8, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'sCCPH', 'varchar', '出仓批号', 20, 100, 9, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'dtCCRQ', 'datetime', '出仓日期', 10, 100, 10, 0, 1, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'nTLDID', 'int', '投料单明细', 4, 60, 11, 0, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'nLYLB', 'int', '领用类别', 4, 60, 12, 0, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'sYHID', 'varchar', '建立人', 20, 60, 13, 0, 0, 0, 0, 0, '', '', '', 'st'),
  ('stYCLLY', 'field', 'dtXTSJ', 'datetime', '建立时间', 10, 100, 14, 0, 0, 0, 0, 0, '', '', '', 'st');

-- Seed: the W/H production department's line store (its over-requirement store, and where material issued beyond a
-- line is moved) beside the raw material store YC01 of the purchasing seed; the opening stock of the seed's materials
-- (YC01 already holds YL0001 and YL0003 from the purchasing seed; YL0005 has none, as the production seed expects), the
-- transfer codes between the two stores, and a posted transfer and return of February 2026.
insert into stHCDA (sHCBH, sHCMC, nHCLB, sSSBMBH, nHCZT, sYHID, dtXTSJ) values
  ('XB01', 'W/H 线边仓', 2, 'WH01', 1, '1', '2026-03-01');
insert into stYCLKC (sYCLBH, sHCBH, dlKCSL, dlKCDJ, dlKCJE, dtZHGXSJ) values
  ('YL0002', 'YC01', 3000, 0.45, 1350, '2026-03-01'), ('YL0004', 'YC01', 5000, 0.1, 500, '2026-03-01'),
  ('YL0006', 'YC01', 1000, 0.3, 300, '2026-03-01'),
  ('YL0001', 'XB01', 200, 0.5, 100, '2026-03-01'), ('YL0003', 'XB01', 500, 0.02, 10, '2026-03-01');
insert into syWLJYB (sWLJYM, sWLJYSM, sLYHCBH, sMDHCBH, nCSLB, nCSZSZ) values
  ('ZCS1', '原料仓到W/H线边仓', 'YC01', 'XB01', 4, 1),
  ('ZCS2', 'W/H线边仓退回原料仓', 'XB01', 'YC01', 4, 1);
insert into stYCLZC (sZCDH, sZCRY, dtZCRQ, sYHID, dtXTSJ, nZCZT, sLYHCBH, sMDHCBH, sYCLBH, dlZCSL, sZCBZ, sZCPH) values
  ('ZCS1-0001', '系统管理员', '2026-02-20', '1', '2026-02-20', 1, 'YC01', 'XB01', 'YL0001', 200, '线边备料', 'S1-0220');
insert into stYCLHS (sYCLHSDH, sYCLHSRY, dtYCLHSRQ, sSCTLDH, sTLBM, sHCBH, nTLDID, sYCLBH, dlHSSL, sYHID, dtXTSJ, nYCLHSZT, sHSBZ) values
  ('HSS1-0001', '系统管理员', '2026-02-25', 'GZS1-0001', 'WH01', 'YC01', 0, 'YL0003', 20, '1', '2026-02-25', 1, '余料退回');

-- The pages of this group (500-524) under the module 仓库 in three group menus; the prints have their page rows only
-- (the preparation-note print answers both of its names).
insert into A_SystemOperate (SystemOperateID, SystemOperateCode, SystemOperateName, OperatePageCode) values
  (500, 'webform_materialissuehostform', '领料', 'webform_materialissuehostform'),
  (501, 'webform_materialissueeditpage', '领料过帐', 'webform_materialissueeditpage'),
  (502, 'webform_sttldllfrm04', '领料汇总过帐', 'webform_sttldllfrm04'),
  (503, 'webform_materialissuereportpage', '领料查询', 'webform_materialissuereportpage'),
  (504, 'webform_materialrecordpage', '原料回收', 'webform_materialrecordpage'),
  (505, 'webform_materialrecordsearchpage', '回收过帐', 'webform_materialrecordsearchpage'),
  (506, 'webform_materialdocumentpage', '回收查询', 'webform_materialdocumentpage'),
  (507, 'webform_styclzcfrm01', '原料转仓', 'webform_styclzcfrm01'),
  (508, 'webform_styclzcfrm02', '转仓过帐', 'webform_styclzcfrm02'),
  (509, 'webform_styclzcfrm03', '转仓查询', 'webform_styclzcfrm03'),
  (510, 'webform_consumablereceiptpage', '无单收料', 'webform_consumablereceiptpage'),
  (511, 'webform_rptstockoutsum', '领料汇总表', 'webform_rptstockoutsum'),
  (512, 'webform_issuenotereport', '备料单打印', 'webform_issuenotereport'),
  (513, 'webform_rptbld', '备料单打印', 'webform_rptbld');

insert into A_MenuDictionary (MenuID, ModuleID, ParentMenuID, RootID, MenuLevel, MenuOrder, SystemOperateID, MenuName, OperatePage) values
  (500, 5, 0, 0, 1, 1, 0, '原料领用', ''),
  (501, 5, 500, 500, 2, 1, 500, '领料', '/WebForm/MaterialIssueHostForm.aspx'),
  (502, 5, 500, 500, 2, 2, 501, '领料过帐', '/WebForm/MaterialIssueEditPage.aspx'),
  (503, 5, 500, 500, 2, 3, 502, '领料汇总过帐', '/WebForm/stTLDLLfrm04.aspx'),
  (504, 5, 500, 500, 2, 4, 503, '领料查询', '/WebForm/MaterialIssueReportPage.aspx'),
  (505, 5, 0, 0, 1, 2, 0, '原料回收', ''),
  (506, 5, 505, 505, 2, 1, 504, '原料回收', '/WebForm/MaterialRecordPage.aspx'),
  (507, 5, 505, 505, 2, 2, 505, '回收过帐', '/WebForm/MaterialRecordSearchPage.aspx'),
  (508, 5, 505, 505, 2, 3, 506, '回收查询', '/WebForm/MaterialDocumentPage.aspx'),
  (509, 5, 0, 0, 1, 3, 0, '转仓与收料', ''),
  (510, 5, 509, 509, 2, 1, 507, '原料转仓', '/WebForm/stYCLZCFrm01.aspx'),
  (511, 5, 509, 509, 2, 2, 508, '转仓过帐', '/WebForm/stYCLZCFrm02.aspx'),
  (512, 5, 509, 509, 2, 3, 509, '转仓查询', '/WebForm/stYCLZCFrm03.aspx'),
  (513, 5, 509, 509, 2, 4, 510, '无单收料', '/WebForm/ConsumableReceiptPage.aspx');
