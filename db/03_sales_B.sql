-- Sales orders (group B): entry, approval, advance-order allocation, enquiry, write-offs and the order pickers.
-- smXSDD (03_sales.sql) holds every order line; nDDZT is its status: 0 entered, 1 approved (open), 23 written
-- off, 3 cancelled (advance orders). The approved lines are smXSDD01, which the pages read and update.

-- The approved order lines (核准后的订单); the write-off pages update their status through it.
create view smXSDD01 as select * from smXSDD where nDDZT <> 0;

-- Order lines moved to the history book (历史订单): the enquiry's last status and the pop-ups' second look;
-- no page of the program moves lines there.
create table smXSDD02 (like smXSDD including defaults);

-- An order line with its customer, product, shipped quantity (approved delivery notes) and status text (ZWSM).
create view v_smXSDD_all as
  select o.nXSDDID, o.sNBDDBH, o.sKHDDBH, o.dtDDRQ, o.sYWYBH, o.sKHBH, o.nDDHH, o.sCPBH, o.nDGSL, o.dlDGDJ, o.dlDDJE,
    o.dtJHRQ, o.sDDBZ, o.nBJDID, o.sYHID, o.dtXTSJ, o.nDDZT, o.nSYDW, o.sDDLB, o.sSHDZ,
    case o.nDDZT when 0 then '未审核' when 1 then '已审核' when 23 then '已核消' when 3 then '已取消' else '' end::varchar as ZWSM,
    coalesce(k.sKHJC, '') as sKHJC, coalesce(k.sKHMC, '') as sKHMC, coalesce(k.sSKBZ, '') as sSKBZ,
    coalesce(c.sCPJC, '') as sCPJC, coalesce(c.sCPMC, '') as sCPMC, coalesce(c.sCPDW, '') as sCPDW, coalesce(c.sSFHB, '') as sSFHB,
    coalesce((select sum(d.nSHSL) from smSHD d where d.nXSDDID = o.nXSDDID and d.nSHDZT <> 0), 0)::int as nSHSL
  from smXSDD o left join acKHDA k on k.sKHBH = o.sKHBH left join teCPDA c on c.sCPBH = o.sCPBH;

create view v_smXSDD as select * from v_smXSDD_all where nDDZT = 0;
create view v_smXSDD01 as select * from v_smXSDD_all where nDDZT <> 0;

create view v_smXSDD02 as
  select o.nXSDDID, o.sNBDDBH, o.sKHDDBH, o.dtDDRQ, o.sYWYBH, o.sKHBH, o.nDDHH, o.sCPBH, o.nDGSL, o.dlDGDJ, o.dlDDJE,
    o.dtJHRQ, o.sDDBZ, o.nBJDID, o.sYHID, o.dtXTSJ, o.nDDZT, o.nSYDW, o.sDDLB, o.sSHDZ, '历史'::varchar as ZWSM,
    coalesce(k.sKHJC, '') as sKHJC, coalesce(k.sKHMC, '') as sKHMC, coalesce(k.sSKBZ, '') as sSKBZ,
    coalesce(c.sCPJC, '') as sCPJC, coalesce(c.sCPMC, '') as sCPMC, coalesce(c.sCPDW, '') as sCPDW, coalesce(c.sSFHB, '') as sSFHB,
    coalesce((select sum(d.nSHSL) from smSHD d where d.nXSDDID = o.nXSDDID and d.nSHDZT <> 0), 0)::int as nSHSL
  from smXSDD02 o left join acKHDA k on k.sKHBH = o.sKHBH left join teCPDA c on c.sCPBH = o.sCPBH;

-- What the production module has planned (MPS, prDDPE) and put on work orders (prGZD) for an order line. Their
-- tables come with modules loaded after this one, so these look them up when called.
create function fn_smXSDD_MPSSL(p_id int) returns int language plpgsql stable as $$
begin
  return (select coalesce(sum(nPESL), 0) from prDDPE where nJHLB = 0 and nDDID = p_id);
end $$;

create function fn_smXSDD_GZDSL(p_id int) returns int language plpgsql stable as $$
begin
  return (select coalesce(sum(nSCSL), 0) from prGZD where nDDID = p_id);
end $$;

