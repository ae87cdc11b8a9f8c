"""Accounts (group AC2): payables from material receipts, payment vouchers, offset vouchers, currencies, packing audit.

Each test leaves the seed rows (…AC2…) as it found them."""
import datetime
import html
import re

from webforms import BASE, sign_on, postback, fields, row_link, pick, click, links, alerts


def cells(page, text):
    """The cells' texts of the grid rows that show the text."""
    return [re.findall(r"<td>([^<]*)</td>", row) for row in re.findall(r"<tr.*?</tr>", page.text, re.S)
            if "<td>%s</td>" % text in row or ">%s</a>" % text in row]


def value(page, name):
    """What a text box or list of the page shows, enabled or not."""
    for tag in re.findall(r"<input [^>]*>", page.text):
        if 'name="%s"' % name in tag:
            found = re.search(r'value="([^"]*)"', tag)
            return html.unescape(found.group(1)) if found else ""
    box = re.search(r'<select name="%s"[^>]*>(.*?)</select>' % re.escape(name), page.text, re.S)
    return re.search(r'<option selected="selected" value="([^"]*)"', box.group(1)).group(1)


def tick(page, grid, text, name="chkSelect"):
    """The name of a control of the grid row that shows the text."""
    for row in re.findall(r"<tr.*?</tr>", page.text, re.S):
        if "<td>%s</td>" % text in row:
            found = re.search(r'name="(%s\$ctl\d+\$%s)"' % (re.escape(grid), name), row)
            if found:
                return found.group(1)


def without(page, *names):
    return {k: v for k, v in fields(page).items() if k not in names}


def test_the_menu_opens_the_groups_pages():
    s, _ = sign_on("admin")
    menu = s.get(BASE + "/").text
    for url, name in (("PayableEntryListPage", "应付账款申请"), ("PayablePrintPage", "应付账款查询"), ("FrmJZFS_E", "付款凭证录入"),
                      ("acFKPZFrm03", "付款明细报表"), ("acDCPZfrm01", "冲账凭证录入"), ("FrmGLZZ", "冲账凭证查询"),
                      ("acBZfrm01", "币别"), ("PackingAuditPage", "包装QA审核"), ("PackingRecordPage", "包装记录维护")):
        assert '<a href="/WebForm/%s.aspx" target="MainFrame">%s</a>' % (url, name) in menu


