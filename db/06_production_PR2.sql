-- Production, group PR2: workshop material preparation notes (备料单: entry, approval, print, query), material demand
-- (MRP: weekly demand, shortage per sales order and in sum, requirement of one material, material evaluation of a
-- product, material clerks), production records (daily production, packing, packing statistics, LOT cards).

-- Material preparation notes (备料单) sBLDBH: one row per material line sYLBH with the quantity to prepare dlBLSL in
-- unit sBLDW and the quantity issued against it dlYLSL; nBLDZT 0 entered, 1 approved, 2 done (v_prBLD, 01, 02).
-- (06_production_OUT_borrowed.sql, loaded before this file, adds some of these columns and a v_prBLD01 of its own
-- for the note print; the columns it has are kept, its view gives way to the one below.)
alter table prBLD
  add column if not exists dtBLRQ timestamp,
  add column if not exists sBLBZ varchar(200) not null default '',
  add column if not exists sYLBH varchar(200) not null default '',
  add column if not exists dlBLSL numeric(18,4) not null default 0,
  add column if not exists dlYLSL numeric(18,4) not null default 0,
  add column if not exists sBLDW varchar(200) not null default '',
  add column if not exists sYHID varchar(200) not null default '',
  add column if not exists dtXTSJ timestamp,
  add column if not exists nBLDZT int not null default 0;
drop view if exists v_prBLD01;

-- Note lines with their work order (number, sales order, customer order, product), material and status as text.
create view v_prBLD_all as
  select b.*, coalesce(g.sGZDBH, '') as sGZDBH, coalesce(g.sDDBH, '') as sDDBH, coalesce(g.sKHDH, '') as sKHDH,
    coalesce(g.sCPBH, '') as sCPBH, coalesce(y.sYLJC, '') as sYLJC, coalesce(y.sYLMC, '') as sYLMC, coalesce(y.sYLGG, '') as sYLGG,
    coalesce(y.sYLLB, '') as sYLLB, coalesce(y.sZZCS, '') as sZZCS, coalesce(y.sWLY, '') as sWLY, coalesce(y.sSFHB, '') as sSFHB,
    case b.nBLDZT when 0 then '未核准' when 1 then '已核准' when 2 then '已完成' else '' end::varchar as ZWSM
  from prBLD b left join prGZD g on g.nGZDID = b.nGZDID left join teYLDA y on y.sYLBH = b.sYLBH;
create view v_prBLD as select * from v_prBLD_all where nBLDZT = 0;
create view v_prBLD01 as select * from v_prBLD_all where nBLDZT = 1;
create view v_prBLD02 as select * from v_prBLD_all where nBLDZT = 2;

-- Approval (核准) of an entered note and its withdrawal: every line of the note number; the lines changed.
create function sp_prBLD_Audit(p_sBLDBH text) returns int language sql as $$
  with done as (update prBLD set nBLDZT = 1 where sBLDBH = p_sBLDBH and nBLDZT = 0 returning 1)
  select count(*)::int from done $$;
create function sp_prBLD_UnAudit(p_sBLDBH text) returns int language sql as $$
  with done as (update prBLD set nBLDZT = 0 where sBLDBH = p_sBLDBH and nBLDZT = 1 returning 1)
  select count(*)::int from done $$;

