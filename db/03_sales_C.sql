-- Sales, group C: delivery notes (送货单) and sales invoices (销售发票). A note or an invoice is entered as draft lines
-- (smSHD, smXSFP); approval moves its lines with their ids to the approved table (smSHD01, smXSFP01) and cancelling the
-- approval moves them back; the closed tables (smSHD02, smXSFP02) keep what the enquiries still show.

-- Approved delivery note lines: nSHDZT 1; nSFYKFP the invoicing state: 17 to be invoiced, 7 invoiced in part,
-- 8 invoiced, 23 invoice status written off.
create table smSHD01 (like smSHD including defaults, primary key (nSHDID));
-- Closed delivery note lines.
create table smSHD02 (like smSHD including defaults, primary key (nSHDID));
-- Approved sales invoice lines: nFPZT 1.
create table smXSFP01 (like smXSFP including defaults, primary key (nXSFPID));
-- Closed sales invoice lines.
create table smXSFP02 (like smXSFP including defaults, primary key (nXSFPID));

-- Group B's approved orders, where they are not loaded yet (see that file).
\ir 03_sales_C_borrowed.sql

-- Delivery allocations (送货配额): the quantity nPESL of order line nDDID on each delivery note line, draft, approved or
-- closed, so that what is already on a note is not offered again.
create view smSHDPE as
  select nSHDID, nXSDDID as nDDID, nSHSL as nPESL from smSHD
  union all select nSHDID, nXSDDID, nSHSL from smSHD01
  union all select nSHDID, nXSDDID, nSHSL from smSHD02;

-- Every invoice line, draft, approved or closed (sSource its table).
create view v_smXSFP_lines as
  select 'smXSFP' as sSource, nXSFPID, sFPBH, nSHDID, nSHDSL from smXSFP
  union all select 'smXSFP01', nXSFPID, sFPBH, nSHDID, nSHDSL from smXSFP01
  union all select 'smXSFP02', nXSFPID, sFPBH, nSHDID, nSHDSL from smXSFP02;

-- Delivery note lines of the three tables (sSource) with customer, product and order: internal and customer order
-- numbers, unit price, amount (dlSHDJE), due date, business unit (nSYDW); the note status (ZWSM), the invoicing state
-- (FPZWSM) as text and the quantity on invoices (nFPSL).
create view v_smSHD_all as
  select s.*,
    coalesce(k.sKHJC, '') as sKHJC, coalesce(k.sKHMC, '') as sKHMC, coalesce(k.sSKBZ, '') as sSKBZ,
    coalesce(c.sCPJC, '') as sCPJC, coalesce(c.sCPMC, '') as sCPMC, coalesce(c.sCPDW, '') as sCPDW, coalesce(c.sSFHB, '') as sSFHB,
    coalesce(d.sNBDDBH, '') as sNBDDBH, coalesce(d.sKHDDBH, '') as sKHDDBH, coalesce(d.dlDGDJ, 0) as dlDGDJ,
    s.nSHSL * coalesce(d.dlDGDJ, 0) as dlSHDJE, d.dtJHRQ, coalesce(d.nSYDW, 0) as nSYDW,
    case s.sSource when 'smSHD' then '未核准' when 'smSHD01' then '已核准' else '已结案' end as ZWSM,
    case s.nSFYKFP when 17 then '未开票' when 7 then '部分开票' when 8 then '已开票' when 23 then '已核销' else '' end as FPZWSM,
    coalesce((select sum(f.nSHDSL) from v_smXSFP_lines f where f.nSHDID = s.nSHDID), 0)::int as nFPSL
  from (select 'smSHD' as sSource, * from smSHD union all select 'smSHD01', * from smSHD01 union all select 'smSHD02', * from smSHD02) s
  left join acKHDA k on k.sKHBH = s.sKHBH left join teCPDA c on c.sCPBH = s.sCPBH left join smXSDD01 d on d.nXSDDID = s.nXSDDID;
create view v_smSHD as select * from v_smSHD_all where sSource = 'smSHD';
create view v_smSHD01 as select * from v_smSHD_all where sSource = 'smSHD01';
create view v_smSHD02 as select * from v_smSHD_all where sSource = 'smSHD02';

