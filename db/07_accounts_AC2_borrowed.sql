-- Objects of other groups that the pages of group AC2 use and that did not exist yet, or not in the form they read: the posted receipts (purchasing),
-- the audited receivables (accounts AC1), the work-order stages and the packing records' status and views (production).
-- 07_accounts_AC2.sql includes this file first; load.sh then loads it a second time, and each object is guarded so that
-- a second load, or the owner's own definition loaded before it, leaves it as it is.

-- Posted receipts (已过账收料): a receipt of stYCLSL moves here, under its own key, when it is posted to stock
-- (nSLDZT 6, ready to become a payable).
select to_regclass('stYCLSL01') is null as ac2_missing \gset
\if :ac2_missing
create table stYCLSL01 (
  nYCLSLID int primary key,
  nCGDID int not null default 0,
  sSLRY varchar(200) not null default '',
  sSLDH varchar(200) not null default '',
  sGYSSHDH varchar(200) not null default '',
  dtSLRQ timestamp,
  sYHID varchar(200) not null default '',
  dtXTSJ timestamp,
  sHCBH varchar(200) not null default '',
  sYCLBH varchar(200) not null default '',
  nSLSL numeric(18,4) not null default 0,
  sSLDW varchar(200) not null default '',
  sSLBZ varchar(200) not null default '',
  nSLDZT int not null default 0
);
\endif

-- Audited receivables (应收账款): the audit of an entered receivable (paYSZK) moves it with its id to paYSZK01, where it
-- stays open (1) until received in full (2).
select to_regclass('paYSZK01') is null as ac2_missing \gset
\if :ac2_missing
create table paYSZK01 (like paYSZK including defaults, primary key (nYSZKID));
\endif

-- The audited receivables with their status as text and the order line of their delivery note. The sales module's
-- stand-in for the view lacks the quantity, product and customer PO that the offset voucher's picker reads: it gives way.
select not exists (select 1 from information_schema.columns where table_name = 'v_payszk01' and column_name = 'dlsl') as ac2_missing \gset
\if :ac2_missing
drop view if exists v_paYSZK01;
create view v_paYSZK01 as
  select (case y.nYSZKZT when 0 then '未审核' when 1 then '已审核' when 2 then '已收款' else '已结案' end)::varchar as ZWSM, y.*,
    coalesce(d.nXSDDID, 0) as nXSDDID
  from paYSZK01 y
  left join (select nSHDID, nXSDDID from smSHD union all select nSHDID, nXSDDID from smSHD01
    union all select nSHDID, nXSDDID from smSHD02) d on d.nSHDID = y.nSHDID and y.nSHDID <> 0;
\endif

-- Work orders by stage: approved and open (prGZD01), closed (prGZD02).
select to_regclass('prGZD01') is null as ac2_missing \gset
\if :ac2_missing
create view prGZD01 as select * from prGZD where nGZDZT = 1;
\endif
select to_regclass('prGZD02') is null as ac2_missing \gset
\if :ac2_missing
create view prGZD02 as select * from prGZD where nGZDZT = 2;
\endif

-- What the packing pages read of a packing record besides its own fields: its status nBZZT (0 entered, 20 passed by QA,
-- which the stock-in picker prSCBZforstCPJC takes), the QA date sQARQ, the recorder nSRYID, the kind sBZLB and a
-- fourth package sPKG_4.
alter table prSCBZ add column if not exists nBZZT int not null default 0;
alter table prSCBZ add column if not exists sQARQ varchar(200) not null default '';
alter table prSCBZ add column if not exists nSRYID int not null default 0;
alter table prSCBZ add column if not exists sBZLB varchar(200) not null default '';
alter table prSCBZ add column if not exists sPKG_4 varchar(200) not null default '';

-- Packing records with their work order's order, customer PO and customer and the product's short name: those of open
-- work orders (v_prSCBZ), of these the ones QA has passed (v_prSCBZ01), and those of closed work orders (v_prSCBZ02).
select to_regclass('v_prSCBZ_all') is null as ac2_missing \gset
\if :ac2_missing
create view v_prSCBZ_all as
  select b.*, coalesce(g.nDDID, 0) as nDDID, coalesce(g.sKHDH, '') as sKHDH, coalesce(g.sKHJC, '') as sKHJC,
    coalesce(c.sCPJC, '') as sCPJC, exists (select 1 from prGZD02 h where h.nGZDID = b.nGZDID) as bClosed
  from prSCBZ b left join prGZD g on g.nGZDID = b.nGZDID left join teCPDA c on c.sCPBH = b.sCPBH;
create view v_prSCBZ as select * from v_prSCBZ_all where not bClosed;
create view v_prSCBZ01 as select * from v_prSCBZ_all where not bClosed and nBZZT <> 0;
create view v_prSCBZ02 as select * from v_prSCBZ_all where bClosed;
\endif