-- The data dictionary of the notes (BLDEntryPage keeps them through WebTools).
insert into DataDictionary (ParentName, ObjectType, ObjectName, ObjectDataType, ObjectCaptionCn, ObjectLength, ObjectDisplayWidth,
    ObjectIndex, IsKeyField, IsVisible, IsReadOnly, IsSearchField, ControlType, LookupTable, LookupViewField, LookupReturnField, ModuleCode) values
  ('', 'table', 'prBLD', '', '备料单', 0, 0, 0, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'nBLDID', 'int', '编号', 4, 60, 1, 1, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'sBLDBH', 'varchar', '备料单号', 20, 100, 2, 0, 1, 0, 1, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'dtBLRQ', 'datetime', '备料日期', 10, 100, 3, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'sBLBM', 'varchar', '备料部门', 20, 100, 4, 0, 1, 0, 0, 1, 'A_Dept', 'DeptName', 'DeptCode', 'pr'),
  ('prBLD', 'field', 'sBLRY', 'varchar', '备料人员', 20, 100, 5, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'nGZDID', 'int', '工作单', 4, 60, 6, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'sBLBZ', 'varchar', '备注', 200, 150, 7, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'sYLBH', 'varchar', '原料编号', 20, 100, 8, 0, 1, 0, 1, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'dlBLSL', 'float', '备料数量', 18, 80, 9, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'dlYLSL', 'float', '已领数量', 18, 80, 10, 0, 1, 1, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'sBLDW', 'varchar', '单位', 20, 60, 11, 0, 1, 0, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'sYHID', 'varchar', '建立人', 20, 60, 12, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'dtXTSJ', 'datetime', '建立时间', 10, 100, 13, 0, 0, 0, 0, 0, '', '', '', 'pr'),
  ('prBLD', 'field', 'nBLDZT', 'int', '状态', 4, 60, 14, 0, 0, 0, 0, 0, '', '', '', 'pr');

