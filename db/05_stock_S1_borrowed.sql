-- Objects of other groups that the pages of group S1 call and that are not in main (the merge keeps one definition of
-- each): the procedures that list a work order's material lines (production, group PR1's material lists prTLD), a
-- preparation note's lines (production, group PR2's notes prBLD) and a BOM line's substitutes (engineering) for the
-- issue to production. They read tables that 06_production.sql and the production groups create after this file:
-- a PL/pgSQL body binds when it runs. The borrowed objects that need those tables themselves are in
-- 06_stock_S1_borrowed.sql.

-- The material lines of an approved work order to issue against (UCprTLDforLY): those of one process (p_gx, '' every
-- one), each BOM material picked for substitution (p_yylbh, a comma-ended list) replaced by its substitute (p_dylbh, the
-- list in the same order) in the quantity its substitute usage gives. Per line: the quantity to prepare, what has been
-- issued of that material on the line and what is left, the stock in the main raw material stores, and in the
-- production department's (p_scbm) over-requirement store: its stock less the issues from it not yet posted, and those
-- issues (预约); the unit, material clerk and the raw material's category ('' for a line that is no raw material).
create function sp_prTLD_LLXX(p_gzd int, p_yylbh text, p_dylbh text, p_scbm text, p_gx text)
  returns table (nTLDID int, sYLBH varchar, sYCLBH varchar, sYLJC varchar, sYLGG varchar, dlBLSL numeric, dlYLSL numeric,
    dlWLSL numeric, dlZCKC numeric, dlBMKC numeric, dlBMYY numeric, sGXBH varchar, sGXMC varchar, sKCDW varchar,
    sWLYMC varchar, sYLLB varchar)
  language plpgsql stable as $$
#variable_conflict use_column
declare
  bm varchar := coalesce((select h.sHCBH from stHCDA h where h.nHCLB = 2 and h.sSSBMBH = p_scbm order by h.nHCDAID limit 1), '');
begin
  return query
  with lines as (
    select t.nTLDID, t.sYLBH, t.sGXBH, t.dlBLSL, t.dlBZYL, t.nBOMLJID, g.nBOMZDID,
      (select x.d from unnest(string_to_array(p_yylbh, ','), string_to_array(p_dylbh, ',')) with ordinality x (y, d, i)
        where x.y = t.sYLBH and x.d <> '' order by x.i desc limit 1) as sDYLBH
    from prTLD t join prGZD g on g.nGZDID = t.nGZDID
    where t.nGZDID = p_gzd and (p_gx = '' or t.sGXBH = p_gx)),
  picked as (
    select l.nTLDID, l.sYLBH, l.sGXBH, coalesce(l.sDYLBH, l.sYLBH)::varchar as sYCLBH,
      case when l.sDYLBH is null then l.dlBLSL
        else coalesce((select round(l.dlBLSL * s.dlDWYL / l.dlBZYL, 4) from teYLDY s where s.nBOMZDID = l.nBOMZDID
          and s.nBOMLJID = l.nBOMLJID and s.sYYLBH = l.sYLBH and s.sDYLBH = l.sDYLBH and s.dlDWYL > 0 and l.dlBZYL > 0
          order by s.nYLDYID limit 1), l.dlBLSL) end as dlBLSL
    from lines l)
  select p.nTLDID, p.sYLBH, p.sYCLBH, coalesce(y.sYLJC, c.sCPJC, '')::varchar, coalesce(y.sYLGG, c.sCPGG, '')::varchar,
    p.dlBLSL, f.dlYLSL, greatest(p.dlBLSL - f.dlYLSL, 0),
    coalesce((select sum(k.dlKCSL) from stYCLKC k join stHCDA h on h.sHCBH = k.sHCBH and h.nHCLB = 1 where k.sYCLBH = p.sYCLBH), 0),
    coalesce((select sum(k.dlKCSL) from stYCLKC k where k.sYCLBH = p.sYCLBH and k.sHCBH = bm), 0) - r.dlBMYY, r.dlBMYY,
    p.sGXBH, coalesce(e.sGCMC, '')::varchar, coalesce(y.sKCDW, c.sKCDW, '')::varchar, coalesce(y.sWLYMC, '')::varchar,
    coalesce(y.sYLLB, '')::varchar
  from picked p
  cross join lateral (select coalesce(sum(i.dlYLSL), 0) as dlYLSL from stYCLLY i
    where i.nLYLB = 1 and i.nTLDID = p.nTLDID and i.sYCLBH = p.sYCLBH) f
  cross join lateral (select coalesce(sum(i.dlYLSL), 0) as dlBMYY from stYCLLY i
    where i.nYCLLYZT = 0 and i.sHCBH = bm and i.sYCLBH = p.sYCLBH) r
  left join v_teYLDA y on y.sYLBH = p.sYCLBH left join teCPDA c on c.sCPBH = p.sYCLBH left join teGCZL e on e.sGCBH = p.sGXBH
  order by p.sGXBH, p.sYLBH, p.nTLDID;
