-- Sales reports (the launchers Report/xSOReport and WebForm/xSOReport1 and the reports they open): exchange rates,
-- the report views and procedures, seed orders 'SOD...' with their deliveries, and the page and menu rows (270-299).

-- The approved order and delivery tables and views of groups B and C, which load after this file until merged.
\ir 03_sales_D_borrowed.sql

-- Currencies (TB_Currency) with each one's value in HK$ (dlHL), by which the sales-amount reports convert.
create table TB_Currency (
  CurrencyCode varchar(20) primary key,
  Currency varchar(50) not null default '',
  dlHL numeric(18,6) not null default 1
);
insert into TB_Currency (CurrencyCode, Currency, dlHL) values
  ('HKD', '港币', 1), ('RMB', '人民币', 1.08), ('USD', '美元', 7.8), ('JPY', '日元', 0.05);

-- A product's unit cost: material and process cost lines of its latest approved quotation.
create view v_smCPDWCB as
  select distinct on (b.sCPBH) b.sCPBH,
    coalesce((select sum(q.dlYLCB) from smCPBJYLQD q where q.nCPBJID = b.nCPBJID), 0)
      + coalesce((select sum(g.dlJGF) from smCPBJGXQD g where g.nCPBJID = b.nCPBJID), 0) as dlDWCB
  from smCPBJ b where b.nCPBJZT = 1 order by b.sCPBH, b.dtBJRQ desc, b.nCPBJID desc;

-- Approved and closed delivery-note lines in one list.
create view v_smSHD_all as
  select nSHDID, sSHDBH, dtSHRQ, sKHBH, sKHJC, sSKBZ, nXSDDID, sNBDDBH, sKHDDBH, sCPBH, sCPJC, nSHSL, dlDGDJ, dlSHDJE, nSYDW
  from v_smSHD01
  union all select nSHDID, sSHDBH, dtSHRQ, sKHBH, sKHJC, sSKBZ, nXSDDID, sNBDDBH, sKHDDBH, sCPBH, sCPJC, nSHSL, dlDGDJ, dlSHDJE, nSYDW
  from v_smSHD02;

-- The order lines under the names of the old order schema, which the cancelled-orders export reads (CANCELFLAG 1 =
-- cancelled, nDDZT 3).
create view vb_saleorder as
  select o.sKHDDBH as CustomerPO, o.sNBDDBH as SaleOrderCode, o.sCPJC as ProductionName, o.sCPBH as ProductCode,
    o.nXSDDID as SaleOrderDetailID, o.dtJHRQ as RequestDate, o.nDGSL as Qty,
    (select max(d.dtSHRQ) from v_smSHD_all d where d.nXSDDID = o.nXSDDID) as ShipDate, o.nSHSL as ShipQty,
    o.nDDHH as SO_LINE, o.ZWSM as SaleOrderStatus, case when o.nDDZT = 3 then 1 else 0 end as CANCELFLAG,
    o.dtDDRQ as SaleDate, o.sKHBH as CustomerCode, o.sKHJC as CustomerName
  from v_smXSDD01 o;

-- The work orders made for a sales order line, as one comma-separated list (plpgsql: the work-order table prGZD
-- comes with the production module, loaded after this file).
create function funGetGZDBHLIST(p_xsddid int) returns text language plpgsql stable as $$
begin
  return (select coalesce(string_agg(rtrim(sGZDBH), ',' order by sGZDBH), '') from prGZD where nDDID = p_xsddid);
end $$;

-- Shipment analysis (出货资料分析): each delivery line of a customer (code prefix) in a delivery-date range and business
-- unit (0 = all) with its sales amount, unit cost (v_smCPDWCB), cost and profit.
create function sp_smSHZLFX(p_khbh text, p_from timestamp, p_to timestamp, p_fgsid int)
  returns table (nXH int, dtSHRQ timestamp, sSHDBH varchar, sCPBH varchar, sCPJC varchar, nSHSL int, dlXSJE numeric,
    dlDWCB numeric, dlCBJE numeric, dlLR numeric, sNBDDBH varchar, sKHBH varchar, sKHJC varchar, sSKBZ varchar)
  language sql stable as $$
  select 0, d.dtSHRQ, d.sSHDBH, d.sCPBH, d.sCPJC, d.nSHSL, d.dlSHDJE, coalesce(c.dlDWCB, 0), d.nSHSL * coalesce(c.dlDWCB, 0),
    d.dlSHDJE - d.nSHSL * coalesce(c.dlDWCB, 0), d.sNBDDBH, d.sKHBH, d.sKHJC, d.sSKBZ
  from v_smSHD_all d left join v_smCPDWCB c on c.sCPBH = d.sCPBH
  where d.sKHBH like p_khbh || '%' and d.dtSHRQ >= p_from and d.dtSHRQ <= p_to and (d.nSYDW = p_fgsid or p_fgsid = 0)
  order by d.sKHBH, d.dtSHRQ, d.sSHDBH $$;