-- Work centres with the name of their department (the daily production entry lists a department's centres).
create view v_prGZZX as
  select z.*, coalesce(d.DeptName, '') as DeptName from prGZZX z left join A_Dept d on d.DeptCode = z.sSSBMBH;

-- Daily production records with their work order's product and quantity (nGZDSL): those of open work orders
-- (v_prSCRB) and of closed ones (v_prSCRB02).
create view v_prSCRB_all as
  select r.*, coalesce(g.sCPBH, '') as sCPBH, coalesce(c.sCPJC, '') as sCPJC, coalesce(g.nSCSL, 0) as nGZDSL,
    exists (select 1 from prGZD02 h where h.nGZDID = r.nGZDID) as bClosed
  from prSCRB r left join prGZD g on g.nGZDID = r.nGZDID left join teCPDA c on c.sCPBH = g.sCPBH;
create view v_prSCRB as select * from v_prSCRB_all where not bClosed;
create view v_prSCRB02 as select * from v_prSCRB_all where bClosed;

-- Packing records: nBZZT 0 entered, 1 checked by QA (sQARY, sQARQ); nSRYID the entering terminal, sBZLB the kind of
-- packing, sPKG_4 a fourth packing note.
alter table prSCBZ
  add column nBZZT int not null default 0,
  add column nSRYID int not null default 0,
  add column sQARQ varchar(200) not null default '',
  add column sBZLB varchar(200) not null default '',
  add column sPKG_4 varchar(200) not null default '';

-- A work order is packed up to its quantity: a packing record beyond it is refused (InsertRecord answers -10005).
create function prSCBZ_BZSL() returns trigger language plpgsql as $$
begin
  if new.nBZSL + coalesce((select sum(b.nBZSL) from prSCBZ b where b.nGZDID = new.nGZDID), 0)
      > coalesce((select g.nSCSL from prGZD g where g.nGZDID = new.nGZDID), 0) then
    raise exception 'packing quantity % exceeds work order %', new.nBZSL, new.sGZDH;
  end if;
  return new;
end $$;
create trigger prSCBZ_BZSL before insert on prSCBZ for each row execute function prSCBZ_BZSL();

-- Packing records with their work order's sales order line, customer order and customer, the product and the status
-- as text: those of open work orders (v_prSCBZ; the QA-checked ones v_prSCBZ01) and of closed ones (v_prSCBZ02).
create view v_prSCBZ_all as
  select b.*, coalesce(g.nDDID, 0) as nDDID, coalesce(g.sKHDH, '') as sKHDH,
    coalesce(nullif(g.sKHJC, ''), (select k.sKHJC from smXSDD o join acKHDA k on k.sKHBH = o.sKHBH where o.nXSDDID = g.nDDID), '') as sKHJC,
    coalesce(c.sCPJC, '') as sCPJC,
    case when h.nGZDID is not null then '已完成' when b.nBZZT = 1 then '已检验' else '未检验' end::varchar as ZWSM,
    h.nGZDID is not null as bClosed
  from prSCBZ b left join prGZD g on g.nGZDID = b.nGZDID left join teCPDA c on c.sCPBH = b.sCPBH
  left join prGZD02 h on h.nGZDID = b.nGZDID;
create view v_prSCBZ as select * from v_prSCBZ_all where not bClosed;
create view v_prSCBZ01 as select * from v_prSCBZ_all where not bClosed and nBZZT = 1;
create view v_prSCBZ02 as select * from v_prSCBZ_all where bClosed;

-- Packing statistics (包装统计) of a packing-date range and business unit (0: all): the quantity packed of each product
-- at the price of its sales order line, and the amount (dlBBJE_HJ).
create function sp_prSCBZTJ(p_from timestamp, p_to timestamp, p_sydw int)
  returns table (sCPBH varchar, sCPJC varchar, sCPDW varchar, nBZSL int, dlDGDJ numeric, dlBBJE_HJ numeric) language sql stable as $$
  select b.sCPBH, coalesce(c.sCPJC, '')::varchar, coalesce(c.sCPDW, '')::varchar, sum(b.nBZSL)::int, coalesce(o.dlDGDJ, 0),
    sum(b.nBZSL * coalesce(o.dlDGDJ, 0))
  from prSCBZ b join prGZD g on g.nGZDID = b.nGZDID left join smXSDD o on o.nXSDDID = g.nDDID left join teCPDA c on c.sCPBH = b.sCPBH
  where b.dtBZRQ >= p_from and b.dtBZRQ <= p_to and (g.nSYDW = p_sydw or p_sydw = 0)
  group by b.sCPBH, c.sCPJC, c.sCPDW, coalesce(o.dlDGDJ, 0) order by b.sCPBH $$;

-- Material demand (MRP). What there is of a material: in stock (stYCLKC), received and not yet posted (IQC: goods
-- receipts in process but the returned ones), and on approved purchase order lines not yet received (in transit),
-- all of it or what is due by a date.
create function prMRP_KCSL(p_sYLBH varchar) returns numeric language sql stable as $$
  select coalesce(sum(dlKCSL), 0) from stYCLKC where sYCLBH = p_sYLBH $$;
create function prMRP_IQCSL(p_sYLBH varchar) returns numeric language sql stable as $$
  select coalesce(sum(nSLSL), 0) from stYCLSL where sYCLBH = p_sYLBH and nSLDZT <> 24 $$;
create function prMRP_CGZTSL(p_sYLBH varchar, p_due timestamp) returns numeric language sql stable as $$
  select coalesce(sum(greatest(c.nCGSL - puCGD_SHSL(c.nCGDID), 0)), 0) from puCGD01 c
  where c.sYCLBH = p_sYLBH and (p_due is null or c.dtJHRQ <= p_due) $$;

-- The weekly material demand (物料分周需求) of the business units (nFGSID: 1 W/H, 2 SMT, 3 FFC, 4 MOTOR): demand of
-- material sYLBH for the week of dtWLXQRQ (dlXQ0) and the 14 weeks after it, its total dlZXQSL; nXQZT the purchase
-- order line made from it (0: none yet).
create table if not exists plWLFDXQB_W (
  nWLFDXQID int generated by default as identity primary key,
  nFGSID int not null default 0,
  sYLBH varchar(200) not null default '',
  dtWLXQRQ timestamp,
  dlZXQSL numeric(18,4) not null default 0,
  dlXQ0 numeric(18,4) not null default 0, dlXQ1 numeric(18,4) not null default 0, dlXQ2 numeric(18,4) not null default 0,
  dlXQ3 numeric(18,4) not null default 0, dlXQ4 numeric(18,4) not null default 0, dlXQ5 numeric(18,4) not null default 0,
  dlXQ6 numeric(18,4) not null default 0, dlXQ7 numeric(18,4) not null default 0, dlXQ8 numeric(18,4) not null default 0,
  dlXQ9 numeric(18,4) not null default 0, dlXQ10 numeric(18,4) not null default 0, dlXQ11 numeric(18,4) not null default 0,
  dlXQ12 numeric(18,4) not null default 0, dlXQ13 numeric(18,4) not null default 0, dlXQ14 numeric(18,4) not null default 0,
  nXQZT int not null default 0
);

-- The weekly demand with the material, its stock and what is in transit; one view a business unit, and one that
-- leaves out the demand already put on a purchase order (_NoCGSL).
create view v_plWLFDXQB as
  select d.*, coalesce(y.sYLJC, '') as sYLJC, coalesce(y.sKCDW, '') as sKCDW,
    prMRP_CGZTSL(d.sYLBH, null) as dlCGZTSL, prMRP_KCSL(d.sYLBH) as dlKCSL
  from plWLFDXQB_W d left join teYLDA y on y.sYLBH = d.sYLBH;
create view v_plWLFDXQB_W as select * from v_plWLFDXQB where nFGSID = 1;
create view v_plWLFDXQB_S as select * from v_plWLFDXQB where nFGSID = 2;
create view v_plWLFDXQB_F as select * from v_plWLFDXQB where nFGSID = 3;
create view v_plWLFDXQB_M as select * from v_plWLFDXQB where nFGSID = 4;
create view v_plWLFDXQB_W_NoCGSL as select * from v_plWLFDXQB where nFGSID = 1 and nXQZT = 0;
create view v_plWLFDXQB_S_NoCGSL as select * from v_plWLFDXQB where nFGSID = 2 and nXQZT = 0;
create view v_plWLFDXQB_F_NoCGSL as select * from v_plWLFDXQB where nFGSID = 3 and nXQZT = 0;
create view v_plWLFDXQB_M_NoCGSL as select * from v_plWLFDXQB where nFGSID = 4 and nXQZT = 0;

-- The material demand of the open approved sales order lines of a business unit (0: all): each line's outstanding
-- quantity (nSCSL: ordered less delivered) times the unit usage of each material of its product's approved BOM (the
-- designated version, else the latest), less what has been issued to the line's work orders (dlYLSL), is the demand
-- still to meet (dlZXQSL). Against it: stock, IQC, in transit and in transit by the line's delivery date (valid;
-- with p_cgsl 0 nothing in transit counts), and what the lines due before it take first (dlYFPSL, reserved). The
-- balance dlQLSL is short when below zero.
create function fn_prWLXQB(p_unit int, p_cgsl int)
  returns table (nWLXQID int, nDDID int, sKHBH varchar, sKHJC varchar, sNBDDBH varchar, sKHDDBH varchar, sCPBH varchar,
    sCPJC varchar, dtJHRQ timestamp, dtDDRQ timestamp, nSCSL int, nSYDW int, sYLBH varchar, sYLJC varchar, sKCDW varchar,
    dlZXQSL numeric, dlYLSL numeric, dlKCSL numeric, dlIQCKC numeric, dlCGZTSL numeric, dlYXCGZTSL numeric,
    dlYFPSL numeric, dlQLSL numeric) language sql stable as $$
  with o as (
    select v.nXSDDID, v.sKHBH, v.sKHJC, v.sNBDDBH, v.sKHDDBH, v.sCPBH, v.sCPJC, v.dtJHRQ, v.dtDDRQ, v.nDGSL - v.nSHSL as nSCSL, v.nSYDW,
      (select z.nBOMZDID from teBOMZB z where z.sCPBH = v.sCPBH and z.nBOMZT = 1 order by z.nZDBB desc, z.nBOMZDID desc limit 1) as nBOMZDID
    from v_smXSDD01 v where v.nDDZT = 1 and v.nDGSL > v.nSHSL and (p_unit = 0 or v.nSYDW = p_unit)),
  n as (
    select o.*, l.sZJBH as sYLBH, y.sYLJC, y.sKCDW, o.nSCSL * l.dlDWYH as dlXQSL,
      coalesce((select sum(s.dlYLSL) from stYCLLY s join prGZD g on g.sGZDBH = s.sGZDBH
        where g.nDDID = o.nXSDDID and s.sYCLBH = l.sZJBH), 0) as dlYLSL
    from o join (select nBOMZDID, sZJBH, sum(dlDWYH) as dlDWYH from teBOMLJ group by nBOMZDID, sZJBH) l on l.nBOMZDID = o.nBOMZDID
    join teYLDA y on y.sYLBH = l.sZJBH),
  z as (
    select n.*, greatest(n.dlXQSL - n.dlYLSL, 0) as dlZXQSL, prMRP_KCSL(n.sYLBH) as kc, prMRP_IQCSL(n.sYLBH) as iqc,
      case when p_cgsl = 1 then prMRP_CGZTSL(n.sYLBH, null) else 0 end as cg,
      case when p_cgsl = 1 then prMRP_CGZTSL(n.sYLBH, n.dtJHRQ) else 0 end as yx
    from n),
  r as (
    select z.*, coalesce(sum(z.dlZXQSL) over (partition by z.sYLBH order by z.dtJHRQ, z.nXSDDID
      rows between unbounded preceding and 1 preceding), 0) as yfp,
      row_number() over (order by z.dtJHRQ, z.nXSDDID, z.sYLBH) as id
    from z)
  select r.id::int, r.nXSDDID, r.sKHBH::varchar, r.sKHJC::varchar, r.sNBDDBH::varchar, r.sKHDDBH::varchar, r.sCPBH::varchar,
    r.sCPJC::varchar, r.dtJHRQ, r.dtDDRQ, r.nSCSL, r.nSYDW, r.sYLBH::varchar, r.sYLJC::varchar, r.sKCDW::varchar,
    trim_scale(r.dlZXQSL), trim_scale(r.dlYLSL), trim_scale(r.kc), trim_scale(r.iqc), trim_scale(r.cg), trim_scale(r.yx),
    trim_scale(r.yfp), trim_scale(r.kc + r.iqc + r.yx - r.yfp - r.dlZXQSL)
  from r $$;