-- Invoice lines of the three tables with their delivery note line (number, date, product, order, packing), the
-- customer's short name and the invoice status as text (ZWSM).
create view v_smXSFP_all as
  select f.*,
    coalesce(s.sSHDBH, '') as sSHDBH, s.dtSHRQ, coalesce(s.sCPBH, '') as sCPBH, coalesce(s.sCPJC, '') as sCPJC,
    coalesce(s.sCPMC, '') as sCPMC, coalesce(s.sCPDW, '') as sCPDW, coalesce(s.nXSDDID, 0) as nXSDDID,
    coalesce(s.sNBDDBH, '') as sNBDDBH, coalesce(s.nBZXS, 0) as nBZXS, coalesce(s.dlBZDXZL, 0) as dlBZDXZL,
    coalesce(s.dlBZJZ, 0) as dlBZJZ, coalesce(s.dlBZZL, 0) as dlBZZL, coalesce(s.sBZXX, '') as sBZXX, coalesce(s.sBZXH, '') as sBZXH,
    coalesce(s.nSYDW, 0) as nSYDW, coalesce(k.sKHJC, '') as sKHJC,
    case f.sSource when 'smXSFP' then '未核准' when 'smXSFP01' then '已核准' else '已结案' end as ZWSM
  from (select 'smXSFP' as sSource, * from smXSFP union all select 'smXSFP01', * from smXSFP01 union all select 'smXSFP02', * from smXSFP02) f
  left join v_smSHD_all s on s.nSHDID = f.nSHDID left join acKHDA k on k.sKHBH = f.sKHBH;
create view v_smXSFP as select * from v_smXSFP_all where sSource = 'smXSFP';
create view v_smXSFP01 as select * from v_smXSFP_all where sSource = 'smXSFP01';
create view v_smXSFP02 as select * from v_smXSFP_all where sSource = 'smXSFP02';

-- A delivery note line or an invoice line entered without a number starts a new note or invoice: it is numbered
-- SH (FP) + the date (YYMMDD) + the next serial of 4 digits of that day; the page reads the number back for the next lines.
create function smSHD_Number() returns trigger language plpgsql as $$
declare p text := 'SH' || to_char(now(), 'YYMMDD');
begin
  if coalesce(new.sSHDBH, '') = '' then
    new.sSHDBH := p || lpad((select coalesce(max(substr(sSHDBH, 9)::int), 0) + 1
      from (select sSHDBH from smSHD union all select sSHDBH from smSHD01 union all select sSHDBH from smSHD02) n
      where sSHDBH ~ ('^' || p || '[0-9]{4}$'))::text, 4, '0');
  end if;
  return new;
end $$;
create trigger smSHD_Number before insert on smSHD for each row execute function smSHD_Number();
create function smXSFP_Number() returns trigger language plpgsql as $$
declare p text := 'FP' || to_char(now(), 'YYMMDD');
begin
  if coalesce(new.sFPBH, '') = '' then
    new.sFPBH := p || lpad((select coalesce(max(substr(sFPBH, 9)::int), 0) + 1 from v_smXSFP_lines
      where sFPBH ~ ('^' || p || '[0-9]{4}$'))::text, 4, '0');
  end if;
  return new;
end $$;
create trigger smXSFP_Number before insert on smXSFP for each row execute function smXSFP_Number();

-- Delivery note approval (送货单核准, smSHDfrm02): the note's draft lines become approved lines to be invoiced.
create function sp_smSHD_Audit(p_sSHDBH text, p_sYHID text) returns void language sql as $$
  with moved as (delete from smSHD where sSHDBH = p_sSHDBH returning *)
  insert into smSHD01 select * from moved;
  update smSHD01 set nSHDZT = 1, nSFYKFP = 17 where sSHDBH = p_sSHDBH and nSHDZT = 0;
$$;

-- Cancelling it: the note's approved lines that are still to be invoiced and on no invoice go back to the drafts.
create function sp_smSHD_UnAudit(p_sSHDBH text, p_sYHID text) returns void language sql as $$
  with moved as (delete from smSHD01 s where s.sSHDBH = p_sSHDBH and s.nSHDZT = 1 and s.nSFYKFP = 17
      and not exists (select 1 from v_smXSFP_lines f where f.nSHDID = s.nSHDID) returning *)
  insert into smSHD select * from moved;
  update smSHD set nSHDZT = 0, nSFYKFP = 0 where sSHDBH = p_sSHDBH;
