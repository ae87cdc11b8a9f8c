"""Accounts (AC1): receivables raised from delivery notes and from sales invoices, their audit, upkeep and query;
receipt vouchers linked to receivables, their approval and report; the receivable statements of acYSZKReport.
On the seed customer KHA01 (南方) and its documents SOA1001, SHA1001-SHA1006, FPA1000-FPA1005, SKA1001-SKA1002."""
import html
import re
from urllib.parse import urljoin

from webforms import BASE, sign_on, postback, fields, row_link

BUTTONS = {b: "myUCButtonList$" + b for b in ("ibtInsert", "ibtUpdate", "ibtDelete", "ibtSave", "ibtCancel")}
DECEMBER = {"from": "12/01/2025", "to": "12/31/2025"}


def press(s, page, button, **values):
    return postback(s, page, **dict(fields(page), **values), **{BUTTONS.get(button, button): "x"})


def pick(s, page, grid_name, text):
    return postback(s, page, row_link(page, grid_name, text), **fields(page))


def grid(page, name):
    """The rows of a grid as lists of cell texts."""
    body = page.text.split('id="%s"' % name)[1].split("</table>")[0]
    return [[html.unescape(re.sub(r"<[^>]+>", "", c)).strip() for c in re.findall(r"<td[^>]*>(.*?)</td>", row, re.S)]
            for row in re.findall(r"<tr.*?</tr>", body, re.S)[1:] if "colspan" not in row]


def row_input(page, grid_name, text, name):
    """The name of a control of the grid row that shows the text."""
    for row in re.findall(r"<tr.*?</tr>", page.text.split('id="%s"' % grid_name.replace("$", "_"))[1], re.S):
        found = re.search(r'name="(%s\$ctl\d+\$%s)"' % (re.escape(grid_name), name), row)
        if found and "<td>%s</td>" % text in row:
            return found.group(1)


def tick(page, grid_name, text):
    return {row_input(page, grid_name, text, "chkSelect"): "on"}


def values(page):
    """Every text box's value, disabled or not."""
    found = {}
    for tag in re.findall(r"<input [^>]*>", page.text):
        name, value = re.search(r'name="([^"]+)"', tag), re.search(r'value="([^"]*)"', tag)
        if name:
            found[name.group(1)] = html.unescape(value.group(1)) if value else ""
    return found


def opened(page):
    return re.search(r"window.open \('([^']+)'", page.text).group(1)


def text(r):
    """A report's text without its markup."""
    return re.sub(r"\s+", " ", html.unescape(re.sub(r"<[^>]+>", " ", r)))


def menu(s):
    return re.findall(r'<a href="(/WebForm/[^"]+)" target="MainFrame">', s.get(BASE + "/Default.aspx").text)


def test_accounts_pages_are_on_the_menu():
    s, _ = sign_on("admin")
    pages = ("AdvanceReceiptDeletePage", "AdvanceReceiptAuditPage", "AdvanceReceiptQueryPage", "ReceivableSelectPage",
             "ReceivableAuditPage", "ReceivablePage", "acYSZKReport", "ReceiptVoucherPage", "ReceiptVoucherPage2",
             "ReceiptVoucherReportPage")
    assert {"/WebForm/%s.aspx" % p for p in pages} <= set(menu(s))