-- One view a business unit (v_prWLXQB: all), and the same with nothing in transit counted (_NoCGSL).
create view v_prWLXQB as select * from fn_prWLXQB(0, 1);
create view v_prWLXQB_W as select * from fn_prWLXQB(1, 1);
create view v_prWLXQB_S as select * from fn_prWLXQB(2, 1);
create view v_prWLXQB_F as select * from fn_prWLXQB(3, 1);
create view v_prWLXQB_M as select * from fn_prWLXQB(4, 1);
create view v_prWLXQB_W_NoCGSL as select * from fn_prWLXQB(1, 0);
create view v_prWLXQB_S_NoCGSL as select * from fn_prWLXQB(2, 0);
create view v_prWLXQB_F_NoCGSL as select * from fn_prWLXQB(3, 0);
create view v_prWLXQB_M_NoCGSL as select * from fn_prWLXQB(4, 0);

-- The local MRP of all business units under the shortage summary's names: per order line and material the demand, the
-- material's stock, IQC stock, in transit and reserved, and the part of the line's demand that is short (QLSL, <= 0),
-- so that a material's QLSL add up to its shortage.
create view VC_LOCALMRPII as
  select sYLBH as MaterialCode, sYLJC as MaterialName, sKCDW as STOREUNIT, dlZXQSL as ZXQSL, dlKCSL as XCSL,
    dlCGZTSL as CGZTSL, dlYFPSL as YFPSL, greatest(least(dlQLSL, 0), -dlZXQSL) as QLSL, dlIQCKC as IQCSTOCK,
    nDDID, sNBDDBH, sCPBH
  from fn_prWLXQB(0, 1);