-- Product profit analysis (产品利润分析): per customer (code prefix) and product, the orders placed in a date range
-- (cancelled ones left out) with quantity, cost at the unit cost, sales amount and profit.
create function sp_smCPLRFX(p_khbh text, p_from timestamp, p_to timestamp)
  returns table (nXH int, sCPBH varchar, sCPJC varchar, nDGSL int, dlCBJE numeric, dlXSJE numeric, dlLR numeric,
    sKHBH varchar, sKHJC varchar, sSKBZ varchar)
  language sql stable as $$
  select 0, o.sCPBH, max(o.sCPJC)::varchar, sum(o.nDGSL)::int, sum(o.nDGSL * coalesce(c.dlDWCB, 0)), sum(o.dlDDJE),
    sum(o.dlDDJE) - sum(o.nDGSL * coalesce(c.dlDWCB, 0)), o.sKHBH, max(o.sKHJC)::varchar, max(o.sSKBZ)::varchar
  from v_smXSDD01 o left join v_smCPDWCB c on c.sCPBH = o.sCPBH
  where o.nDDZT <> 3 and o.sKHBH like p_khbh || '%' and o.dtDDRQ >= p_from and o.dtDDRQ <= p_to
  group by o.sKHBH, o.sCPBH order by o.sKHBH, o.sCPBH $$;

-- Order amounts (订单金额报表): per order placed in a date range whose customer and order number match the patterns,
-- for a business unit (0 = all), the ordered and delivered amounts and what is left to deliver; cancelled orders left out.
create function sp_smXSDDJEBB(p_from timestamp, p_to timestamp, p_khbh text, p_nbddbh text, p_sydw int)
  returns table (sNBDDBH varchar, sKHDDBH varchar, sKHBH varchar, sKHJC varchar, dtDDRQ timestamp, sSKBZ varchar,
    dlDDJE numeric, dlSHJE numeric, dlWSHJE numeric)
  language sql stable as $$
  select o.sNBDDBH, max(o.sKHDDBH)::varchar, o.sKHBH, max(o.sKHJC)::varchar, min(o.dtDDRQ), max(o.sSKBZ)::varchar,
    sum(o.dlDDJE), sum(o.nSHSL * o.dlDGDJ), sum(o.dlDDJE) - sum(o.nSHSL * o.dlDGDJ)
  from v_smXSDD01 o
  where o.nDDZT <> 3 and o.dtDDRQ >= p_from and o.dtDDRQ <= p_to and o.sKHBH like p_khbh and o.sNBDDBH like p_nbddbh
    and (o.nSYDW = p_sydw or p_sydw = 0)
  group by o.sNBDDBH, o.sKHBH order by o.sNBDDBH $$;

-- Sales amount per order in HK$ and JP¥ for a customer (code prefix): type 0 the amounts of the orders due (纳期) in the
-- range, type 1 the amounts delivered in the range; each amount converted by TB_Currency from the customer's currency.
create function sp_DDXSJEBforFGS(p_khbh text, p_from timestamp, p_to timestamp, p_type int)
  returns table (sKHJC varchar, sNBDDBH varchar, AmountHK numeric, AmountJP numeric)
  language sql stable as $$
  select max(a.sKHJC)::varchar, a.sNBDDBH, round(sum(a.je * coalesce(r.dlHL, 1)), 2),
    round(sum(a.je * coalesce(r.dlHL, 1)) / (select dlHL from TB_Currency where CurrencyCode = 'JPY'), 2)
  from (select sKHJC, sNBDDBH, sSKBZ, dlDDJE as je from v_smXSDD01
        where p_type = 0 and nDDZT <> 3 and sKHBH like p_khbh || '%' and dtJHRQ >= p_from and dtJHRQ <= p_to
        union all select sKHJC, sNBDDBH, sSKBZ, dlSHDJE from v_smSHD_all
        where p_type = 1 and sKHBH like p_khbh || '%' and dtSHRQ >= p_from and dtSHRQ <= p_to) a
    left join TB_Currency r on r.CurrencyCode = a.sSKBZ
  group by a.sNBDDBH order by a.sNBDDBH $$;

