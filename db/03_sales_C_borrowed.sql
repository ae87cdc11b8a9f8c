-- Borrowed by group C (delivery notes, sales invoices) from group B (sales orders), so that group C's pages and seed
-- load and run on their own: the approved sales orders smXSDD01 and their view v_smXSDD01. The merge keeps one
-- definition of each. 03_sales_C.sql reads this file in before its views (this name sorts after it); the lines below
-- run only once, and not at all where group B's own definitions are already loaded.
select to_regclass('smxsdd01') is null as c_borrows_smxsdd01 \gset
\if :c_borrows_smxsdd01

-- Approved sales orders (销售订单 已核准): the lines of smXSDD once approved, with their ids; nDDZT 1 open, 23 written off.
create table smXSDD01 (like smXSDD including defaults, primary key (nXSDDID));

-- Approved order lines with customer and product names, the status as text (ZWSM) and the quantity on approved
-- and closed delivery notes (nSHSL).
create view v_smXSDD01 as
  select d.*,
    case d.nDDZT when 23 then '已核销' when 3 then '已取消' else '已核准' end as ZWSM,
    coalesce(k.sKHJC, '') as sKHJC, coalesce(k.sKHMC, '') as sKHMC, coalesce(k.sSKBZ, '') as sSKBZ,
    coalesce(c.sCPJC, '') as sCPJC, coalesce(c.sCPMC, '') as sCPMC, coalesce(c.sCPDW, '') as sCPDW, coalesce(c.sSFHB, '') as sSFHB,
    coalesce((select sum(s.nSHSL) from (select nXSDDID, nSHSL from smSHD01 union all select nXSDDID, nSHSL from smSHD02) s
      where s.nXSDDID = d.nXSDDID), 0)::int as nSHSL
  from smXSDD01 d left join acKHDA k on k.sKHBH = d.sKHBH left join teCPDA c on c.sCPBH = d.sCPBH;

\endif