-- Material evaluation of a product (按产品进行材料状况评估) for a quantity to make: each material of its approved BOM
-- with the quantity needed, stock, IQC, in transit, the demand of the open orders of the business unit (0: all) and
-- the balance (short when below zero).
create function sp_prCP_YLXX(p_sCPBH varchar, p_nSCSL numeric, p_unit int)
  returns table (sYLBH varchar, sYLJC varchar, sKCDW varchar, dlDWYH numeric, dlXQSL numeric, dlKCSL numeric, dlIQCKC numeric,
    dlCGZTSL numeric, dlYFPSL numeric, dlQLSL numeric) language sql stable as $$
  with l as (
    select b.sZJBH, sum(b.dlDWYH) as u from teBOMLJ b
    where b.nBOMZDID = (select z.nBOMZDID from teBOMZB z where z.sCPBH = p_sCPBH and z.nBOMZT = 1 order by z.nZDBB desc, z.nBOMZDID desc limit 1)
    group by b.sZJBH),
  m as (
    select l.sZJBH, l.u, p_nSCSL * l.u as xq, prMRP_KCSL(l.sZJBH) as kc, prMRP_IQCSL(l.sZJBH) as iqc,
      prMRP_CGZTSL(l.sZJBH, null) as cg,
      coalesce((select sum(w.dlZXQSL) from fn_prWLXQB(p_unit, 1) w where w.sYLBH = l.sZJBH), 0) as yfp
    from l)
  select m.sZJBH::varchar, coalesce(y.sYLJC, '')::varchar, coalesce(y.sKCDW, '')::varchar, trim_scale(m.u), trim_scale(m.xq),
    trim_scale(m.kc), trim_scale(m.iqc), trim_scale(m.cg), trim_scale(m.yfp), trim_scale(m.kc + m.iqc + m.cg - m.yfp - m.xq)
  from m left join teYLDA y on y.sYLBH = m.sZJBH order by m.sZJBH $$;