def test_payables_from_receipts_are_raised_deleted_audited_kept_and_stated():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/PayableEntryListPage.aspx")
    page = postback(s, page, **dict(fields(page), txtFKBZ="二月收料"), btnSL="申请")
    grid = "UCacYCLSLforYFZK1$dgd"
    receipt = cells(page, "SLAC2001")[0]
    assert receipt == ["96001", "CGAC2001", "1", "电线黑", "200.0000", "M", "DNAC2001", "GYS001", "住友代理", "SLAC2001", "0.5000", "100.0000",
                       "02/10/2026"]
    assert value(page, tick(page, grid, "SLAC2001", "txtYFRQ")) == "03/31/2026" and value(page, tick(page, grid, "SLAC2001", "txtBZ")) == "RMB"
    page = postback(s, page, **dict(fields(page), **{tick(page, grid, "SLAC2001"): "on", tick(page, grid, "SLAC2001", "txtFPHM"): "INV-T1"}),
                    **{"UCacYCLSLforYFZK1$btnOK": "确定"})
    assert "SLAC2001" not in page.text.split('id="UCacYCLSLforYFZK1_dgd"')[1]
    page = postback(s, page, **fields(page), **{"UCacYCLSLforYFZK1$btnClose": "关闭"})
    assert cells(page, "SLAC2001")[0][1:] == ["SLAC2001", "GYS001", "住友代理", "INV-T1", "03/31/2026", "RMB", "100.0000", "二月收料", "未审核"]
    page = postback(s, page, **dict(fields(page), **{tick(page, "dgd", "SLAC2001"): "on"}), btnDelete="删除")
    assert "SLAC2001" not in page.text and "SLAC2003" in page.text

    audit = s.get(BASE + "/WebForm/PayableAuditPage.aspx")
    audit = postback(s, audit, **dict(fields(audit), **{tick(audit, "dgd", "SLAC2003"): "on"}), btnAudit="审核")
    assert "SLAC2003" not in audit.text
    audit = postback(s, audit, "rblStatus$1", **dict(fields(audit), rblStatus="1"))
    assert cells(audit, "SLAC2003")[0][-1] == "已审核"
    audit = postback(s, audit, **dict(fields(audit), **{tick(audit, "dgd", "SLAC2003"): "on"}), btnUnAudit="取消审核")
    assert "SLAC2003" not in audit.text and "SLAC2004" in audit.text

    upkeep = s.get(BASE + "/WebForm/PayableDetailPage.aspx")
    upkeep = postback(s, upkeep, **dict(fields(upkeep), txtdtYFRQ="", txtsFKDXBH="GYS001"), btnSearch="查找")
    upkeep = pick(s, upkeep, "PayableGrid", "SLAC2004")
    assert [value(upkeep, k) for k in ("sFKDXBH", "sFKDXMC", "sFPBH", "dtYFRQ", "sFKBZ", "dlSL", "dlYFDJ", "dlYFJE", "dlYFJY")] == \
        ["GYS001", "住友代理", "INVAC2004", "04/01/2026", "RMB", "500.0000", "0.2000", "100.0000", "100.0000"]
    upkeep = click(s, upkeep, "ibtInsert")
    upkeep = postback(s, upkeep, "SupplierLinkButton", **fields(upkeep))
    upkeep = pick(s, upkeep, r"SupplierPicker\$ResultGrid", "GYS002")
    assert [value(upkeep, k) for k in ("sFKDXBH", "sFKDXMC", "sFKBZ")] == ["GYS002", "莫仕贸易", "HKD"]
    upkeep = click(s, upkeep, "ibtSave", sSHDBH="MANAC2", sFPBH="INVMAN2", dtYFRQ="05/31/2026", dlSL="10", dlYFDJ="1.5", dlYFJY="15")
    upkeep = postback(s, upkeep, **dict(fields(upkeep), txtsFKDXBH="GYS002"), btnSearch="查找")
    assert cells(upkeep, "MANAC2")[0][1:] == ["GYS002", "莫仕贸易", "INVMAN2", "05/31/2026", "HKD", "10.0000", "1.5000", "15.0000",
                                               "0.0000", "15.0000", "&nbsp;"]
    upkeep = click(s, pick(s, upkeep, "PayableGrid", "MANAC2"), "ibtUpdate")
    upkeep = click(s, upkeep, "ibtSave", dlSL="12", sYFZKBZ="手工应付")
    assert cells(upkeep, "MANAC2")[0][6:] == ["12.0000", "1.5000", "18.0000", "0.0000", "15.0000", "手工应付"]
    upkeep = click(s, pick(s, upkeep, "PayableGrid", "MANAC2"), "ibtDelete")
    assert "MANAC2" not in links(upkeep)

    query = s.get(BASE + "/WebForm/PayablePrintPage.aspx")
    query = postback(s, query, "rblStatus$1", **dict(fields(query), rblStatus="1"))
    assert cells(query, "SLAC2004") and cells(query, "SLAC2005") and "SLAC2003" not in query.text
    refused = postback(s, query, **dict(fields(query), txtSLJZRQ="02/28/2026"), btnPrint="打印")
    assert alerts(refused) == ["请输入供应商编号!"]
    printed = postback(s, query, **dict(fields(query), txtFKDXBH="GYS001", txtSLJZRQ="02/28/2026"), btnPrint="打印")
    url = re.search(r"window.open \('(rptPayableBalance.aspx\?[^']+)'", printed.text).group(1).replace("\\u0026", "&")
    sheet = s.get(BASE + "/WebForm/" + url)
    statement = sheet.content.decode("gb2312")
    assert "attachment" in sheet.headers["Content-Disposition"]
    assert "示例住友电线代理有限公司" in statement and "月结30天" in statement and "截止日期： 02/28/2026" in statement
    assert "<td>02/14/2026</td><td>DNAC2004</td><td>CGAC2001</td><td>4P 胶壳</td><td>600</td><td>500</td><td>PCS</td>" \
        "<td>0.2000</td><td>100.00</td><td>RMB</td>" in statement
    assert "总计: 100.00" in statement and "SLAC2003" not in statement and "DNAC2007" not in statement


