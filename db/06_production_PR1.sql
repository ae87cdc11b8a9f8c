-- Production, group PR1: the master production schedule (MPS: upkeep, creation from approved sales orders, approval,
-- query, write-off) and work orders (manual entry, generation from the MPS with the material list made from a BOM,
-- approval and the job sheet, query, change of material and quantity, write-off, the pop-ups of a sales order and
-- of a work order's material status). Seed orders SOP..., MPS lines and approved work orders GZ26012000nn.

-- The objects of other groups these procedures read come first.
\ir 06_production_PR1_borrowed.sql

-- MPS lines (prMPS, 06_production.sql): planned quantity nJHSYSL of a sales order line nDDID (nJHLB 0: from a sales
-- order), planner sJHRY, plan date dtPDRQ, planned production and shipping dates; nMPSZT 0 entered, 1 approved
-- (approver sHZRY and date sHZRQ as the pages type it), 2 written off.
alter table prMPS
  add column nJHSYSL int not null default 0,
  add column sJHRY varchar(200) not null default '',
  add column dtPDRQ timestamp,
  add column dtJHSCRQ timestamp,
  add column dtJHCHRQ timestamp,
  add column nJHLB int not null default 0,
  add column nMPSZT int not null default 0,
  add column sHZRY varchar(200) not null default '',
  add column sHZRQ varchar(200) not null default '',
  add column sJHBZ varchar(200) not null default '',
  add column sYHID varchar(200) not null default '',
  add column dtXTSJ timestamp;

-- The approved (01) and written-off (02) MPS lines.
create view prMPS01 as select * from prMPS where nMPSZT = 1;
create view prMPS02 as select * from prMPS where nMPSZT = 2;

-- MPS lines with their sales order line (internal and customer order number, customer, ordered quantity, due date),
-- the product, the status as text (ZWSM), the customer's short name and the business unit's name.
create view v_prMPS_all as
  select p.nMPSID, p.sJHRY, p.dtPDRQ, p.dtJHSCRQ, p.dtJHCHRQ, p.sHZRY, p.sHZRQ, p.nDDID, p.sCPBH, p.nJHSYSL, p.nMPSZT,
    p.nJHLB, p.sJHBZ, p.sYHID, p.dtXTSJ, p.nSYDW,
    coalesce(o.sNBDDBH, '') as sNBDDBH, coalesce(o.sKHDDBH, '') as sKHDDBH, coalesce(o.sKHBH, '') as sKHBH,
    coalesce(o.nDGSL, 0) as nDGSL, o.dtJHRQ,
    coalesce(c.sCPDW, '') as sCPDW, coalesce(c.sCPJC, '') as sCPJC, coalesce(c.sCPMC, '') as sCPMC,
    case p.nMPSZT when 0 then '未核准' when 1 then '已核准' when 2 then '已核消' else '' end::varchar as ZWSM,
    coalesce(k.sKHJC, '') as sKHJC, coalesce(a.CompanyName, '') as CompanyName
  from prMPS p left join smXSDD o on o.nXSDDID = p.nDDID left join teCPDA c on c.sCPBH = p.sCPBH
  left join acKHDA k on k.sKHBH = o.sKHBH left join A_Companies a on a.CompanyID = p.nSYDW;
create view v_prMPS as select * from v_prMPS_all where nMPSZT = 0;
create view v_prMPS01 as select * from v_prMPS_all where nMPSZT = 1;
create view v_prMPS02 as select * from v_prMPS_all where nMPSZT = 2;

-- The quantities of sales order lines put into the plan (nJHLB 0: the MPS), which the MPS creation and the sales
-- order approval read: the MPS lines themselves, so that a deleted MPS line frees its order line.
create view prDDPE as
  select nMPSID as nDDPEID, nDDID, nMPSID, nJHLB, nJHSYSL as nPESL, sYHID, dtXTSJ from prMPS where nDDID > 0;

-- An MPS line from an approved sales order line (UCsmXSDDforprMPS): the quantity, planned production and shipping
-- dates, the planner's name and id and the plan date, as the page hands them in.
create function sp_prMPS_Insert_FromXSDDToMPS(p_ddid int, p_qty int, p_scrq timestamp, p_chrq timestamp, p_user text,
    p_userid text, p_date timestamp) returns int language sql as $$
  with done as (
    insert into prMPS (nDDID, nSYDW, sCPBH, nJHSYSL, sJHRY, dtPDRQ, dtJHSCRQ, dtJHCHRQ, nJHLB, nMPSZT, sYHID, dtXTSJ)
    select o.nXSDDID, o.nSYDW, o.sCPBH, p_qty, p_user, p_date, p_scrq, p_chrq, 0, 0, p_userid, now()
    from smXSDD o where o.nXSDDID = p_ddid and o.nDDZT = 1 returning 1)
  select count(*)::int from done $$;

-- Approval of an entered MPS line (MpsAuditPage): the approver is the user of the id handed in, the date as the pages
-- type it (MM/DD/YYYY). Its cancel takes an approved line back while no work order is made from it.
create function sp_prMPS_Audit(p_id int, p_user text) returns int language sql as $$
  with done as (
    update prMPS set nMPSZT = 1, sHZRY = coalesce((select u.Name from A_Users u where u.UserID::text = p_user), p_user),
      sHZRQ = to_char(current_date, 'MM/DD/YYYY')
    where nMPSID = p_id and nMPSZT = 0 returning 1)
  select count(*)::int from done $$;

create function sp_prMPS_UnAudit(p_id int, p_user text) returns int language sql as $$
  with done as (
    update prMPS set nMPSZT = 0, sHZRY = '', sHZRQ = ''
    where nMPSID = p_id and nMPSZT = 1 and not exists (select 1 from prGZD g where g.nMPSID = p_id) returning 1)
  select count(*)::int from done $$;

-- Write-off (核消) of an approved MPS line: it is closed (2) and leaves the lists of open lines.
create function sp_prMPS01_OK(p_id int) returns int language sql as $$
  with done as (update prMPS set nMPSZT = 2 where nMPSID = p_id and nMPSZT = 1 returning 1)
  select count(*)::int from done $$;

-- Work orders (prGZD, 06_production.sql): nGZDZT 0 entered, 1 approved (approver sSHRY), 2 written off; nWCSL the
-- quantity completed.
alter table prGZD
  add column nWCSL int not null default 0,
  add column sSHRY varchar(200) not null default '';

-- A work order entered without a number is numbered GZ + the date (YYMMDD) + the next serial of 4 digits of that day.
create function prGZD_Number() returns trigger language plpgsql as $$
declare p text := 'GZ' || to_char(now(), 'YYMMDD');
begin
  if coalesce(new.sGZDBH, '') = '' then
    new.sGZDBH := p || lpad((select coalesce(max(substr(g.sGZDBH, 9)::int), 0) + 1 from prGZD g
      where g.sGZDBH ~ ('^' || p || '[0-9]{4}$'))::text, 4, '0');
  end if;
  return new;
end $$;
create trigger prGZD_Number before insert on prGZD for each row execute function prGZD_Number();

-- The approved (01) and written-off (02) work orders; prGZDPE the quantities of MPS lines put on work orders.
create view prGZD01 as select * from prGZD where nGZDZT = 1;
create view prGZD02 as select * from prGZD where nGZDZT = 2;
create view prGZDPE as select nGZDID, nMPSID, nSCSL as nPESL from prGZD where nMPSID > 0;

-- Work orders with the status as text (ZWSM), the product, the producing department's name (sSCDWMC) and their sales
-- order line (internal and customer order number, line, ordered quantity, due date dtJHRQ).
create view v_prGZD_all as
  select g.nGZDID, g.sGZDBH, g.nMPSID, g.nDDID, g.nDDLB, g.sDDBH, g.sKHDH, g.sCPBH, g.nSCSL, g.sDW, g.dtSCRQ, g.sKHJC,
    g.nWCSL, g.sZDRY, g.dtZDRQ, g.nGZDZT, g.nBOMZDID, g.sYHID, g.dtXTSJ, g.nSYDW, g.sSCBM, g.sGZDBZ, g.sSHRY,
    case g.nGZDZT when 0 then '未核准' when 1 then '已核准' when 2 then '已核消' else '' end::varchar as ZWSM,
    coalesce(c.sCPJC, '') as sCPJC, coalesce(c.sCPMC, '') as sCPMC, coalesce(c.sCPDW, '') as sCPDW,
    coalesce(c.sSFHB, '') as sSFHB, coalesce(d.DeptName, '') as sSCDWMC, o.dtJHRQ,
    coalesce(o.sNBDDBH, '') as sNBDDBH, coalesce(o.sKHDDBH, '') as sKHDDBH, coalesce(o.nDDHH, 0) as nDDHH,
    coalesce(o.nDGSL, 0) as nDGSL
  from prGZD g left join teCPDA c on c.sCPBH = g.sCPBH left join A_Dept d on d.DeptCode = g.sSCBM
  left join smXSDD o on o.nXSDDID = g.nDDID;
create view v_prGZD as select * from v_prGZD_all where nGZDZT = 0;
create view v_prGZD01 as select * from v_prGZD_all where nGZDZT = 1;
create view v_prGZD02 as select * from v_prGZD_all where nGZDZT = 2;
create view v_prGZD01_forReport as select * from v_prGZD_all where nGZDZT = 1;

-- A work order's material list (投料单): material sYLBH of BOM line nBOMLJID made in process sGXBH (teGCZL), BOM
-- usage dlBZYL and loss nSHL (%), the quantity to prepare dlBLSL for the work order's quantity. It goes with its work order.
create table prTLD (
  nTLDID int generated by default as identity primary key,
  nGZDID int not null references prGZD (nGZDID) on delete cascade,
  nBOMLJID int not null default 0,
  sYLBH varchar(200) not null default '',
  sGXBH varchar(200) not null default '',
  dlBZYL numeric(18,4) not null default 0,
  nSHL int not null default 0,
  dlBLSL numeric(18,4) not null default 0,
  sDW varchar(200) not null default '',
  sYLSM varchar(200) not null default '',
  sYHID varchar(200) not null default '',
  dtXTSJ timestamp
);

-- The material lists of approved (01) and written-off (02) work orders; the material change updates prTLD01.
create view prTLD01 as select * from prTLD where nGZDID in (select g.nGZDID from prGZD g where g.nGZDZT = 1);
create view prTLD02 as select * from prTLD where nGZDID in (select g.nGZDID from prGZD g where g.nGZDZT = 2);

-- Material list lines with the material (or sub-assembly) description and maker, the process name, the quantity issued
-- against the line (dlYLSL: stock issues of kind 1, stYCLLY.nTLDID) and the quantity still to issue (dlWGZSL), and the
-- work order's number and status; v_prTLD/01/02 those of entered, approved and written-off work orders.
create view v_prTLD_all as
  select t.nTLDID, t.nGZDID, t.nBOMLJID, t.sYLBH, t.sGXBH, t.dlBZYL, t.nSHL, t.dlBLSL, i.dlYLSL,
    greatest(t.dlBLSL - i.dlYLSL, 0) as dlWGZSL, t.sDW, t.sYLSM, t.sYHID, t.dtXTSJ, g.sGZDBH, g.nGZDZT,
    coalesce(y.sYLJC, c.sCPJC, '') as sYLJC, coalesce(y.sYLMC, c.sCPMC, '') as sYLMC, coalesce(y.sYLGG, c.sCPGG, '') as sYLGG,
    coalesce(y.sZZCS, '') as sZZCS, coalesce(y.sSFHB, c.sSFHB, '') as sSFHB, coalesce(x.sGCMC, '') as sGXMC
  from prTLD t join prGZD g on g.nGZDID = t.nGZDID
  cross join lateral (select coalesce(sum(l.dlYLSL), 0) as dlYLSL from stYCLLY l where l.nTLDID = t.nTLDID and l.nLYLB = 1) i
  left join teYLDA y on y.sYLBH = t.sYLBH left join teCPDA c on c.sCPBH = t.sYLBH left join teGCZL x on x.sGCBH = t.sGXBH;
create view v_prTLD as select * from v_prTLD_all where nGZDZT = 0;
create view v_prTLD01 as select * from v_prTLD_all where nGZDZT = 1;
create view v_prTLD02 as select * from v_prTLD_all where nGZDZT = 2;

-- The material lines of a BOM for a production quantity: its items, each picked item (a comma-ended list) that has an
-- approved BOM of its own replaced by that BOM's items; the quantity to prepare is usage × quantity × (1 + loss %).
create function fn_prGZD_BLQD(p_bom int, p_sub text, p_scsl int)
  returns table (nBOMLJID int, sYLBH varchar, sYLJC varchar, dlDWYH numeric, nSHL int, dlBLSL numeric, sDW varchar,
    sGXBH varchar, sGXMC varchar, sYLSM varchar) language sql stable as $$
  with own as (
    select l.nBOMLJID, l.sZJBH, l.dlDWYH, l.nSHL, l.sGXBH, l.sYLSM,
      (select max(z.nBOMZDID) from teBOMZB z where z.sCPBH = l.sZJBH and z.nBOMZT = 1) as sub
    from teBOMLJ l where l.nBOMZDID = p_bom),
  parts as (
    select o.nBOMLJID, o.sZJBH, o.dlDWYH, o.nSHL, o.sGXBH, o.sYLSM from own o
    where o.sub is null or not o.sZJBH = any(string_to_array(p_sub, ','))
    union all
    select s.nBOMLJID, s.sZJBH, o.dlDWYH * s.dlDWYH, s.nSHL, s.sGXBH, s.sYLSM from own o join teBOMLJ s on s.nBOMZDID = o.sub
    where o.sZJBH = any(string_to_array(p_sub, ',')))
  select p.nBOMLJID, p.sZJBH::varchar, coalesce(c.sCPJC, '')::varchar, p.dlDWYH, p.nSHL,
    round(p.dlDWYH * p_scsl * (1 + p.nSHL / 100.0), 4), coalesce(c.sKCDW, '')::varchar, p.sGXBH::varchar,
    coalesce(g.sGCMC, '')::varchar, p.sYLSM::varchar
  from parts p left join v_CP_YL c on c.sCPBH = p.sZJBH left join teGCZL g on g.sGCBH = p.sGXBH
  order by p.sZJBH, p.nBOMLJID $$;

-- The BOM lines of a work order (prGZDBL): with work order 0 the lines are only shown; with a work order they become
-- its material list (replacing the one it had) and the BOM becomes the work order's.
create function sp_prGZD_BL(p_bom int, p_sub text, p_scsl int, p_gzd int)
  returns table (nBOMLJID int, sYLBH varchar, sYLJC varchar, dlDWYH numeric, nSHL int, dlBLSL numeric, sDW varchar,
    sGXBH varchar, sGXMC varchar, sYLSM varchar) language plpgsql as $$
#variable_conflict use_column
begin
  if p_gzd > 0 then
    delete from prTLD t where t.nGZDID = p_gzd;
    insert into prTLD (nGZDID, nBOMLJID, sYLBH, sGXBH, dlBZYL, nSHL, dlBLSL, sDW, sYLSM, dtXTSJ)
      select p_gzd, b.nBOMLJID, b.sYLBH, b.sGXBH, b.dlDWYH, b.nSHL, b.dlBLSL, b.sDW, b.sYLSM, now()
      from fn_prGZD_BLQD(p_bom, p_sub, p_scsl) b;
    update prGZD g set nBOMZDID = p_bom where g.nGZDID = p_gzd;
  end if;
  return query select * from fn_prGZD_BLQD(p_bom, p_sub, p_scsl);
end $$;

-- Clears a work order's material list (prGZDBL).
create function sp_prGZD_BL_QC(p_gzd int) returns int language sql as $$
  with done as (delete from prTLD where nGZDID = p_gzd returning 1)
  select count(*)::int from done $$;

-- Deletes an entered work order with its material list (prGZDfrm04).
create function sp_prGZD_Delete(p_gzd int) returns int language sql as $$
  with done as (delete from prGZD where nGZDID = p_gzd and nGZDZT = 0 returning 1)
  select count(*)::int from done $$;

-- Approval of an entered work order (JobOrderAuditPage) by the user named, and its cancel.
create function sp_prGZD_Audit(p_id int, p_user text) returns int language sql as $$
  with done as (update prGZD set nGZDZT = 1, sSHRY = p_user where nGZDID = p_id and nGZDZT = 0 returning 1)
  select count(*)::int from done $$;

create function sp_prGZD_UnAudit(p_id int, p_user text) returns int language sql as $$
  with done as (update prGZD set nGZDZT = 0, sSHRY = '' where nGZDID = p_id and nGZDZT = 1 returning 1)
  select count(*)::int from done $$;

-- Write-off (核消) of an approved work order: it is closed (2).
create function sp_prGZD01_OK(p_id int) returns int language sql as $$
  with done as (update prGZD set nGZDZT = 2 where nGZDID = p_id and nGZDZT = 1 returning 1)
  select count(*)::int from done $$;

-- Change of an approved work order's production quantity (WorkOrderListPage): its material list is prepared anew
-- for the new quantity.
create function sp_prGZD_SCSLBG(p_id int, p_scsl int) returns int language plpgsql as $$
declare n int;
begin
  update prGZD set nSCSL = p_scsl where nGZDID = p_id and nGZDZT = 1;
  get diagnostics n = row_count;
  if n > 0 then
    update prTLD set dlBLSL = round(dlBZYL * p_scsl * (1 + nSHL / 100.0), 4) where nGZDID = p_id;
  end if;
  return n;
end $$;

-- A work order's material status (材料状况, wFmGZDYLXX): per material the quantity to prepare, issued, still to issue,
-- in stock (every warehouse) and short.
create function sp_prGLD_YLXX(p_gzd int)
  returns table (sYLBH varchar, sYLJC varchar, sYLMC varchar, sDW varchar, dlBLSL numeric, dlYLSL numeric, dlWLSL numeric,
    dlKCSL numeric, dlQLSL numeric) language sql stable as $$
  select t.sYLBH, max(t.sYLJC)::varchar, max(t.sYLMC)::varchar, max(t.sDW)::varchar, sum(t.dlBLSL), sum(t.dlYLSL),
    sum(t.dlWGZSL), k.dlKCSL, greatest(sum(t.dlWGZSL) - k.dlKCSL, 0)
  from v_prTLD_all t
  cross join lateral (select coalesce(sum(s.dlKCSL), 0) as dlKCSL from stYCLKC s where s.sYCLBH = t.sYLBH) k
  where t.nGZDID = p_gzd group by t.sYLBH, k.dlKCSL order by t.sYLBH $$;

-- The data dictionary of the tables the MPS upkeep (MpsMasterPage) and the work-order entry (JobOrderPage) edit through
-- WebTools. The MPS line's status and approval (nMPSZT, sHZRY, sHZRQ) and its kind nJHLB are left to the procedures:
-- the upkeep page reloads the selected line into its form on every request, so hidden fields would be copied from it.
insert into DataDictionary (ParentName, ObjectType, ObjectName, ObjectDataType, ObjectCaptionCn, ObjectLength, ObjectDisplayWidth,
    ObjectIndex, IsKeyField, IsVisible, IsReadOnly, IsSearchField, ControlType, LookupTable, LookupViewField, LookupReturnField, ModuleCode) values
  ('', 'table', 'prMPS', '', '生产计划', 0, 0, 0, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'nMPSID', 'int', '编号', 4, 60, 1, 1, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'sCPBH', 'varchar', '成品编号', 20, 100, 2, 0, 1, 0, 1, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'nDDID', 'int', '订单明细编号', 4, 60, 3, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'nSYDW', 'int', '事业部', 4, 100, 4, 0, 1, 0, 0, 1, 'A_Companies', 'CompanyName', 'CompanyID', 'pr'),
  ('prMPS', 'field', 'nJHSYSL', 'int', '计划数量', 4, 60, 5, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'sJHRY', 'varchar', '计划人员', 20, 100, 6, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'dtPDRQ', 'datetime', '排单日期', 10, 100, 7, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'dtJHSCRQ', 'datetime', '计划生产日期', 10, 100, 8, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'dtJHCHRQ', 'datetime', '计划出货日期', 10, 100, 9, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'sJHBZ', 'varchar', '备注', 200, 150, 10, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'sYHID', 'varchar', '建立人', 20, 60, 11, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prMPS', 'field', 'dtXTSJ', 'datetime', '建立时间', 10, 100, 12, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('', 'table', 'prGZD', '', '工作单', 0, 0, 0, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'nGZDID', 'int', '编号', 4, 60, 1, 1, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'sGZDBH', 'varchar', '工作单号', 20, 100, 2, 0, 1, 0, 1, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'nMPSID', 'int', 'MPS编号', 4, 60, 3, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'nDDID', 'int', '订单明细编号', 4, 60, 4, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'nDDLB', 'int', '订单类别', 4, 60, 5, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'sDDBH', 'varchar', '订单编号', 20, 100, 6, 0, 1, 0, 1, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'sKHDH', 'varchar', '客户单号', 20, 100, 7, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'sCPBH', 'varchar', '成品编号', 20, 100, 8, 0, 1, 0, 1, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'nSCSL', 'int', '生产数量', 4, 60, 9, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'sDW', 'varchar', '单位', 20, 60, 10, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'dtSCRQ', 'datetime', '生产日期', 10, 100, 11, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'sKHJC', 'varchar', '客户', 50, 100, 12, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'nWCSL', 'int', '完成数量', 4, 60, 13, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'sZDRY', 'varchar', '制单人员', 20, 100, 14, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'dtZDRQ', 'datetime', '制单日期', 10, 100, 15, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'nGZDZT', 'int', '状态', 4, 60, 16, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'nBOMZDID', 'int', 'BOM编号', 4, 60, 17, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'nSYDW', 'int', '事业部', 4, 100, 18, 0, 1, 0, 0, 1, 'A_Companies', 'CompanyName', 'CompanyID', 'pr'),
  ('prGZD', 'field', 'sSCBM', 'varchar', '生产部门', 20, 100, 19, 0, 1, 0, 0, 1, 'A_Dept', 'DeptName', 'DeptCode', 'pr'),
  ('prGZD', 'field', 'sGZDBZ', 'varchar', '备注', 200, 150, 20, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'sYHID', 'varchar', '建立人', 20, 60, 21, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prGZD', 'field', 'dtXTSJ', 'datetime', '建立时间', 10, 100, 22, 0, 0, 0, 0, 0, '', '', '', 'pr');

-- Seed of the production pages, dated January 2026 and apart from the other modules' seeds: product CP0101 with two
-- approved BOM versions P1 and P2 (six lines each, P2 made in two processes only); approved sales orders SOP0001
-- (远航: CP0001 × 800, CP0002 × 300) and SOP0002 (CP0101 × 1000); MPS lines: SOP0001's CP0001 line approved,
-- its CP0002 line entered, SOP0002's line approved for 400 (600 of it left to plan).
insert into teCPDA (sCPBH, sCPJC, sCPMC, sCPGG, sCPLB, sKCDW, sCPDW, sField1) values
  ('CP0101', '马达线束P', '马达线束 P 型', '800mm', 'WH', 'PCS', 'PCS', '');
insert into teBOMZB (sCPBH, sBBH, sSJRY, dtSJRQ, nBOMZT, sSHRY, sSHRQ, sYHID, dtXTSJ, sBZ, sCPJGT) values
  ('CP0101', 'P1', '工程师', date '2026-01-02', 1, '主管', '01/03/2026', 'admin', now(), '马达线束第一版', ''),
  ('CP0101', 'P2', '工程师', date '2026-01-04', 1, '主管', '01/05/2026', 'admin', now(), '马达线束第二版', '');
insert into teBOMLJ (nBOMZDID, sZJBH, dlDWYH, nSHL, sGXBH, dtXTSJ)
  select z.nBOMZDID, l.sZJBH, l.dlDWYH, 0, l.sGXBH, now()
  from (values ('P1', 'YL0001', 0.5, 'GC01'), ('P1', 'YL0002', 0.5, 'GC01'), ('P1', 'YL0003', 4, 'GC02'),
               ('P1', 'YL0004', 1, 'GC03'), ('P1', 'YL0005', 1, 'GC03'), ('P1', 'YL0006', 0.2, 'GC03'),
               ('P2', 'YL0001', 0.6, 'GC01'), ('P2', 'YL0002', 0.6, 'GC01'), ('P2', 'YL0003', 6, 'GC02'),
               ('P2', 'YL0004', 2, 'GC02'), ('P2', 'YL0005', 2, 'GC02'), ('P2', 'YL0005', 1, 'GC01')) l (sBBH, sZJBH, dlDWYH, sGXBH)
  join teBOMZB z on z.sCPBH = 'CP0101' and z.sBBH = l.sBBH;

insert into smXSDD (sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH, nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ, nBJDID, sYHID,
    dtXTSJ, nDDZT, nSYDW, sDDLB, sSHDZ) values
  ('SOP0001', 'PO-P01', date '2026-01-05', '系统管理员', 'KH003', 1, 'CP0001', 800, 1.3, 1040, date '2026-02-28', '', 0, '1', now(), 1, 1, '正常订单', '香港九龙'),
  ('SOP0001', 'PO-P01', date '2026-01-05', '系统管理员', 'KH003', 2, 'CP0002', 300, 2.6, 780, date '2026-02-28', '', 0, '1', now(), 1, 1, '正常订单', '香港九龙'),
  ('SOP0002', 'PO-P02', date '2026-01-08', '系统管理员', 'KH003', 1, 'CP0101', 1000, 3.2, 3200, date '2026-03-31', '', 0, '1', now(), 1, 1, '正常订单', '香港九龙');

insert into prMPS (nDDID, nSYDW, sCPBH, nJHSYSL, sJHRY, dtPDRQ, dtJHSCRQ, dtJHCHRQ, nJHLB, nMPSZT, sHZRY, sHZRQ, sYHID, dtXTSJ)
  select o.nXSDDID, o.nSYDW, o.sCPBH, m.nJHSYSL, '系统管理员', date '2026-01-10', m.dtJHSCRQ, m.dtJHCHRQ, 0, m.nMPSZT,
    case m.nMPSZT when 1 then '系统管理员' else '' end, case m.nMPSZT when 1 then '01/11/2026' else '' end, '1', now()
  from (values ('SOP0001', 1, 800, date '2026-01-20', date '2026-02-20', 1), ('SOP0001', 2, 300, date '2026-01-25', date '2026-02-25', 0),
               ('SOP0002', 1, 400, date '2026-01-22', date '2026-03-20', 1)) m (sNBDDBH, nDDHH, nJHSYSL, dtJHSCRQ, dtJHCHRQ, nMPSZT)
  join smXSDD o on o.sNBDDBH = m.sNBDDBH and o.nDDHH = m.nDDHH;

-- Work orders for the production pages and the modules after them: GZ2601200001 (500 of the approved MPS line of
-- SOP0001, CP0001) and GZ2601200002 (entered by hand, CP0101 × 100 from BOM P2) approved; GZ2601200003 (CP0001 × 100)
-- entered with its material list, GZ2601200004 (CP0002 × 50) entered without one. All of W/H 生产部.
insert into prGZD (sGZDBH, nBOMZDID, nGZDZT, nSCSL, nSYDW, sCPBH, sDDBH, sDW, sKHJC, dtSCRQ, dtXTSJ, dtZDRQ, nDDID, nDDLB,
    nMPSID, sGZDBZ, sKHDH, sSCBM, sYHID, sZDRY, sSHRY)
  select w.sGZDBH, 0, w.nGZDZT, w.nSCSL, 1, w.sCPBH, coalesce(m.sNBDDBH, ''), 'PCS', coalesce(m.sKHJC, ''), w.dtSCRQ, now(),
    date '2026-01-15', coalesce(m.nDDID, 0), 0, coalesce(m.nMPSID, 0), '', coalesce(m.sKHDDBH, ''), 'WH01', '系统管理员',
    '系统管理员', case w.nGZDZT when 1 then '系统管理员' else '' end
  from (values ('GZ2601200001', 'SOP0001', 1, 'CP0001', 500, date '2026-01-20'), ('GZ2601200002', '', 1, 'CP0101', 100, date '2026-01-21'),
               ('GZ2601200003', '', 0, 'CP0001', 100, date '2026-01-22'), ('GZ2601200004', '', 0, 'CP0002', 50, date '2026-01-22'))
    w (sGZDBH, sNBDDBH, nGZDZT, sCPBH, nSCSL, dtSCRQ)
  left join v_prMPS01 m on m.sNBDDBH = w.sNBDDBH and m.sCPBH = w.sCPBH;
select sp_prGZD_BL(b.nBOMZDID, '', g.nSCSL, g.nGZDID)
from prGZD g join teBOMZB b on b.sCPBH = g.sCPBH and b.nBOMZT = 1 and (g.sCPBH <> 'CP0101' or b.sBBH = 'P2')
where g.sGZDBH in ('GZ2601200001', 'GZ2601200002', 'GZ2601200003');

-- The MPS and work-order pages (400-424) under two group menus of the module 生产; the pop-ups (a sales order's MPS
-- lines and work orders, a work order's material status) and the job sheet have their page rows only.
insert into A_SystemOperate (SystemOperateID, SystemOperateCode, SystemOperateName, OperatePageCode) values
  (400, 'webform_mpsmasterpage', 'MPS维护', 'webform_mpsmasterpage'),
  (401, 'webform_mpsauditpage2', 'MPS生成', 'webform_mpsauditpage2'),
  (402, 'webform_mpsauditpage', 'MPS核准', 'webform_mpsauditpage'),
  (403, 'webform_mpsquerypage', 'MPS查询', 'webform_mpsquerypage'),
  (404, 'webform_mpsconfirmpage', 'MPS核消', 'webform_mpsconfirmpage'),
  (405, 'dict_wfmmpsdata', '生产计划资料', 'dict_wfmmpsdata'),
  (406, 'webform_joborderpage', '工作单录入', 'webform_joborderpage'),
  (407, 'webform_prgzdfrm04', 'MPS生成工作单', 'webform_prgzdfrm04'),
  (408, 'webform_joborderauditpage', '工作单核准', 'webform_joborderauditpage'),
  (409, 'webform_prgzdfrm05', '工作单查询', 'webform_prgzdfrm05'),
  (410, 'webform_workorderlistpage', '工作单变更', 'webform_workorderlistpage'),
  (411, 'webform_workorderwriteoffpage', '工作单核消', 'webform_workorderwriteoffpage'),
  (412, 'report_rptjobdetail', '工作单打印', 'report_rptjobdetail'),
  (413, 'dict_wfmgzddata', '工作单资料', 'dict_wfmgzddata'),
  (414, 'dict_wfmgzdylxx', '材料状况', 'dict_wfmgzdylxx');

insert into A_MenuDictionary (MenuID, ModuleID, ParentMenuID, RootID, MenuLevel, MenuOrder, SystemOperateID, MenuName, OperatePage) values
  (400, 6, 0, 0, 1, 1, 0, '生产计划', ''),
  (401, 6, 400, 400, 2, 1, 400, 'MPS维护', '/WebForm/MpsMasterPage.aspx'),
  (402, 6, 400, 400, 2, 2, 401, 'MPS生成', '/WebForm/MpsAuditPage2.aspx'),
  (403, 6, 400, 400, 2, 3, 402, 'MPS核准', '/WebForm/MpsAuditPage.aspx'),
  (404, 6, 400, 400, 2, 4, 403, 'MPS查询', '/WebForm/MpsQueryPage.aspx'),
  (405, 6, 400, 400, 2, 5, 404, 'MPS核消', '/WebForm/MpsConfirmPage.aspx'),
  (406, 6, 0, 0, 1, 2, 0, '工作单', ''),
  (407, 6, 406, 406, 2, 1, 406, '工作单录入', '/WebForm/JobOrderPage.aspx'),
  (408, 6, 406, 406, 2, 2, 407, 'MPS生成工作单', '/WebForm/prGZDfrm04.aspx'),
  (409, 6, 406, 406, 2, 3, 408, '工作单核准', '/WebForm/JobOrderAuditPage.aspx'),
  (410, 6, 406, 406, 2, 4, 409, '工作单查询', '/WebForm/prGZDfrm05.aspx'),
  (411, 6, 406, 406, 2, 5, 410, '工作单变更', '/WebForm/WorkOrderListPage.aspx'),
  (412, 6, 406, 406, 2, 6, 411, '工作单核消', '/WebForm/WorkOrderWriteOffPage.aspx');