-- Seed for the tries of this group (codes with P2, dates of June 2026 and December 2025): product CPP201 with an
-- approved BOM of two materials, an approved order DDP20001 of 1000, stock of both materials and an order line of 100
-- of YLP201 in transit (YLP201 falls short by 100, YLP202 does not), the weekly demand of 1 December 2025 (YLP202's
-- already on order), work orders GZP20001 (500) and GZP20002 (100) of the order, a preparation note BLP20001 waiting
-- for approval, two daily production records and a packing record.
insert into teCPDA (sCPBH, sCPJC, sCPMC, sCPGG, sCPLB, sKCDW, sCPDW, sSFHB) values
  ('CPP201', '测试线束P2', '测试线束 P2 型', '200mm', 'WH', 'PCS', 'PCS', '是');
insert into teYLDA (sYLBH, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS, sWLY, sKCDW, sCGDW, dlDWZHL, sSFHB) values
  ('YLP201', '电线P2', 'UL1015 电线 P2', '20AWG', 'DX', '住友', '', 'M', 'M', 1, '是'),
  ('YLP202', '端子P2', '压接端子 P2', '3.96', 'DZ', '莫仕', '', 'PCS', 'PCS', 1, '是');
insert into teBOMZB (sCPBH, sBBH, sSJRY, dtSJRQ, nBOMZT, sSHRY, sSHRQ, sYHID, dtXTSJ) values
  ('CPP201', 'P1', '工程师', date '2026-05-20', 1, '主管', '5/21/2026', 'admin', now());
insert into teBOMLJ (nBOMZDID, sZJBH, dlDWYH, nSHL, sGXBH, dtXTSJ)
  select nBOMZDID, m.code, m.usage, 0, m.gx, now() from teBOMZB, (values ('YLP201', 0.5, 'GC01'), ('YLP202', 2, 'GC02')) m (code, usage, gx)
  where sCPBH = 'CPP201';