def test_payment_voucher_is_entered_linked_approved_reported_and_removed():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/FrmJZFS_E.aspx"
    page = click(s, s.get(url), "ibtInsert")
    page = pick(s, postback(s, page, "SupplierLinkButton", **fields(page)), r"SupplierPicker\$ResultGrid", "GYS001")
    assert [value(page, k) for k in ("sFKDXBH", "sFKDXMC", "sFKBZ", "sJSR")] == ["GYS001", "住友代理", "RMB", "系统管理员"]
    page = click(s, page, "ibtSave", dtFKRQ="03/10/2026", dlFKJE="100", nFKFSID="2", sZPHM="ZPT-AC2", sFKZY="付二月货款")
    voucher = [v for v in links(page) if re.match(r"FK\d{10}$", v)][0]
    page = pick(s, page, "MasterGrid", voucher)
    assert [value(page, k) for k in ("sFKPZH", "dtFKRQ", "sFKBZ", "nFKFSID", "dlFKJE", "sZPHM", "sFKZY")] == \
        [voucher, "03/10/2026", "RMB", "2", "100.0000", "ZPT-AC2", "付二月货款"]
    page = postback(s, page, **fields(page), PrepaymentActionButton="冲帐")
    grid = "PrepaymentPicker$dgd"
    assert cells(page, "SLAC2004") and "SLAC2005" not in page.text and value(page, tick(page, grid, "SLAC2004", "txtBCJE")) == "100.0000"
    page = postback(s, page, **dict(fields(page), **{tick(page, grid, "SLAC2004"): "on"}), **{"PrepaymentPicker$btnOK": "确定"})
    assert "SLAC2004" not in page.text
    page = postback(s, page, **fields(page), **{"PrepaymentPicker$btnClose": "关闭"})
    assert cells(page, voucher)[0][4:7] == ["RMB", "100.0000", "100.0000"]

    approval = s.get(BASE + "/WebForm/acFKPZFrm02.aspx")
    approval = postback(s, approval, **dict(without(approval, "chkDate"), chkVoucherCode="on", txtVoucherCode=voucher), btnSearch="查找")
    assert cells(approval, "INVAC2004")[0][1:] == ["INVAC2004", "GYS001", "住友代理", "04/01/2026", "RMB", "100.0000", "100.0000"]
    approval = postback(s, approval, **fields(approval), btnCheck="核准")
    assert voucher not in links(approval)
    approved = postback(s, approval, "rblStatus$1", **dict(fields(approval), rblStatus="1"))
    assert voucher in links(approved) and "FKAC2001" not in links(approved)
    paid = s.get(BASE + "/WebForm/PayablePrintPage.aspx")
    assert cells(postback(s, paid, "rblStatus$2", **dict(fields(paid), rblStatus="2")), "SLAC2004")[0][-4:] == \
        ["100.0000", "100.0000", "0.0000", "已付款"]

    report = s.get(BASE + "/WebForm/acFKPZFrm03.aspx")
    report = postback(s, report, **dict(fields(report), txtDateFM="02/01/2026", txtDateTO="03/31/2026"), btnSearch="查找")
    assert cells(report, "FKAC2001")[0] == ["FKAC2001", "02/25/2026", "GYS001", "住友代理", "RMB", "50.0000", "50.0000", "INVAC2007", "04/01/2026"]
    assert cells(report, voucher)[0][5:8] == ["100.0000", "100.0000", "INVAC2004"]
    sheet = postback(s, report, **fields(report), btnDC="导出")
    assert "attachment" in sheet.headers["Content-Disposition"] and voucher in sheet.content.decode("utf-16")
    summary = postback(s, report, **fields(report), btnDCHZ="汇总").content.decode("utf-16")
    assert "GYS001\t住友代理\t150.00\tRMB\t162.00\t" in summary

    approved = postback(s, approved, **fields(approved), btnCancel="取消核准")
    approval = postback(s, approved, "rblStatus$0", **dict(fields(approved), rblStatus="0"))
    assert voucher in links(approval)
    page = click(s, pick(s, s.get(url), "MasterGrid", voucher), "ibtUpdate")
    page = click(s, page, "ibtSave", dlFKJE="90")
    approval = postback(s, approval, **fields(approval), btnSearch="查找")
    assert alerts(postback(s, approval, **fields(approval), btnCheck="核准")) == ["付款金额与冲帐金额不符，不可做核准操作！"]
    approval = postback(s, approval, **dict(fields(approval), **{tick(approval, "dgdDetail", "INVAC2004"): "on"}), btnQCYCXM="清除")
    assert "INVAC2004" not in approval.text
    assert alerts(postback(s, approval, **fields(approval), btnCheck="核准")) == ["无冲帐项目，不可做核准操作！"]
    page = click(s, pick(s, s.get(url), "MasterGrid", voucher), "ibtDelete")
    assert voucher not in links(page)
    audited = s.get(BASE + "/WebForm/PayableAuditPage.aspx")
    assert cells(postback(s, audited, "rblStatus$1", **dict(fields(audited), rblStatus="1")), "SLAC2004")[0][-4:] == \
        ["100.0000", "0.0000", "100.0000", "已审核"]