-- Sales amount of every customer per product category (sCPLB): type 0 orders due in the range, type 1 deliveries in the
-- range; in the customer's currency and converted to HK$ and JP¥.
create function spTB_GetSaleAmountByGoodCustTypeForAllCustomer(p_from timestamp, p_to timestamp, p_type int)
  returns table (sKHBH varchar, sKHJC varchar, sCPLB varchar, sCPFLMC varchar, sSKBZ varchar, dlJE numeric,
    AmountHK numeric, AmountJP numeric)
  language sql stable as $$
  select a.sKHBH, max(a.sKHJC)::varchar, coalesce(p.sCPLB, '')::varchar, coalesce(max(f.sCPFLMC), '')::varchar, a.sSKBZ,
    sum(a.je), round(sum(a.je * coalesce(r.dlHL, 1)), 2),
    round(sum(a.je * coalesce(r.dlHL, 1)) / (select dlHL from TB_Currency where CurrencyCode = 'JPY'), 2)
  from (select sKHBH, sKHJC, sSKBZ, sCPBH, dlDDJE as je from v_smXSDD01
        where p_type = 0 and nDDZT <> 3 and dtJHRQ >= p_from and dtJHRQ <= p_to
        union all select sKHBH, sKHJC, sSKBZ, sCPBH, dlSHDJE from v_smSHD_all
        where p_type = 1 and dtSHRQ >= p_from and dtSHRQ <= p_to) a
    left join teCPDA p on p.sCPBH = a.sCPBH left join teCPFL f on f.sCPFLBH = p.sCPLB
    left join TB_Currency r on r.CurrencyCode = a.sSKBZ
  group by a.sKHBH, p.sCPLB, a.sSKBZ order by a.sKHBH, 3 $$;