-- Approved advance orders (先行订单) for their write-off: the quantity allocated to product orders (nDYZSDDSL),
-- shipped, planned and on work orders, and the business unit's name.
create view v_smXSDD01_forXXDD as
  select v.nXSDDID, v.sNBDDBH, v.sKHDDBH, v.dtDDRQ, v.sKHBH, v.sKHJC, v.sDDLB, v.nDDHH, v.sCPBH, v.sCPJC, v.dtJHRQ, v.nDGSL,
    coalesce((select sum(f.nFPSL) from smXXDDFPB f where f.nXXDDID = v.nXSDDID), 0)::int as nDYZSDDSL,
    v.nSHSL, fn_smXSDD_MPSSL(v.nXSDDID) as nMPSSL, fn_smXSDD_GZDSL(v.nXSDDID) as nGZDSL, v.ZWSM,
    coalesce(a.CompanyName, '') as CompanyName, v.nDDZT, v.nSYDW
  from v_smXSDD01 v left join A_Companies a on a.CompanyID = v.nSYDW
  where v.sDDLB = '先行订单';

-- Approval (核准) of an entered order and its cancel: every line of the internal order number.
create function sp_smXSDD_Audit(p_nbddbh text, p_user text) returns int language sql as $$
  with done as (update smXSDD set nDDZT = 1 where sNBDDBH = p_nbddbh and nDDZT = 0 returning 1)
  select count(*)::int from done $$;

create function sp_smXSDD_UnAudit(p_nbddbh text, p_user text) returns int language sql as $$
  with done as (update smXSDD set nDDZT = 0 where sNBDDBH = p_nbddbh and nDDZT = 1 returning 1)
  select count(*)::int from done $$;

-- Write-off (核消) of the open lines of an approved order: one line (p_id), or the whole order (p_id 0).
create function sp_smXSDD01_OK(p_id int, p_nbddbh text) returns int language sql as $$
  with done as (update smXSDD set nDDZT = 23 where sNBDDBH = p_nbddbh and (p_id = 0 or nXSDDID = p_id) and nDDZT in (1, 25) returning 1)
  select count(*)::int from done $$;

-- Removes the allocation of an advance order (p_xxdd) to a product order (p_zsdd).
create function sp_smXXDDFPB_DeleteByXSDDID(p_xxdd int, p_zsdd int) returns int language sql as $$
  with done as (delete from smXXDDFPB where nXXDDID = p_xxdd and nZSDDID = p_zsdd returning 1)
  select count(*)::int from done $$;

-- Internal order numbers: XS, the date and a serial.
insert into syBMGZB (nGZBH, sBMDM, sBMMC, sBMQZ) values (5, 'smXSDD', '销售订单', 'XS');

-- The data dictionary of the order lines (order entry, record detail); salesmen are the users by name.
insert into DataDictionary (ParentName, ObjectType, ObjectName, ObjectDataType, ObjectCaptionCn, ObjectLength, ObjectDisplayWidth,
    ObjectIndex, IsKeyField, IsVisible, IsReadOnly, IsSearchField, ControlType, LookupTable, LookupViewField, LookupReturnField, LookupCondition, ModuleCode) values
  ('', 'table', 'smXSDD', '', '销售订单', 0, 0, 0, 0, 1, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'nXSDDID', 'int', '编号', 4, 60, 1, 1, 0, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'sNBDDBH', 'varchar', '订单编号', 20, 100, 2, 0, 1, 0, 1, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'sKHDDBH', 'varchar', '客户单号', 50, 100, 3, 0, 1, 0, 1, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'dtDDRQ', 'datetime', '订单日期', 10, 100, 4, 0, 1, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'sYWYBH', 'varchar', '业务员', 20, 100, 5, 0, 1, 0, 0, 1, 'A_Users', 'Name', 'Name', '', 'sm'),
  ('smXSDD', 'field', 'sKHBH', 'varchar', '客户编号', 20, 100, 6, 0, 1, 0, 1, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'nDDHH', 'int', '行号', 4, 60, 7, 0, 1, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'sCPBH', 'varchar', '成品编号', 20, 100, 8, 0, 1, 0, 1, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'nDGSL', 'int', '订购数量', 4, 60, 9, 0, 1, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'dlDGDJ', 'numeric', '单价', 18, 100, 10, 0, 1, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'dlDDJE', 'numeric', '金额', 18, 100, 11, 0, 1, 1, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'dtJHRQ', 'datetime', '交货日期', 10, 100, 12, 0, 1, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'sDDBZ', 'varchar', '备注', 200, 150, 13, 0, 1, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'nBJDID', 'int', '报价单', 4, 60, 14, 0, 0, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'sYHID', 'varchar', '建立人', 20, 60, 15, 0, 0, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'dtXTSJ', 'datetime', '建立时间', 10, 100, 16, 0, 0, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'nDDZT', 'int', '状态', 4, 60, 17, 0, 0, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'nSYDW', 'int', '事业单位', 4, 100, 18, 0, 1, 0, 0, 1, 'A_Companies', 'CompanyName', 'CompanyID', 'where CompanyID > 0', 'sm'),
  ('smXSDD', 'field', 'sDDLB', 'varchar', '订单类别', 20, 100, 19, 0, 1, 0, 0, 0, '', '', '', '', 'sm'),
  ('smXSDD', 'field', 'sSHDZ', 'varchar', '送货地址', 200, 150, 20, 0, 1, 0, 0, 0, '', '', '', '', 'sm');