def test_receivable_is_raised_from_a_delivery_note_and_deleted():
    s, _ = sign_on("admin")
    page = press(s, s.get(BASE + "/WebForm/AdvanceReceiptDeletePage.aspx"), "OpenReceiverButton", RemarkTextBox="预收测试")
    picker, lines = "UCsmSHDforYSZK1$", "UCsmSHDforYSZK1$dgd"
    page = press(s, page, picker + "btnSearch", **{picker + "DeliveryNoBox": "SHA1001"})
    assert [(r[7], r[10], r[13]) for r in grid(page, "UCsmSHDforYSZK1_dgd")] == [("CP0001", "200", "0")]
    assert fields(page)[row_input(page, lines, "CP0001", "txtYSZKSL")] == "200"
    given = dict(tick(page, lines, "CP0001"), **{row_input(page, lines, "CP0001", "txtYSZKSL"): "150",
                                                  row_input(page, lines, "CP0001", "txtDJ"): "1.3"})
    page = press(s, page, picker + "btnOK", **given)
    assert [r[13] for r in grid(page, "UCsmSHDforYSZK1_dgd")] == ["150.0000"]
    page = press(s, page, picker + "btnClose")
    assert "UCsmSHDforYSZK1_dgd" not in page.text
    row = [r for r in grid(page, "ResultGrid") if r[5] == "电源线束A"]
    assert row and row[0][2:4] == ["SHA1001", "KHA01"] and row[0][7:13] == ["12/05/2025", "150.0000", "1.3000", "195.0000", "HKD", "预收测试"]
    page = press(s, page, "btnDelete", **tick(page, "ResultGrid", row[0][0]))
    assert [r[5] for r in grid(page, "ResultGrid") if r[2] == "SHA1001"] == ["信号线束B"]


def test_delivery_note_receivable_is_audited_compared_with_its_invoice_exported_and_the_audit_cancelled():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/AdvanceReceiptAuditPage.aspx"
    page = s.get(url)
    page = press(s, page, "btnAudit", **tick(page, "ResultGrid", "SHA1001"))
    assert "SHA1001" not in [r[2] for r in grid(page, "ResultGrid")]
    page = press(s, page, "btnSearch", rblStatus="1", CustomerCodeTextBox="KHA01")
    assert [(r[2], r[5], r[10], r[14]) for r in grid(page, "ResultGrid")] == [
        ("SHA1001", "信号线束B", "250.0000", "已审核"), ("SHA1002", "电源线束A", "360.0000", "已审核")]
    since = press(s, page, "btnSearch", ReceiptDateTextBox="12/10/2025", ReceiptDateEndTextBox="")
    assert [r[2] for r in grid(since, "ResultGrid")] == ["SHA1002"]
    assert "请输入有效的收货日期段!" in press(s, page, "btnDY").text
    report = s.get(urljoin(url, opened(press(s, page, "btnDY", ReceiptDateTextBox=DECEMBER["from"], ReceiptDateEndTextBox=DECEMBER["to"]))))
    sheet = text(report.content.decode("gb18030"))
    assert report.headers["Content-Disposition"] == "attachment;filename=CBFX.xls" and "币种：HKD" in sheet
    assert "SHA1002 2025-12-10 南方 PO-NF-01 CP0001 电源线束A 300 360.00 FPA1002 300 375.00 15.00" in sheet
    assert "W/H： 15.0000" in sheet and "合计： 15.0000" in sheet and "SHA1001" not in sheet
    exported = press(s, page, "Button1").content.decode("utf-16")
    assert "品名=信号线束B\tSHA1001\tKHA01" in exported and "品名=电源线束A\tSHA1002\tKHA01" in exported
    page = press(s, page, "btnUnAudit", **tick(page, "ResultGrid", "SHA1001"))
    assert [r[2] for r in grid(page, "ResultGrid")] == ["SHA1002"]
    page = press(s, page, "btnSearch", rblStatus="0", CustomerCodeTextBox="KHA01")
    assert [(r[2], r[14]) for r in grid(page, "ResultGrid")] == [("SHA1001", "未审核")]


def test_receivables_are_queried_by_status():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/AdvanceReceiptQueryPage.aspx"
    found = lambda status, **f: [(r[3], r[4], r[13]) for r in grid(press(s, s.get(url), "btnSearch", rblStatus=status,
                                                                          CustomerCodeTextBox="KHA01", **f), "ResultGrid")]
    assert found("0") == [("SHA1001", "", "未审核"), ("", "FPA1003", "未审核")]
    assert found("1") == [("SHA1002", "", "已审核"), ("", "FPA1004", "已审核")]
    assert found("2") == [("", "FPA1005", "已收款")] and found("3") == [("", "FPA1000", "已结案")]
    assert found("1", InvoiceNumberTextBox="FPA1004", ReceiptDateTextBox="12/19/2025") == [("", "FPA1004", "已审核")]


