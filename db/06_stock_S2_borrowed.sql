-- Objects of the production groups that the finished goods receipt of group S2 reads and that are not in yet, with
-- the seed it tries them on. This file loads after 06_production.sql, which creates the tables it extends (prGZD,
-- prSCBZ); each part is skipped when its first object is already there (the owner's definition), as the production
-- groups' own borrowed files do, so that the merge keeps one definition.

-- Work orders by status nGZDZT: 0 entered, 1 approved (prGZD01, open), 2 written off (prGZD02, closed).
select to_regclass('prgzd01') is null as s2_gzd \gset
\if :s2_gzd
create view prGZD01 as select * from prGZD where nGZDZT = 1;
create view prGZD02 as select * from prGZD where nGZDZT = 2;
\endif

-- Packing records: nBZZT the QA status (20: checked, which the finished goods receipt's picker takes), nSRYID the
-- entering terminal, sQARQ the QA date, sBZLB the kind of packing, sPKG_4 a fourth packing note.
select not exists (select 1 from information_schema.columns where table_name = 'prscbz' and column_name = 'nbzzt') as s2_bz \gset
\if :s2_bz
alter table prSCBZ
  add column nBZZT int not null default 0,
  add column nSRYID int not null default 0,
  add column sQARQ varchar(200) not null default '',
  add column sBZLB varchar(200) not null default '',
  add column sPKG_4 varchar(200) not null default '';
\endif

-- Packing records with their work order's sales order line, customer order and customer, the product and the status
-- as text: those of open work orders (v_prSCBZ; the QA-checked ones v_prSCBZ01) and of closed ones (v_prSCBZ02).
select to_regclass('v_prscbz01') is null as s2_scbz \gset
\if :s2_scbz
create view v_prSCBZ_all as
  select b.*, coalesce(g.nDDID, 0) as nDDID, coalesce(g.sKHDH, '') as sKHDH,
    coalesce(nullif(g.sKHJC, ''), (select k.sKHJC from smXSDD o join acKHDA k on k.sKHBH = o.sKHBH where o.nXSDDID = g.nDDID), '') as sKHJC,
    coalesce(c.sCPJC, '') as sCPJC,
    case when h.nGZDID is not null then '已完成' when b.nBZZT = 20 then '已检验' else '未检验' end::varchar as ZWSM,
    h.nGZDID is not null as bClosed
  from prSCBZ b left join prGZD g on g.nGZDID = b.nGZDID left join teCPDA c on c.sCPBH = b.sCPBH
  left join prGZD02 h on h.nGZDID = b.nGZDID;
create view v_prSCBZ as select * from v_prSCBZ_all where not bClosed;
create view v_prSCBZ01 as select * from v_prSCBZ_all where not bClosed and nBZZT = 20;
create view v_prSCBZ02 as select * from v_prSCBZ_all where bClosed;
\endif

-- Seed: an approved work order of this group's own sales order line (CP0002), two QA-checked packing records of it
-- and one not yet checked.
insert into prGZD (sGZDBH, nBOMZDID, nGZDZT, nSCSL, nSYDW, sCPBH, sDDBH, sDW, sKHJC, dtSCRQ, dtXTSJ, dtZDRQ, nDDID, nDDLB,
    sKHDH, sSCBM, sYHID, sZDRY)
  select 'S2GZ0001', 0, 1, 200, 1, sCPBH, sNBDDBH, 'PCS', '', '2026-02-10', '2026-02-09', '2026-02-09', nXSDDID, 0, sKHDDBH,
    'WH01', '1', '系统管理员'
  from smXSDD where sNBDDBH = 'S2XS0001' and sCPBH = 'CP0002';
insert into prSCBZ (nGZDID, sGZDH, sDDBH, sCPBH, sCPDW, nBZSL, nBZXS, nDXSL, dtBZRQ, sBZBZ, sBZRY, sBZXX, sQARY, sQARQ, nBZZT,
    sYHID, dtXTSJ)
  select g.nGZDID, g.sGZDBH, g.sDDBH, g.sCPBH, 'PCS', n.qty, n.boxes, 20, n.day, '', '包装甲', '纸箱', n.qa, n.qaday, n.status,
    '1', n.day
  from prGZD g, (values (40, 2, timestamp '2026-02-18', '品检乙', '02/18/2026', 20),
                        (30, 2, timestamp '2026-02-19', '品检乙', '02/19/2026', 20),
                        (20, 1, timestamp '2026-02-19', '', '', 0)) n (qty, boxes, day, qa, qaday, status)
  where g.sGZDBH = 'S2GZ0001';