-- The delivery lines of a customer (code prefix) in a delivery-date range with their amounts, converted into the
-- given currency ('' = none: the customer's own).
create function spTR_GetSaleAmount(p_khbh text, p_from timestamp, p_to timestamp, p_currency text)
  returns table (sKHBH varchar, sKHJC varchar, dtSHRQ timestamp, sSHDBH varchar, sNBDDBH varchar, sKHDDBH varchar,
    sCPBH varchar, sCPJC varchar, nSHSL int, dlDGDJ numeric, sSKBZ varchar, dlSHDJE numeric, sHSBZ varchar, dlHSJE numeric)
  language sql stable as $$
  select d.sKHBH, d.sKHJC, d.dtSHRQ, d.sSHDBH, d.sNBDDBH, d.sKHDDBH, d.sCPBH, d.sCPJC, d.nSHSL, d.dlDGDJ, d.sSKBZ, d.dlSHDJE,
    case when p_currency = '' then d.sSKBZ else p_currency end::varchar,
    case when p_currency = '' then d.dlSHDJE
      else round(d.dlSHDJE * coalesce(r.dlHL, 1) / (select t.dlHL from TB_Currency t where t.CurrencyCode = p_currency), 2) end
  from v_smSHD_all d left join TB_Currency r on r.CurrencyCode = d.sSKBZ
  where d.sKHBH like p_khbh || '%' and d.dtSHRQ >= p_from and d.dtSHRQ <= p_to
  order by d.sKHBH, d.dtSHRQ, d.sSHDBH $$;

-- Delivery performance per customer of the order lines due (纳期) in a date range, cancelled ones left out: lines,
-- quantities ordered and delivered, lines delivered in full by their due date and that share in percent.
create function spTR_SOSendStatistics(p_from timestamp, p_to timestamp)
  returns table (sKHBH varchar, sKHJC varchar, nDDHS int, nDGSL int, nSHSL int, nAQHS int, dlAQL numeric)
  language sql stable as $$
  select o.sKHBH, max(o.sKHJC)::varchar, count(*)::int, sum(o.nDGSL)::int, sum(o.nSHSL)::int,
    count(*) filter (where o.nSHSL >= o.nDGSL and (select max(d.dtSHRQ) from v_smSHD_all d where d.nXSDDID = o.nXSDDID) <= o.dtJHRQ)::int,
    round(100.0 * count(*) filter (where o.nSHSL >= o.nDGSL
      and (select max(d.dtSHRQ) from v_smSHD_all d where d.nXSDDID = o.nXSDDID) <= o.dtJHRQ) / count(*), 2)
  from v_smXSDD01 o
  where o.nDDZT <> 3 and o.dtJHRQ >= p_from and o.dtJHRQ <= p_to
  group by o.sKHBH order by o.sKHBH $$;

-- Seed: approved orders of March 2026 (keys from 9001, clear of the orders that approval brings over):
-- SOD0001 two lines of KH001, the first partly delivered and late, the second delivered in full; SOD0002 cancelled;
-- SOD0003 an advance order (先行订单) of KH003, 100 of it allocated to SOD0001; SOD0004 of unit 2 not delivered.
insert into smXSDD01 (nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH, nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ,
    nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW, sDDLB, sSHDZ) values
  (9001, 'SOD0001', 'PO-HD-01', date '2026-03-02', '销售甲', 'KH001', 1, 'CP0001', 100, 1.2, 120, date '2026-03-20', '', 1, 'admin', now(), 1, 1, '正式订单', '深圳市宝安区'),
  (9002, 'SOD0001', 'PO-HD-01', date '2026-03-02', '销售甲', 'KH001', 2, 'CP0002', 50, 2, 100, date '2026-03-25', '', 0, 'admin', now(), 1, 1, '正式订单', '深圳市宝安区'),
  (9003, 'SOD0002', 'PO-DM-07', date '2026-03-05', '销售甲', 'KH002', 1, 'CP0003', 200, 0.5, 100, date '2026-03-28', '客户取消', 0, 'admin', now(), 3, 1, '正式订单', '东莞市长安镇'),
  (9004, 'SOD0003', 'FC-YH-01', date '2026-03-06', '销售甲', 'KH003', 1, 'CP0001', 300, 1.5, 450, date '2026-04-30', '', 0, 'admin', now(), 1, 1, '先行订单', '香港九龙'),
  (9005, 'SOD0004', 'PO-DM-08', date '2026-03-08', '销售甲', 'KH002', 1, 'CP0002', 80, 3, 240, date '2026-03-18', '', 0, 'admin', now(), 1, 2, '正式订单', '东莞市长安镇');
insert into smSHD01 (nSHDID, sSHDBH, dtSHRQ, sKHBH, sSHDZ, nXSDDID, sCPBH, nSHSL, nSHDZT, sYHID, dtXTSJ, nSFYKFP, sYSFS) values
  (9001, 'SHD-SOD01', date '2026-03-10', 'KH001', '深圳市宝安区', 9001, 'CP0001', 40, 1, 'admin', now(), 17, '货车'),
  (9002, 'SHD-SOD02', date '2026-03-12', 'KH001', '深圳市宝安区', 9002, 'CP0002', 50, 1, 'admin', now(), 17, '货车');
insert into smSHD02 (nSHDID, sSHDBH, dtSHRQ, sKHBH, sSHDZ, nXSDDID, sCPBH, nSHSL, nSHDZT, sYHID, dtXTSJ, nSFYKFP, sYSFS) values
  (9003, 'SHD-SOD03', date '2026-03-15', 'KH001', '深圳市宝安区', 9001, 'CP0001', 20, 2, 'admin', now(), 17, '快递');
insert into smXXDDFPB (nXXDDFPBID, nZSDDID, nXXDDID, nFPSL, dtFPRQ) values (9001, 9001, 9004, 100, date '2026-03-09');
-- The sales reports (270-299): the two launchers on the menu, the reports they open by page code only.
insert into A_SystemOperate (SystemOperateID, SystemOperateCode, SystemOperateName, OperatePageCode) values
  (270, 'report_xsoreport', '销售报表', 'report_xsoreport'),
  (271, 'webform_xsoreport1', '销售金额报表', 'webform_xsoreport1'),
  (272, 'report_rptsoshiplist', '订单出货明细表', 'report_rptsoshiplist'),
  (273, 'report_rptcancelso', '取消订单一览表', 'report_rptcancelso'),
  (274, 'report_rptdelayso', '纳期未达成一览表', 'report_rptdelayso'),
  (275, 'report_rptshipmentdetail', '出货明细表', 'report_rptshipmentdetail'),
  (276, 'report_rptsmshzlfxtoexcel', '出货资料分析', 'report_rptsmshzlfxtoexcel'),
  (277, 'report_rptsmcplrfxtoexcel', '产品利润分析', 'report_rptsmcplrfxtoexcel'),
  (278, 'report_rptforecastsoinfo', '先行订单一览表', 'report_rptforecastsoinfo'),
  (279, 'report_rptsmxsddjebb', '订单金额报表', 'report_rptsmxsddjebb'),
  (280, 'report_rptgetsaleamountbygoodcusttype', '订单销售金额报表', 'report_rptgetsaleamountbygoodcusttype');

insert into A_MenuDictionary (MenuID, ModuleID, ParentMenuID, RootID, MenuLevel, MenuOrder, SystemOperateID, MenuName, OperatePage) values
  (270, 3, 0, 0, 1, 9, 0, '销售报表', ''),
  (271, 3, 270, 270, 2, 1, 270, '销售报表', '/Report/xSOReport.aspx'),
  (272, 3, 270, 270, 2, 2, 271, '销售金额报表', '/WebForm/xSOReport1.aspx');
