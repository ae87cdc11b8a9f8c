-- Objects of groups B (smXSDD*) and C (smSHD*) that the sales reports read, as the reports need them, until their
-- owners' definitions are merged in. 03_sales_D.sql includes this file first (it loads before it), so each
-- definition is written to be loaded twice.

-- Approved sales orders (smXSDD01): the order lines of smXSDD once approved, under the same nXSDDID; nDDZT 1 open,
-- 3 cancelled, 23 written off.
create table if not exists smXSDD01 (
  nXSDDID int primary key,
  sNBDDBH varchar(200) not null default '',
  sKHDDBH varchar(200) not null default '',
  dtDDRQ timestamp,
  sYWYBH varchar(200) not null default '',
  sKHBH varchar(200) not null default '',
  nDDHH int not null default 0,
  sCPBH varchar(200) not null default '',
  nDGSL int not null default 0,
  dlDGDJ numeric(18,4) not null default 0,
  dlDDJE numeric(18,4) not null default 0,
  dtJHRQ timestamp,
  sDDBZ text not null default '',
  nBJDID int not null default 0,
  sYHID varchar(200) not null default '',
  dtXTSJ timestamp,
  nDDZT int not null default 0,
  nSYDW int not null default 0,
  sDDLB varchar(200) not null default '',
  sSHDZ varchar(200) not null default ''
);

-- Approved delivery notes (smSHD01) and closed ones (smSHD02): the lines of smSHD once approved, under the same nSHDID.
create table if not exists smSHD01 (
  nSHDID int primary key,
  sSHDBH varchar(200) not null default '',
  dtSHRQ timestamp,
  sKHBH varchar(200) not null default '',
  sSHDZ varchar(200) not null default '',
  nXSDDID int not null default 0,
  sCPBH varchar(200) not null default '',
  nSHSL int not null default 0,
  dlBZDXZL numeric(18,4) not null default 0,
  nBZXS int not null default 0,
  dlBZJZ numeric(18,4) not null default 0,
  dlBZZL numeric(18,4) not null default 0,
  sBZXX varchar(200) not null default '',
  sBZXH varchar(200) not null default '',
  nSHDZT int not null default 0,
  sYHID varchar(200) not null default '',
  dtXTSJ timestamp,
  nSFYKFP int not null default 0,
  sYSFS varchar(200) not null default ''
);
create table if not exists smSHD02 (like smSHD01 including all);

-- Approved order lines with customer and product names, the quantity delivered (approved and closed notes) and the
-- status as text.
create or replace view v_smXSDD01 as
  select o.*, coalesce(k.sKHJC, '') as sKHJC, coalesce(k.sKHMC, '') as sKHMC, coalesce(k.sSKBZ, '') as sSKBZ,
    coalesce(c.sCPJC, '') as sCPJC, coalesce(c.sCPMC, '') as sCPMC, coalesce(c.sCPDW, '') as sCPDW, coalesce(c.sSFHB, '') as sSFHB,
    (select coalesce(sum(d.nSHSL), 0) from (select nSHSL from smSHD01 where nXSDDID = o.nXSDDID
      union all select nSHSL from smSHD02 where nXSDDID = o.nXSDDID) d)::int as nSHSL,
    case o.nDDZT when 3 then '已取消' when 23 then '已核销' else '已审核' end as ZWSM
  from smXSDD01 o left join acKHDA k on k.sKHBH = o.sKHBH left join teCPDA c on c.sCPBH = o.sCPBH;

-- Approved (v_smSHD01) and closed (v_smSHD02) delivery-note lines with customer, product and order, and the amount
-- delivered at the order's price.
create or replace view v_smSHD01 as
  select d.*, coalesce(k.sKHJC, '') as sKHJC, coalesce(k.sKHMC, '') as sKHMC, coalesce(k.sSKBZ, '') as sSKBZ,
    coalesce(c.sCPJC, '') as sCPJC, coalesce(c.sCPMC, '') as sCPMC, coalesce(c.sCPDW, '') as sCPDW,
    coalesce(o.sNBDDBH, '') as sNBDDBH, coalesce(o.sKHDDBH, '') as sKHDDBH, coalesce(o.dlDGDJ, 0) as dlDGDJ, o.dtJHRQ,
    coalesce(o.nSYDW, 0) as nSYDW, d.nSHSL * coalesce(o.dlDGDJ, 0) as dlSHDJE, '已审核'::varchar as ZWSM,
    case d.nSFYKFP when 17 then '可开票' when 23 then '已核销' else '' end as FPZWSM
  from smSHD01 d left join acKHDA k on k.sKHBH = d.sKHBH left join teCPDA c on c.sCPBH = d.sCPBH
    left join smXSDD01 o on o.nXSDDID = d.nXSDDID;
create or replace view v_smSHD02 as
  select d.*, coalesce(k.sKHJC, '') as sKHJC, coalesce(k.sKHMC, '') as sKHMC, coalesce(k.sSKBZ, '') as sSKBZ,
    coalesce(c.sCPJC, '') as sCPJC, coalesce(c.sCPMC, '') as sCPMC, coalesce(c.sCPDW, '') as sCPDW,
    coalesce(o.sNBDDBH, '') as sNBDDBH, coalesce(o.sKHDDBH, '') as sKHDDBH, coalesce(o.dlDGDJ, 0) as dlDGDJ, o.dtJHRQ,
    coalesce(o.nSYDW, 0) as nSYDW, d.nSHSL * coalesce(o.dlDGDJ, 0) as dlSHDJE, '已结案'::varchar as ZWSM,
    case d.nSFYKFP when 17 then '可开票' when 23 then '已核销' else '' end as FPZWSM
  from smSHD02 d left join acKHDA k on k.sKHBH = d.sKHBH left join teCPDA c on c.sCPBH = d.sCPBH
    left join smXSDD01 o on o.nXSDDID = d.nXSDDID;