def test_offset_voucher_sets_a_payable_against_a_receivable():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/acDCPZfrm01.aspx"
    page = click(s, s.get(url), "ibtInsert")
    assert value(page, "sDCPZH") == "冲销"
    page = pick(s, postback(s, page, "lbtnGYS", **fields(page)), r"UCacGYSDA1\$ResultGrid", "GYS002")
    page = pick(s, postback(s, page, "lbtnKH", **fields(page)), r"UCacKHDA1\$ResultGrid", "KH001")
    assert [value(page, k) for k in ("sFKDXBH", "sFKDXMC", "sFKBZ", "sSKDXBH", "sSKDXMC", "sSKBZ", "sDCBZ")] == \
        ["GYS002", "莫仕贸易", "HKD", "KH001", "华电", "HKD", "HKD"]
    page = click(s, page, "ibtSave", dtDCRQ="03/12/2026", dlDCJE="40", sDCZY="莫仕货款冲华电应收")
    voucher = [v for v in links(page) if re.match(r"DC\d{10}$", v)][0]
    page = pick(s, page, "dgd", voucher)
    page = postback(s, page, **fields(page), btnYFZKCZ="冲账")
    payables, receivables = "UCacYFZK_acYSZK1$dgd", "UCacYFZK_acYSZK1$Datagrid1"
    assert cells(page, "SLAC2005") and cells(page, "SHAC2001") and "SLAC2004" not in page.text and "SHAC2002" not in page.text
    assert value(page, tick(page, receivables, "SHAC2001", "txtBCSK")) == "120.0000"
    page = postback(s, page, **dict(fields(page), **{tick(page, payables, "SLAC2005"): "on", tick(page, receivables, "SHAC2001", "Checkbox1"): "on",
                                                    tick(page, receivables, "SHAC2001", "txtBCSK"): "40"}),
                    **{"UCacYFZK_acYSZK1$btnOK": "确定"})
    page = postback(s, page, **fields(page), **{"UCacYFZK_acYSZK1$btnClose": "关闭"})
    assert cells(page, voucher)[0][6:] == ["HKD", "40.0000", "40.0000", "40.0000", "未核准"]

    approval = s.get(BASE + "/WebForm/acDCPZfrm02.aspx")
    approval = postback(s, approval, **dict(without(approval, "ckb2"), ckb1="on", txt1=voucher), btnSearch="查找")
    assert cells(approval, "INVAC2005") and cells(approval, "FPAC2001")
    approval = postback(s, approval, **fields(approval), btnCheck="核准")
    assert voucher not in links(approval)

    view = s.get(BASE + "/WebForm/FrmGLZZ.aspx")
    view = postback(s, view, "rblStatus$1", **dict(without(view, "DateCheck"), rblStatus="1"))
    assert voucher in links(view) and "DCAC2001" in links(view)
    view = postback(s, view, **dict(fields(view), VoucherNoCheck="on", VoucherNoText=voucher), btnSearch="查找")
    assert links(view) == [voucher] and cells(view, "INVAC2005")[0][-3:] == ["HKD", "40.0000", "40.0000"]
    assert cells(view, "FPAC2001")[0][-3:] == ["HKD", "120.0000", "40.0000"]
    received = s.get(BASE + "/WebForm/PayablePrintPage.aspx")
    assert cells(postback(s, received, "rblStatus$2", **dict(fields(received), rblStatus="2")), "SLAC2005")[0][-1] == "已付款"

    approved = postback(s, approval, "rblStatus$1", **dict(fields(approval), rblStatus="1"))
    approved = postback(s, approved, **fields(approved), btnCancel="取消核准")
    assert voucher not in links(approved)
    approval = postback(s, approved, "rblStatus$0", **dict(fields(approved), rblStatus="0"))
    approval = postback(s, approval, **dict(fields(approval), **{tick(approval, "dgdDetail", "INVAC2005"): "on",
                                                                 tick(approval, "Datagrid1", "FPAC2001", "Checkbox1"): "on"}), btnQCYCXM="删除")
    assert alerts(postback(s, approval, **fields(approval), btnCheck="核准")) == ["无冲帐项目，不可做核准操作！"]
    page = click(s, pick(s, s.get(url), "dgd", voucher), "ibtDelete")
    assert voucher not in links(page)