$$;

-- The invoicing state of the approved delivery lines of an invoice from their approved and closed invoice lines:
-- 8 all invoiced, 7 in part, 17 none. Lines written off (23) keep their state.
create function smSHD01_SetFPZT(p_sFPBH text) returns void language sql as $$
  update smSHD01 s set nSFYKFP = case when a.nFPSL >= s.nSHSL then 8 when a.nFPSL > 0 then 7 else 17 end
  from (select l.nSHDID, (select coalesce(sum(x.nSHDSL), 0) from v_smXSFP_lines x where x.nSHDID = l.nSHDID and x.sSource <> 'smXSFP') as nFPSL
        from v_smXSFP_lines l where l.sFPBH = p_sFPBH) a
  where s.nSHDID = a.nSHDID and s.nSFYKFP in (17, 7, 8);
$$;

-- Sales invoice approval (SalesInvoiceAuditPage): the invoice's draft lines become approved (nFPZT 1) and mark their
-- delivery lines invoiced.
create function sp_smXSFP_Audit(p_sFPBH text, p_sYHID text) returns void language sql as $$
  with moved as (delete from smXSFP where sFPBH = p_sFPBH returning *)
  insert into smXSFP01 select * from moved;
  update smXSFP01 set nFPZT = 1 where sFPBH = p_sFPBH and nFPZT = 0;
  select smSHD01_SetFPZT(p_sFPBH);
$$;

-- Cancelling it: the invoice's approved lines (nFPZT 1, not yet taken further) go back to the drafts.
create function sp_smXSFP_UnAudit(p_sFPBH text, p_sYHID text) returns void language sql as $$
  with moved as (delete from smXSFP01 where sFPBH = p_sFPBH and nFPZT = 1 returning *)
  insert into smXSFP select * from moved;
  update smXSFP set nFPZT = 0 where sFPBH = p_sFPBH;
  select smSHD01_SetFPZT(p_sFPBH);
$$;