insert into smXSDD (nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH, nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ,
    nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW, sDDLB, sSHDZ) values
  (9201, 'DDP20001', 'PO-P2-01', date '2026-06-01', '系统管理员', 'KH001', 1, 'CPP201', 1000, 1.5, 1500, date '2027-06-30', '',
    0, '1', now(), 1, 1, '正常订单', '深圳市宝安区');
insert into stYCLKC (sYCLBH, sHCBH, dlKCSL, dlKCDJ, dlKCJE, dtZHGXSJ) values
  ('YLP201', 'YC01', 300, 0.5, 150, now()), ('YLP202', 'YC01', 2500, 0.02, 50, now());
insert into puCGD (sCGDH, dtCGDRQ, sGYSBH, sSHDZ, nCGDHH, nCGSL, dlCGDJ, dtJHRQ, sCGDBZ, sYHID, dtXTSJ, nCGDZT, sYCLBH, sCGDLX, sCGY, nFGSID) values
  ('CGP20001', date '2026-06-01', 'GYS001', '示例市示例镇示例工业区示例电子厂', 1, 100, 0.5, date '2027-05-31', '', '1', now(), 1,
    'YLP201', '正常采购', '王采购', 1);
insert into plWLFDXQB_W (nFGSID, sYLBH, dtWLXQRQ, dlZXQSL, dlXQ0, dlXQ1, dlXQ2, dlXQ3, nXQZT) values
  (1, 'YLP201', date '2025-12-01', 500, 100, 200, 0, 200, 0),
  (1, 'YLP202', date '2025-12-01', 2000, 1000, 0, 1000, 0, 1);
insert into prGZD (nGZDID, sGZDBH, nBOMZDID, nGZDZT, nSCSL, nSYDW, sCPBH, sDDBH, sDW, sKHJC, dtSCRQ, dtXTSJ, dtZDRQ, nDDID, nDDLB,
    nMPSID, sGZDBZ, sKHDH, sSCBM, sYHID, sZDRY)
  select m.id, m.code, z.nBOMZDID, 1, m.qty, 1, 'CPP201', 'DDP20001', 'PCS', '华电', date '2026-06-01', now(), date '2026-06-01', 9201, 0,
    0, '', 'PO-P2-01', 'WH01', '1', '计划员'
  from teBOMZB z, (values (9201, 'GZP20001', 500), (9202, 'GZP20002', 100)) m (id, code, qty) where z.sCPBH = 'CPP201';
insert into prBLD (sBLDBH, nGZDID, sBLBM, sBLRY, dtBLRQ, sBLBZ, sYLBH, dlBLSL, dlYLSL, sBLDW, sYHID, dtXTSJ, nBLDZT) values
  ('BLP20001', 9201, 'WH01', '系统管理员', date '2026-06-02', '首批备料', 'YLP201', 250, 0, 'M', '1', now(), 0),
  ('BLP20001', 9201, 'WH01', '系统管理员', date '2026-06-02', '首批备料', 'YLP202', 1000, 0, 'PCS', '1', now(), 0);
insert into prSCRB (nGZDID, sGZDH, dtSCRQ, nSCSL, nFPSL, nSRYID, sSCBB, sSCBM, sSCBZ, sSCXZ, sYHID, dtXTSJ) values
  (9201, 'GZP20001', date '2026-06-03', 200, 5, 0, '白班', 'W/H 生产部', '', '裁线中心', '系统管理员', now()),
  (9201, 'GZP20001', date '2026-06-03', 150, 2, 0, '夜班', 'W/H 生产部', '', '裁线中心', '系统管理员', now());
insert into prSCBZ (nGZDID, sGZDH, sDDBH, sCPBH, sCPDW, nBZSL, nBZXS, nDXSL, dtBZRQ, sBZBZ, sBZRY, sBZXX, sPKG_1, sPKG_2, sPKG_3,
    sQARY, sYHID, dtXTSJ) values
  (9201, 'GZP20001', 'DDP20001', 'CPP201', 'PCS', 200, 4, 50, date '2026-06-04', '', '包装员', '纸箱', '/', '/', '/', 'QA甲',
    '系统管理员', now());