def test_receivable_is_raised_from_an_invoice_once_and_deleted():
    s, _ = sign_on("admin")
    page = press(s, s.get(BASE + "/WebForm/ReceivableSelectPage.aspx"), "btnSL", CurrencyBox="发票应收测试")
    picker, invoices = "InvoiceSelectorControl$", "InvoiceSelectorControl$ResultGrid"
    page = press(s, page, picker + "btnSearch", **{picker + "CustomerCodeTextBox": "KHA01"})
    assert [r[0] for r in grid(page, "InvoiceSelectorControl_ResultGrid")] == ["FPA1005", "FPA1002", "FPA1001", "FPA1003", "FPA1004"]
    assert fields(page)[row_input(page, invoices, "FPA1001", "txtYSJE")] == "250.00"
    page = press(s, page, picker + "btnOK", **tick(page, invoices, "FPA1001"))
    assert "发票编号－－重复！" not in page.text
    assert "发票编号－－重复！" in press(s, page, picker + "btnOK", **tick(page, invoices, "FPA1001")).text
    assert "发票编号－－重复！" in press(s, page, picker + "btnOK", **tick(page, invoices, "FPA1004")).text
    page = press(s, page, picker + "btnClose")
    assert "InvoiceSelectorControl_ResultGrid" not in page.text
    row = [r for r in grid(page, "ResultGrid") if r[2] == "FPA1001"]
    assert row and row[0][4:11] == ["KHA01", "南方", "12/13/2025", "250.0000", "HKD", "发票应收测试", "未审核"]
    page = press(s, page, "btnDelete", **tick(page, "ResultGrid", "FPA1001"))
    assert [r[2] for r in grid(page, "ResultGrid")] == ["FPA1003"]
    page = press(s, page, "ShipmentButton")
    assert "UCsmSHDforYSZK1_dgd" in page.text
    page = press(s, page, "UCsmSHDforYSZK1$btnClose")
    assert page.status_code == 200 and "UCsmSHDforYSZK1_dgd" not in page.text and [r[2] for r in grid(page, "ResultGrid")] == ["FPA1003"]


def test_invoice_receivable_is_audited_and_the_audit_cancelled():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/ReceivableAuditPage.aspx")
    assert [r[2] for r in grid(page, "ResultGrid")] == ["FPA1003"]
    page = press(s, page, "btnAudit", **tick(page, "ResultGrid", "FPA1003"))
    assert grid(page, "ResultGrid") == []
    page = press(s, page, "btnSearch", rblStatus="1", CustomerCodeBox="KHA01")
    assert [(r[2], r[7:10]) for r in grid(page, "ResultGrid")] == [
        ("FPA1003", ["240.0000", "0.0000", "240.0000"]), ("FPA1004", ["500.0000", "200.0000", "300.0000"])]
    page = press(s, page, "btnUnAudit", **tick(page, "ResultGrid", "FPA1003"), **tick(page, "ResultGrid", "FPA1004"))
    assert [r[2] for r in grid(page, "ResultGrid")] == ["FPA1004"]
    page = press(s, page, "btnSearch", rblStatus="2", CustomerCodeBox="KHA01")
    assert [(r[2], r[11]) for r in grid(page, "ResultGrid")] == [("FPA1005", "已收款")]
    page = press(s, page, "btnSearch", rblStatus="0", CustomerCodeBox="KHA01")
    assert [(r[2], r[11]) for r in grid(page, "ResultGrid")] == [("FPA1003", "未审核")]