def test_currencies_are_listed_added_changed_and_deleted():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/acBZfrm01.aspx"
    page = s.get(url)
    assert "币别--列表" in page.text and links(page) == ["HKD", "RMB", "USD"]
    page = click(s, click(s, page, "ibtInsert"), "ibtSave", sBZDM="JPY", sBZMC="日元", dlDBHL="0.055")
    assert cells(page, "JPY")[0][-2:] == ["日元", "0.0550"]
    page = click(s, click(s, pick(s, page, "dgd", "JPY"), "ibtUpdate"), "ibtSave", sBZMC="日圆", dlDBHL="0.052")
    assert cells(page, "JPY")[0][-2:] == ["日圆", "0.0520"]
    refused = click(s, click(s, pick(s, page, "dgd", "JPY"), "ibtUpdate"), "ibtSave", dlDBHL="")
    assert alerts(refused) and alerts(refused)[0].startswith("操作数据库错误")
    page = s.get(url)
    page = click(s, pick(s, page, "dgd", "JPY"), "ibtDelete")
    assert links(page) == ["HKD", "RMB", "USD"]


def test_packing_record_is_kept_and_passed_by_qa():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/PackingRecordPage.aspx"
    page = click(s, s.get(url), "ibtInsert")
    page = click(s, page, "ibtSave", sGZDH="GZAC2001", nGZDID="96001", sDDBH="XSAC2001", sCPBH="CP0001", sCPDW="PCS",
                 dtBZRQ="03/05/2026", nBZSL="200", nBZXS="4", nDXSL="50", sBZXX="BX-A2", sBZRY="包装一组")
    assert "生产包装--列表" in page.text and "GZAC2001" in links(page)
    page = click(s, click(s, pick(s, page, "RecordGrid", "GZAC2001"), "ibtUpdate"), "ibtSave", nBZXS="5", nDXSL="40")
    assert cells(page, "GZAC2001")[0][2:9] == ["CP0001", "PCS", "03/05/2026 00:00:00", "200", "5", "40", "BX-A2"]

    audit = s.get(BASE + "/WebForm/PackingAuditPage.aspx")
    audit = postback(s, audit, **dict(fields(audit), txtDate="03/05/2026"), btnSearch="查找")
    assert cells(audit, "GZAC2001")[0][1:] == ["GZAC2001", "XSAC2001", "POAC2001", "华电", "CP0001", "电源线束A", "03/05/2026", "200", "5",
                                                "包装一组", "&nbsp;", "&nbsp;"]
    assert "GZAC2001" not in postback(s, audit, "rblStatus$1", **dict(fields(audit), rblStatus="1")).text
    audit = postback(s, audit, **dict(fields(audit), **{tick(audit, "ResultGrid", "GZAC2001"): "on"}), btnAudit="审核")
    today = datetime.date.today().strftime("%m/%d/%Y")
    assert cells(audit, "GZAC2001")[0][-2:] == ["系统管理员", today]
    passed = postback(s, audit, "rblStatus$1", **dict(fields(audit), rblStatus="1"))
    assert cells(passed, "GZAC2001")[0][-2:] == ["系统管理员", today]
    assert "disabled" in re.search(r'<input[^>]*id="btnAudit"[^>]*>', passed.text).group(0)
    assert "GZAC2001" not in postback(s, passed, "rblStatus$2", **dict(fields(passed), rblStatus="2")).text

    page = click(s, pick(s, s.get(url), "RecordGrid", "GZAC2001"), "ibtDelete")
    assert "GZAC2001" not in links(page)