end $$;

-- The lines of an approved preparation note to issue against (UCprBLDforLY): per line the quantity to prepare, what has
-- been issued on it (issues of kind 2) and what is left, the stock in the main raw material stores and in the note's
-- department's over-requirement store (less its issues not yet posted) and those issues, unit, clerk and category.
create function sp_prBLD_LLXX(p_sBLDBH text)
  returns table (nBLDID int, sYCLBH varchar, sYLJC varchar, sYLGG varchar, dlBLSL numeric, dlYLSL numeric, dlWLSL numeric,
    dlZCKC numeric, dlBMKC numeric, dlBMYY numeric, sBLDW varchar, sWLYMC varchar, sYLLB varchar)
  language plpgsql stable as $$
#variable_conflict use_column
begin
  return query
  select b.nBLDID, b.sYLBH, coalesce(y.sYLJC, '')::varchar, coalesce(y.sYLGG, '')::varchar, b.dlBLSL, f.dlYLSL,
    greatest(b.dlBLSL - f.dlYLSL, 0),
    coalesce((select sum(k.dlKCSL) from stYCLKC k join stHCDA h on h.sHCBH = k.sHCBH and h.nHCLB = 1 where k.sYCLBH = b.sYLBH), 0),
    coalesce((select sum(k.dlKCSL) from stYCLKC k where k.sYCLBH = b.sYLBH and k.sHCBH = m.bm), 0) - r.dlBMYY, r.dlBMYY,
    b.sBLDW, coalesce(y.sWLYMC, '')::varchar, coalesce(y.sYLLB, '')::varchar
  from prBLD b
  cross join lateral (select coalesce((select h.sHCBH from stHCDA h where h.nHCLB = 2 and h.sSSBMBH = b.sBLBM
    order by h.nHCDAID limit 1), '') as bm) m
  cross join lateral (select coalesce(sum(i.dlYLSL), 0) as dlYLSL from stYCLLY i where i.nLYLB = 2 and i.nTLDID = b.nBLDID) f
  cross join lateral (select coalesce(sum(i.dlYLSL), 0) as dlBMYY from stYCLLY i
    where i.nYCLLYZT = 0 and i.sHCBH = m.bm and i.sYCLBH = b.sYLBH) r
  left join v_teYLDA y on y.sYLBH = b.sYLBH
  where b.sBLDBH = p_sBLDBH and b.nBLDZT = 1
  order by b.sYLBH, b.nBLDID;
end $$;

-- The substitutes of a material in a BOM (BomProcessGridControl, for a work order of that BOM and a production
-- department): per substitute its usage, the quantity the work order needs of it, its stock in the main raw material
-- stores and in the department's over-requirement store, and the note on it.
create function sp_teBOMLJDYXX(p_gzd int, p_bom int, p_ylbh text, p_scbm text)
  returns table (sDYLBH varchar, sYLJC varchar, sYLGG varchar, dlDWYL numeric, dlXQSL numeric, dlZCKC numeric,
    dlBMKC numeric, sDYBZ text)
  language plpgsql stable as $$
#variable_conflict use_column
declare
  qty int := coalesce((select g.nSCSL from prGZD g where g.nGZDID = p_gzd), 0);
  bm varchar := coalesce((select h.sHCBH from stHCDA h where h.nHCLB = 2 and h.sSSBMBH = p_scbm order by h.nHCDAID limit 1), '');
begin
  return query
  select s.sDYLBH, coalesce(y.sYLJC, '')::varchar, coalesce(y.sYLGG, '')::varchar, s.dlDWYL, round(s.dlDWYL * qty, 4),
    coalesce((select sum(k.dlKCSL) from stYCLKC k join stHCDA h on h.sHCBH = k.sHCBH and h.nHCLB = 1 where k.sYCLBH = s.sDYLBH), 0),
    coalesce((select sum(k.dlKCSL) from stYCLKC k where k.sYCLBH = s.sDYLBH and k.sHCBH = bm), 0), s.sDYBZ
  from teYLDY s left join v_teYLDA y on y.sYLBH = s.sDYLBH
  where s.nBOMZDID = p_bom and s.sYYLBH = p_ylbh
  order by s.sDYLBH, s.nYLDYID;
end $$;
