-- Objects of the production team that the outsourcing pages reach and that are not in yet (the merge keeps one
-- definition of each):
-- * v_prBLD01, the approved workshop preparation notes, and the prBLD columns it shows: the preparation-note report
--   (IssueNoteReport, also under the name rptBLD.aspx) that the outsourcing approval and query pages print through
--   reads it.

alter table prBLD
  add column if not exists dtBLRQ timestamp,
  add column if not exists sBLBZ text not null default '',
  add column if not exists sYLBH varchar(200) not null default '',
  add column if not exists dlBLSL numeric(18,4) not null default 0,
  add column if not exists sBLDW varchar(200) not null default '',
  add column if not exists dlYLSL numeric(18,4) not null default 0,
  add column if not exists nBLDZT int not null default 0,
  add column if not exists sYHID varchar(200) not null default '',
  add column if not exists dtXTSJ timestamp;

create view v_prBLD01 as
  select b.*, coalesce(g.sGZDBH, '') as sGZDBH, coalesce(y.sYLJC, '') as sYLJC, coalesce(y.sZZCS, '') as sZZCS,
    coalesce(y.sSFHB, '') as sSFHB, coalesce(y.sKCDW, '') as sKCDW
  from prBLD b left join prGZD g on g.nGZDID = b.nGZDID left join teYLDA y on y.sYLBH = b.sYLBH
  where b.nBLDZT = 1;