-- The data dictionary of the tables the note and invoice pages edit through WebTools.
insert into DataDictionary (ParentName, ObjectType, ObjectName, ObjectDataType, ObjectCaptionCn, ObjectLength, ObjectDisplayWidth,
    ObjectIndex, IsKeyField, IsVisible, IsReadOnly, IsSearchField, ControlType, LookupTable, LookupViewField, LookupReturnField, ModuleCode) values
  ('', 'table', 'smSHD', '', '送货单', 0, 0, 0, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'nSHDID', 'int', '编号', 4, 60, 1, 1, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'sSHDBH', 'varchar', '送货单号', 20, 100, 2, 0, 1, 0, 1, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'dtSHRQ', 'datetime', '送货日期', 10, 100, 3, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'sKHBH', 'varchar', '客户编号', 20, 100, 4, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'sSHDZ', 'varchar', '送货地址', 200, 150, 5, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'nXSDDID', 'int', '订单编号', 4, 60, 6, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'sCPBH', 'varchar', '成品编号', 20, 100, 7, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'nSHSL', 'int', '送货数量', 4, 60, 8, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'dlBZDXZL', 'numeric', '单只重量', 18, 60, 9, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'nBZXS', 'int', '箱数', 4, 60, 10, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'dlBZJZ', 'numeric', '净重', 18, 60, 11, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'dlBZZL', 'numeric', '毛重', 18, 60, 12, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'sBZXX', 'varchar', '箱型', 20, 100, 13, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'sBZXH', 'varchar', '箱号', 20, 100, 14, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'nSHDZT', 'int', '状态', 4, 60, 15, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'sYHID', 'varchar', '建立人', 20, 60, 16, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'dtXTSJ', 'datetime', '建立时间', 10, 100, 17, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'nSFYKFP', 'int', '开票状态', 4, 60, 18, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD', 'field', 'sYSFS', 'varchar', '运输方式', 20, 100, 19, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('', 'table', 'smSHD01', '', '送货单(已核准)', 0, 0, 0, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'nSHDID', 'int', '编号', 4, 60, 1, 1, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'sSHDBH', 'varchar', '送货单号', 20, 100, 2, 0, 1, 0, 1, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'dtSHRQ', 'datetime', '送货日期', 10, 100, 3, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'sKHBH', 'varchar', '客户编号', 20, 100, 4, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'sSHDZ', 'varchar', '送货地址', 200, 150, 5, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'nXSDDID', 'int', '订单编号', 4, 60, 6, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'sCPBH', 'varchar', '成品编号', 20, 100, 7, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'nSHSL', 'int', '送货数量', 4, 60, 8, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'dlBZDXZL', 'numeric', '单只重量', 18, 60, 9, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'nBZXS', 'int', '箱数', 4, 60, 10, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'dlBZJZ', 'numeric', '净重', 18, 60, 11, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'dlBZZL', 'numeric', '毛重', 18, 60, 12, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'sBZXX', 'varchar', '箱型', 20, 100, 13, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'sBZXH', 'varchar', '箱号', 20, 100, 14, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'nSHDZT', 'int', '状态', 4, 60, 15, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'sYHID', 'varchar', '建立人', 20, 60, 16, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'dtXTSJ', 'datetime', '建立时间', 10, 100, 17, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'nSFYKFP', 'int', '开票状态', 4, 60, 18, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smSHD01', 'field', 'sYSFS', 'varchar', '运输方式', 20, 100, 19, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('', 'table', 'smXSFP', '', '销售发票', 0, 0, 0, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'nXSFPID', 'int', '编号', 4, 60, 1, 1, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sFPBH', 'varchar', '发票号', 20, 100, 2, 0, 1, 0, 1, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'dtFPRQ', 'datetime', '发票日期', 10, 100, 3, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sKHBH', 'varchar', '客户编号', 20, 100, 4, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sKHMC', 'varchar', '客户名称', 200, 150, 5, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sFPLXR', 'varchar', '发票联系人', 50, 100, 6, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sKHFPDZ', 'varchar', '发票地址', 200, 150, 7, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sKHSHDZ', 'varchar', '送货地址', 200, 150, 8, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sKHDH', 'varchar', '客户单号', 20, 100, 9, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'nSHDID', 'int', '送货单编号', 4, 60, 10, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'nSHDSL', 'int', '发票数量', 4, 60, 11, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'dlFPDJ', 'numeric', '单价', 18, 60, 12, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'dlFPJE', 'numeric', '金额', 18, 60, 13, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'dtJHRQ', 'datetime', '交货日期', 10, 100, 14, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sLoading', 'varchar', '装货港', 50, 100, 15, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sDischarge', 'varchar', '卸货港', 50, 100, 16, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sVessel', 'varchar', '船名', 50, 100, 17, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sSailing', 'varchar', '开航日期', 50, 100, 18, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sBZ', 'varchar', '币种', 20, 60, 19, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sFPBZ', 'varchar', '备注', 200, 150, 20, 0, 1, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'nFPZT', 'int', '状态', 4, 60, 21, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'sYHID', 'varchar', '建立人', 20, 60, 22, 0, 0, 0, 0, 0, '', '', '', 'sm'),
  ('smXSFP', 'field', 'dtXTSJ', 'datetime', '建立时间', 10, 100, 23, 0, 0, 0, 0, 0, '', '', '', 'sm');

-- The delivery note and invoice pages (250-269) under the module 销售; the printouts are opened by the invoice pages.
insert into A_SystemOperate (SystemOperateID, SystemOperateCode, SystemOperateName, OperatePageCode) values
  (250, 'webform_smshdfrm01', '送货单', 'webform_smshdfrm01'),
  (251, 'webform_smshdfrm02', '送货单核准', 'webform_smshdfrm02'),
  (252, 'webform_deliverynotesearchpage', '送货单查询', 'webform_deliverynotesearchpage'),
  (253, 'webform_deliverynoteeditpage', '送货单修改', 'webform_deliverynoteeditpage'),
  (254, 'webform_deliverynotewriteoffpage', '核销发票状态', 'webform_deliverynotewriteoffpage'),
  (255, 'webform_salesinvoiceeditpage', '销售发票', 'webform_salesinvoiceeditpage'),
  (256, 'webform_salesinvoiceauditpage', '销售发票核准', 'webform_salesinvoiceauditpage'),
  (257, 'webform_invoicelistpage', '销售发票查询', 'webform_invoicelistpage'),
  (258, 'report_rptinvoicenew', '发票打印', 'report_rptinvoicenew'),
  (259, 'report_rptpackinglistnew', '装箱单打印', 'report_rptpackinglistnew');

insert into A_MenuDictionary (MenuID, ModuleID, ParentMenuID, RootID, MenuLevel, MenuOrder, SystemOperateID, MenuName, OperatePage) values
  (250, 3, 0, 0, 1, 5, 0, '送货单', ''),
  (251, 3, 250, 250, 2, 1, 250, '送货单', '/WebForm/smSHDfrm01.aspx'),
  (252, 3, 250, 250, 2, 2, 251, '送货单核准', '/WebForm/smSHDfrm02.aspx'),
  (253, 3, 250, 250, 2, 3, 252, '送货单查询', '/WebForm/DeliveryNoteSearchPage.aspx'),
  (254, 3, 250, 250, 2, 4, 253, '送货单修改', '/WebForm/DeliveryNoteEditPage.aspx'),
  (255, 3, 250, 250, 2, 5, 254, '核销发票状态', '/WebForm/DeliveryNoteWriteOffPage.aspx'),
  (256, 3, 0, 0, 1, 6, 0, '销售发票', ''),
  (257, 3, 256, 256, 2, 1, 255, '销售发票', '/WebForm/SalesInvoiceEditPage.aspx'),
  (258, 3, 256, 256, 2, 2, 256, '销售发票核准', '/WebForm/SalesInvoiceAuditPage.aspx'),
  (259, 3, 256, 256, 2, 3, 257, '销售发票查询', '/WebForm/InvoiceListPage.aspx');

-- Seed to try the pages: approved orders SOC0001 (华电: CP0001 × 1000, CP0002 × 500) and SOC0002 (东明: CP0003 × 300);
-- a draft note SHC0001; approved notes SHC0002 (to invoice), SHC0003 (on the draft invoice FPC0002), SHC0004 (on the
-- approved invoice FPC0001); a closed note SHC0009 on the closed invoice FPC0009. Ids come from the draft tables'
-- sequences, as approval keeps them.
insert into smXSDD01 (nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH, nDGSL, dlDGDJ, dlDDJE, dtJHRQ, nDDZT, nSYDW, sDDLB, sSHDZ, sYHID, dtXTSJ)
  select nextval(pg_get_serial_sequence('smxsdd', 'nxsddid')), o.* from (values
    ('SOC0001', 'PO-C01', date '2026-03-02', '销售甲', 'KH001', 1, 'CP0001', 1000, 1.2, 1200, date '2026-04-30', 1, 1, '正常订单', '深圳市宝安区', '1', now()),
    ('SOC0001', 'PO-C01', date '2026-03-02', '销售甲', 'KH001', 2, 'CP0002', 500, 2.5, 1250, date '2026-04-30', 1, 1, '正常订单', '深圳市宝安区', '1', now()),
    ('SOC0002', 'PO-C02', date '2026-03-05', '销售甲', 'KH002', 1, 'CP0003', 300, 3.0, 900, date '2026-04-15', 1, 1, '正常订单', '东莞市长安镇', '1', now())) o;

insert into smSHD (sSHDBH, dtSHRQ, sKHBH, sSHDZ, nXSDDID, sCPBH, nSHSL, dlBZDXZL, nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, sYHID, dtXTSJ, sYSFS)
  select 'SHC0001', date '2026-03-10', 'KH001', '林先生 深圳市宝安区', nXSDDID, sCPBH, 100, 0.05, 2, 2.5, 3, '纸箱', 'C1-C2', '1', now(), '陆运'
  from smXSDD01 where sNBDDBH = 'SOC0001' and sCPBH = 'CP0002';
insert into smSHD01 (nSHDID, sSHDBH, dtSHRQ, sKHBH, sSHDZ, nXSDDID, sCPBH, nSHSL, dlBZDXZL, nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, nSHDZT, sYHID, dtXTSJ, nSFYKFP, sYSFS)
  select nextval(pg_get_serial_sequence('smshd', 'nshdid')), n.sSHDBH, n.dtSHRQ, d.sKHBH, d.sSHDZ, d.nXSDDID, d.sCPBH, n.nSHSL, 0.05, n.nBZXS,
    n.nBZXS * 5.0, n.nBZXS * 5.5, '纸箱', n.sBZXH, 1, '1', now(), n.nSFYKFP, n.sYSFS
  from (values ('SHC0002', date '2026-03-12', 'SOC0001', 'CP0001', 300, 3, 'A1-A3', 17, '海运'),
               ('SHC0002', date '2026-03-12', 'SOC0001', 'CP0002', 100, 1, 'A4', 17, '海运'),
               ('SHC0003', date '2026-03-15', 'SOC0001', 'CP0001', 200, 2, 'B1-B2', 17, '空运'),
               ('SHC0004', date '2026-03-18', 'SOC0002', 'CP0003', 100, 4, 'D1-D4', 8, '快递')) n (sSHDBH, dtSHRQ, sNBDDBH, sCPBH, nSHSL, nBZXS, sBZXH, nSFYKFP, sYSFS)
  join smXSDD01 d on d.sNBDDBH = n.sNBDDBH and d.sCPBH = n.sCPBH;
insert into smSHD02 (nSHDID, sSHDBH, dtSHRQ, sKHBH, sSHDZ, nXSDDID, sCPBH, nSHSL, dlBZDXZL, nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, nSHDZT, sYHID, dtXTSJ, nSFYKFP, sYSFS)
  select nextval(pg_get_serial_sequence('smshd', 'nshdid')), 'SHC0009', date '2026-02-20', sKHBH, sSHDZ, nXSDDID, sCPBH, 50, 0.05, 1, 2.5, 3, '纸箱', 'Z1', 1, '1', now(), 8, '陆运'
  from smXSDD01 where sNBDDBH = 'SOC0001' and sCPBH = 'CP0001';

insert into smXSFP (sFPBH, dtFPRQ, sKHBH, sKHMC, sFPLXR, sKHFPDZ, sKHSHDZ, sKHDH, nSHDID, nSHDSL, dlFPDJ, dlFPJE, dtJHRQ, sBZ, sYHID, dtXTSJ)
  select 'FPC0002', date '2026-03-16', 'KH001', '华电科技有限公司', '林先生', '深圳市宝安区', '深圳市宝安区 收货部', 'PO-C01', nSHDID, 200, 1.25, 250,
    date '2026-03-20', 'HKD', '1', now()
  from smSHD01 where sSHDBH = 'SHC0003';
insert into smXSFP01 (nXSFPID, sFPBH, dtFPRQ, sKHBH, sKHMC, sFPLXR, sKHFPDZ, sKHSHDZ, sKHDH, nSHDID, nSHDSL, dlFPDJ, dlFPJE, dtJHRQ,
    sLoading, sDischarge, sVessel, sSailing, sBZ, sFPBZ, nFPZT, sYHID, dtXTSJ)
  select nextval(pg_get_serial_sequence('smxsfp', 'nxsfpid')), 'FPC0001', date '2026-03-20', 'KH002', '东明电器有限公司', '王小姐', '东莞市长安镇',
    '东莞市长安镇 仓库', 'PO-C02', nSHDID, 100, 3.0, 300, date '2026-03-25', 'Shenzhen', 'Dongguan', 'Truck 8', '2026-03-21', 'RMB', '货到付款', 1, '1', now()
  from smSHD01 where sSHDBH = 'SHC0004';
insert into smXSFP02 (nXSFPID, sFPBH, dtFPRQ, sKHBH, sKHMC, sFPLXR, sKHFPDZ, sKHSHDZ, sKHDH, nSHDID, nSHDSL, dlFPDJ, dlFPJE, dtJHRQ, sBZ, nFPZT, sYHID, dtXTSJ)
  select nextval(pg_get_serial_sequence('smxsfp', 'nxsfpid')), 'FPC0009', date '2026-02-25', 'KH001', '华电科技有限公司', '林先生', '深圳市宝安区',
    '深圳市宝安区 收货部', 'PO-C01', nSHDID, 50, 1.2, 60, date '2026-02-28', 'HKD', 1, '1', now()
  from smSHD02 where sSHDBH = 'SHC0009';