def test_receivable_upkeep_loads_and_saves_every_field():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/ReceivablePage.aspx"
    page = s.get(url)
    assert "应收账款维护--列表" in page.text and fields(page)["txtdtYSRQ"]
    page = press(s, page, "btnSearch", txtdtYSRQ="", txtsSKDXBH="KHA01")
    page = press(s, page, "ibtInsert")
    page = postback(s, page, "CustomerLinkButton", **fields(page))
    page = pick(s, page, r"CustomerPickerControl\$ResultGrid", "南方")
    assert (values(page)["sSKDXBH"], values(page)["sSKDXMC"]) == ("KHA01", "南方") and '<option selected="selected" value="HKD">' in page.text
    record = {"sFPBH": "FPA1T01", "sSHDBH": "SHA1T01", "dtYSRQ": "12/20/2025", "dlSL": "10", "dlYSDJ": "2", "dlYSJE": "20",
              "dlYSJY": "20", "sKHDDBH": "PO-T1", "sCPJC": "测试品", "sYSZKBZ": "手工应收"}
    page = press(s, page, "ibtSave", **record)
    assert [r[3:12] for r in grid(page, "ResultGrid") if r[4] == "FPA1T01"] == [
        ["12/20/2025", "FPA1T01", "SHA1T01", "10.0000", "2.0000", "20.0000", "20.0000", "HKD", "手工应收"]]
    page = pick(s, page, "ResultGrid", "FPA1T01")
    shown = values(page)
    assert {k: shown[k] for k in record} == dict(record, dlSL="10.0000", dlYSDJ="2.0000", dlYSJE="20.0000", dlYSJY="20.0000")
    assert (shown["sSKDXBH"], shown["sSKDXMC"]) == ("KHA01", "南方")
    refused = press(s, press(s, page, "ibtUpdate"), "ibtSave", sFPBH="FPA1004")
    assert "发票编号－－重复！" in refused.text
    page = pick(s, press(s, refused, "ibtCancel"), "ResultGrid", "FPA1T01")
    page = press(s, press(s, page, "ibtUpdate"), "ibtSave", dlYSJE="25", dlYSJY="25", sCPJC="测试品2")
    page = pick(s, page, "ResultGrid", "FPA1T01")
    assert (values(page)["dlYSJE"], values(page)["sCPJC"], values(page)["sKHDDBH"]) == ("25.0000", "测试品2", "PO-T1")
    page = press(s, page, "ibtDelete")
    assert "FPA1T01" not in [r[4] for r in grid(page, "ResultGrid")]