-- The pages of this group (425-449) under the module 生产: the material preparation notes, the material demand and the
-- production records; the reports and pop-ups that the pages open have their page rows only (the note print
-- webform_rptbld has its row in 06_production.sql).
insert into A_SystemOperate (SystemOperateID, SystemOperateCode, SystemOperateName, OperatePageCode) values
  (425, 'webform_bldentrypage', '备料单录入', 'webform_bldentrypage'),
  (426, 'webform_bldauditpage', '备料单核准', 'webform_bldauditpage'),
  (427, 'webform_bldreportpage', '备料单查询', 'webform_bldreportpage'),
  (429, 'webform_weeklydemandpage', '物料分周需求', 'webform_weeklydemandpage'),
  (430, 'mrp_rptmaterialinfoforsaleordera', '订单欠料表', 'mrp_rptmaterialinfoforsaleordera'),
  (431, 'report_rptmaterialinfoforsaleordersum', '欠料汇总表', 'report_rptmaterialinfoforsaleordersum'),
  (432, 'dict_wfmwlxqzb', '物料需求准备', 'dict_wfmwlxqzb'),
  (433, 'dict_wfmcpylxx', '产品材料状况评估', 'dict_wfmcpylxx'),
  (434, 'webform_materialassignpage', '批量定义物料员', 'webform_materialassignpage'),
  (435, 'webform_productionrecordform', '生产日报录入', 'webform_productionrecordform'),
  (436, 'webform_prscrbfrm03', '生产日报查询', 'webform_prscrbfrm03'),
  (437, 'webform_prscbzfrm01', '生产包装录入', 'webform_prscbzfrm01'),
  (438, 'webform_prscbzfrm02', '生产包装查询', 'webform_prscbzfrm02'),
  (439, 'report_rptprscbztj', '包装统计', 'report_rptprscbztj'),
  (440, 'report_rptmadeordercard', 'LOT确认票', 'report_rptmadeordercard'),
  (441, 'report_xjoreport', '生产报表', 'report_xjoreport');

insert into A_MenuDictionary (MenuID, ModuleID, ParentMenuID, RootID, MenuLevel, MenuOrder, SystemOperateID, MenuName, OperatePage) values
  (425, 6, 0, 0, 1, 3, 0, '车间备料', ''),
  (426, 6, 425, 425, 2, 1, 425, '备料单录入', '/WebForm/BLDEntryPage.aspx'),
  (427, 6, 425, 425, 2, 2, 426, '备料单核准', '/WebForm/BLDAuditPage.aspx'),
  (428, 6, 425, 425, 2, 3, 427, '备料单查询', '/WebForm/BLDReportPage.aspx'),
  (430, 6, 0, 0, 1, 4, 0, '物料需求', ''),
  (431, 6, 430, 430, 2, 1, 429, '物料分周需求', '/WebForm/WeeklyDemandPage.aspx'),
  (432, 6, 430, 430, 2, 2, 434, '批量定义物料员', '/WebForm/MaterialAssignPage.aspx'),
  (435, 6, 0, 0, 1, 5, 0, '生产记录', ''),
  (436, 6, 435, 435, 2, 1, 435, '生产日报录入', '/WebForm/ProductionRecordForm.aspx'),
  (437, 6, 435, 435, 2, 2, 436, '生产日报查询', '/WebForm/prSCRBfrm03.aspx'),
  (438, 6, 435, 435, 2, 3, 437, '生产包装录入', '/WebForm/prSCBZfrm01.aspx'),
  (439, 6, 435, 435, 2, 4, 438, '生产包装查询', '/WebForm/prSCBZfrm02.aspx'),
  (440, 6, 435, 435, 2, 5, 441, '生产报表', '/Report/xJOReport.aspx');