-- Seed orders for the sales pages (delivery notes, invoices, production work from them):
-- XS2603010001 a normal order of 华电 (approved, two lines), XS2603020001 an advance order of 华电 (approved,
-- 200 of it allocated to the normal order's CP0001 line), XS2603050001 an entered order of 东明 waiting for approval,
-- XS2603060001 a second approved normal order of 华电's CP0001 that no advance order is allocated to yet.
insert into smXSDD (nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH, nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ,
    nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW, sDDLB, sSHDZ) values
  (1, 'XS2603010001', 'PO-HD-001', date '2026-03-01', '系统管理员', 'KH001', 1, 'CP0001', 1000, 1.2, 1200, date '2026-04-15', '',
    0, '1', now(), 1, 1, '正常订单', '深圳市宝安区'),
  (2, 'XS2603010001', 'PO-HD-001', date '2026-03-01', '系统管理员', 'KH001', 2, 'CP0002', 500, 2.5, 1250, date '2026-04-30', '',
    0, '1', now(), 1, 1, '正常订单', '深圳市宝安区'),
  (3, 'XS2603020001', 'FC-HD-001', date '2026-03-02', '系统管理员', 'KH001', 1, 'CP0001', 600, 1.2, 720, date '2026-05-31', '预测订单',
    0, '1', now(), 1, 1, '先行订单', '深圳市宝安区'),
  (4, 'XS2603050001', 'PO-DM-001', date '2026-03-05', '系统管理员', 'KH002', 1, 'CP0003', 300, 0.8, 240, date '2026-04-20', '',
    0, '1', now(), 0, 3, '正常订单', '东莞市长安镇'),
  (5, 'XS2603060001', 'PO-HD-002', date '2026-03-06', '系统管理员', 'KH001', 1, 'CP0001', 400, 1.2, 480, date '2026-05-15', '',
    0, '1', now(), 1, 1, '正常订单', '深圳市宝安区');
select setval(pg_get_serial_sequence('smxsdd', 'nxsddid'), 5);

insert into smXXDDFPB (nZSDDID, nXXDDID, nFPSL, dtFPRQ) values (1, 3, 200, date '2026-03-03');

-- The sales-order pages (220-249) under the group menu 销售订单 of the module 销售; the pop-ups of the enquiry
-- have their page rows only.
insert into A_SystemOperate (SystemOperateID, SystemOperateCode, SystemOperateName, OperatePageCode) values
  (220, 'webform_smxsddfrm01', '销售订单', 'webform_smxsddfrm01'),
  (221, 'webform_smxsddfrm03', '订单核准', 'webform_smxsddfrm03'),
  (222, 'webform_smxsddfrm04', '订单查询', 'webform_smxsddfrm04'),
  (223, 'webform_smxsddfrm08', '订单核消', 'webform_smxsddfrm08'),
  (224, 'webform_salesorderwriteoffpage', '先行订单核消', 'webform_salesorderwriteoffpage'),
  (225, 'webform_smxsddfrm07', '先行订单对应查询', 'webform_smxsddfrm07'),
  (226, 'dict_wfmddfpmx', '订单发票明细', 'dict_wfmddfpmx'),
  (227, 'dict_wfmddshmx', '订单送货明细', 'dict_wfmddshmx'),
  (228, 'dict_wfmddyszk', '应收帐款明细', 'dict_wfmddyszk'),
  (229, 'dict_wfmddxxdydata', '先行订单对应资料', 'dict_wfmddxxdydata');

insert into A_MenuDictionary (MenuID, ModuleID, ParentMenuID, RootID, MenuLevel, MenuOrder, SystemOperateID, MenuName, OperatePage) values
  (220, 3, 0, 0, 1, 3, 0, '销售订单', ''),
  (221, 3, 220, 220, 2, 1, 220, '销售订单', '/WebForm/smXSDDfrm01.aspx'),
  (222, 3, 220, 220, 2, 2, 221, '订单核准', '/WebForm/smXSDDfrm03.aspx'),
  (223, 3, 220, 220, 2, 3, 222, '订单查询', '/WebForm/smXSDDfrm04.aspx'),
  (224, 3, 220, 220, 2, 4, 223, '订单核消', '/WebForm/smXSDDfrm08.aspx'),
  (225, 3, 220, 220, 2, 5, 224, '先行订单核消', '/WebForm/SalesOrderWriteOffPage.aspx'),
  (226, 3, 220, 220, 2, 6, 225, '先行订单对应查询', '/WebForm/smXSDDfrm07.aspx');