def test_receipt_voucher_is_entered_linked_to_a_receivable_approved_and_removed():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/ReceiptVoucherPage.aspx"
    page = press(s, s.get(url), "ibtInsert")
    page = pick(s, postback(s, page, "lbtnGYS", **fields(page)), r"CustomerSelector\$ResultGrid", "南方")
    assert (fields(page)["sSKDXBH"], fields(page)["sSKDXMC"], fields(page)["sJSR"]) == ("KHA01", "南方", "系统管理员")
    page = press(s, page, "ibtSave", dtSKRQ="12/30/2025", dlSKJE="300", nFKFSID="3", sZPHM="CHQ-T1", sZPRQ="2025-12-30",
                 sSKLX="货款", sYHMC="中国银行", sYHZH="600-1", sSKZY="十二月货款", sSKPZZ="收")
    number = [r[1] for r in grid(page, "dgd") if r[8] == "CHQ-T1"][0]
    assert number.startswith("SK") and number != "SKA1001"
    page = press(s, pick(s, page, "dgd", number), "btnYSZKCZ")
    offered, offset = grid(page, "ReceivableControl_dgd"), "ReceivableControl$dgd"
    assert [(r[3], r[7]) for r in offered] == [("SHA1002", "360.0000")] and fields(page)[row_input(page, offset, "SHA1002", "txtBCJE")] == "360.0000"
    page = press(s, page, "ReceivableControl$btnOK", **tick(page, offset, "SHA1002"))
    assert grid(page, "ReceivableControl_dgd") == []
    page = press(s, page, "ReceivableControl$btnClose")
    assert [r[5:7] for r in grid(page, "dgd") if r[1] == number] == [["300.0000", "360.0000"]]

    approval = BASE + "/WebForm/ReceiptVoucherPage2.aspx"
    def voucher(status):
        first = s.get(approval)
        form = {k: v for k, v in fields(first).items() if k != "DateCheck"}
        return postback(s, first, **dict(form, VoucherNoCheck="on", VoucherNoText=number, rblStatus=status), btnSearch="查找")
    page = voucher("0")
    assert [r[2] for r in grid(page, "VoucherGrid")] == [number] and [r[2:7] for r in grid(page, "dgdDetail")] == [
        ["", "SHA1002", "12/10/2025", "360.0000", "360.0000"]]
    assert "收款金额与冲帐金额不符，不可做核准操作！" in press(s, page, "btnCheck").text
    page = pick(s, s.get(url), "dgd", number)
    page = press(s, press(s, page, "ibtUpdate"), "ibtSave", dlSKJE="360")
    assert [r[5:7] for r in grid(page, "dgd") if r[1] == number] == [["360.0000", "360.0000"]]
    page = press(s, voucher("0"), "btnCheck")
    assert grid(page, "VoucherGrid") == [] and [r[2] for r in grid(voucher("1"), "VoucherGrid")] == [number]
    received = press(s, s.get(BASE + "/WebForm/AdvanceReceiptAuditPage.aspx"), "btnSearch", rblStatus="2", CustomerCodeTextBox="KHA01")
    assert [(r[2], r[11], r[12]) for r in grid(received, "ResultGrid")] == [("SHA1002", "360.0000", "0.0000")]
    page = press(s, voucher("1"), "btnCancel")
    assert grid(page, "VoucherGrid") == []
    page = voucher("0")
    page = press(s, page, "ClearOffsetButton", **tick(page, "dgdDetail", "SHA1002"))
    assert grid(page, "dgdDetail") == [] and [r[5:7] for r in grid(page, "VoucherGrid")] == [["360.0000", "0"]]
    page = press(s, pick(s, s.get(url), "dgd", number), "ibtDelete")
    assert number not in [r[1] for r in grid(page, "dgd")]
    opened_again = press(s, s.get(BASE + "/WebForm/AdvanceReceiptAuditPage.aspx"), "btnSearch", rblStatus="1", CustomerCodeTextBox="KHA01")
    assert [(r[2], r[12]) for r in grid(opened_again, "ResultGrid")] == [("SHA1002", "360.0000")]


def test_receipt_report_lists_and_exports_the_approved_receipts_of_the_dates():
    s, _ = sign_on("admin")
    page = press(s, s.get(BASE + "/WebForm/ReceiptVoucherReportPage.aspx"), "btnSearch", txtDateFM=DECEMBER["from"], txtDateTO=DECEMBER["to"])
    assert grid(page, "VoucherGrid") == [
        ["SKA1002", "12/25/2025", "KHA01", "南方", "HKD", "200.0000", "500.0000", "FPA1004", "12/19/2025"],
        ["SKA1002", "12/25/2025", "KHA01", "南方", "HKD", "120.0000", "120.0000", "FPA1005", "12/02/2025"]]
    details = press(s, page, "btnDC")
    assert details.headers["Content-Disposition"].startswith("attachment; filename=SKMX")
    assert "SKA1002\t12/25/2025\tKHA01\t南方\tHKD\t200.0000\t500.0000\tFPA1004" in details.content.decode("utf-16")
    summary = press(s, page, "ExportSummaryButton").content.decode("utf-16").splitlines()
    assert summary[1].split("\t")[:6] == ["客户编号", "客户名称", "收款金额", "收款币种", "港币金额", "日元金额"]
    assert summary[2].split("\t")[:5] == ["KHA01", "南方", "320.00", "HKD", "320.00"]
    january = press(s, page, "ExportSummaryButton", txtDateFM="01/01/2026", txtDateTO="01/31/2026")
    assert "KHA01" not in january.content.decode("utf-16", "replace")


def statement_report(s, button, **values):
    """Clicks a button of the statements launcher and opens the report it opens."""
    url = BASE + "/WebForm/acYSZKReport.aspx"
    return s.get(urljoin(url, opened(press(s, s.get(url), button, **values))))


def test_customer_statement_lists_the_open_receivables_with_their_ageing():
    s, _ = sign_on("admin")
    assert "请输入客户编号!" in press(s, s.get(BASE + "/WebForm/acYSZKReport.aspx"), "btnYSDZD", txtKHBH="").text
    page = text(statement_report(s, "btnYSDZD", txtKHBH="KHA01", txtTo=DECEMBER["to"]).text)
    assert "AS AT 12/31/2025" in page and "南方电子有限公司 深圳市南山区科技园" in page and "ATTN:陈小姐" in page
    assert "1 2 2025-12-10 2025-12-19 FPA1004 360.00 500.00 0.00 200.00 TOTAL: 360.00 300.00 660.00" in page
    assert "BALANCE DUE 660.00" in page and "PAGE: 1/1" in page and "1-30 DAYS 660.00 31-60 DAYS 0.00" in page
    first = text(statement_report(s, "btnYSDZD", txtKHBH="KHA01", txtTo=DECEMBER["to"], txtLines="1").text)
    assert "PAGE: 1/2" in first and "TO BE CONTINUED" in first and "FPA1004" not in first
    mid = text(statement_report(s, "btnYSDZD", txtKHBH="KHA01", txtTo="12/15/2025").text)
    assert "BALANCE DUE 360.00" in mid and "1-30 DAYS 360.00 31-60 DAYS 0.00" in mid
    later = text(statement_report(s, "btnYSDZD", txtKHBH="KHA01", txtTo="02/15/2026").text)
    assert "1-30 DAYS 0.00 31-60 DAYS 0.00 61-90 DAYS 660.00 91-120 DAYS 0.00" in later


def test_difference_not_yet_received_and_balance_reports():
    s, _ = sign_on("admin")
    raw = lambda r: r.content.decode("gb18030")
    sheet = lambda r: text(raw(r))
    difference = sheet(statement_report(s, "Button1", Textbox5="", Textbox2=DECEMBER["from"], TextBox1=DECEMBER["to"]))
    assert "所有EPSON客户" in difference and "SHA1002" in difference and "合计： 15.0000" in difference
    unpaid = raw(statement_report(s, "Button3", Textbox6="KHA01", Textbox4=DECEMBER["from"], TextBox3=DECEMBER["to"]))
    assert "南方：< not yet paid >12/01/2025~12/31/2025" in unpaid and "币种：HKD" in unpaid
    unpaid = text(unpaid)
    assert "SMT/PHD 事业部 2025-12-18 SOA1001 PO-NF-01 CP0002 信号线束B 2.5000 200 80 120 300.00" in unpaid
    assert "2025-12-01" not in unpaid and "W/H： 840.0000 SMT： 800.0000" in unpaid and "合计： 1640.0000" in unpaid
    balance = sheet(statement_report(s, "Button2", Textbox8="12/20/2025"))
    assert "截止日期： 12/20/2025" in balance and "KHA01 南方 HKD 1060.00 80.00 980.00" in balance
    assert "KHA01 南方 HKD 1060.00 400.00 660.00" in sheet(statement_report(s, "Button2", Textbox8=DECEMBER["to"]))
    assert "请输入有效的截止日期!" in press(s, s.get(BASE + "/WebForm/acYSZKReport.aspx"), "Button2", Textbox8="").text
