"""Sales orders: entry with its pickers, approval and advance-order allocation, enquiry and its pop-ups, write-offs."""
import re
import time
from urllib.parse import urljoin

from webforms import BASE, sign_on, postback, fields, row_link, pick, click


def value(page, name):
    """A text box's value, enabled or not."""
    tag = re.search(r'<input [^>]*name="%s"[^>]*>' % re.escape(name), page.text).group(0)
    return re.search(r'value="([^"]*)"', tag).group(1)


def grid(page, name):
    """The rows of a grid as lists of cell texts, without its header and pager."""
    if 'id="%s"' % name not in page.text:
        return []
    table = page.text.split('id="%s"' % name)[1].split("</table>")[0]
    return [[re.sub(r"<[^>]+>", "", c).strip() for c in re.findall(r"<td[^>]*>(.*?)</td>", row, re.S)]
            for row in re.findall(r"<tr[^>]*>(.*?)</tr>", table, re.S)[1:] if "colspan" not in row]


def row_input(page, grid_name, text, name):
    """The name of a control of the grid row that shows the text."""
    for row in re.findall(r"<tr.*?</tr>", page.text.split('id="%s"' % grid_name.replace("$", "_"))[1].split("</table>")[0], re.S):
        if ">%s<" % text in row:
            return re.search(r'name="([^"]*\$%s)"' % name, row).group(1)


def opened(page):
    """The URL of the window a page opens."""
    return urljoin(page.url, re.search(r"window.open\('([^']+)'", page.text).group(1))


def search(s, url, **filters):
    """A list page searched with its date filter off and the given filters."""
    page = s.get(BASE + url)
    form = {k: v for k, v in fields(page).items() if k not in ("DateCheck", "ckb2", "ckbDeliveryDateFilter")}
    return postback(s, page, **dict(form, **filters), btnSearch="查找")


def new_order(s, customer, lines, kind="正常订单", **values):
    """Enters an order of the given (product, quantity) lines on the entry page; returns its number."""
    page = click(s, s.get(BASE + "/WebForm/smXSDDfrm01.aspx"), "ibtInsert")
    number = ""
    for i, (product, qty) in enumerate(lines):
        header = {} if i else dict(sKHBH=customer, sKHDDBH="PO-T%d" % (time.time() * 1000), sDDLB=kind, **values)
        if i:
            page = click(s, page, "ibtInsert")
        page = click(s, page, "ibtSave", sCPBH=product, nDGSL=str(qty), nDDHH=str(i + 1), **header)
        number = value(page, "sNBDDBH")
    return number


def audit(s, number, status="0", button="btnCheck"):
    """Approves (or, from the approved list, cancels the approval of) an order on the approval page."""
    page = search(s, "/WebForm/smXSDDfrm03.aspx", rblStatus=status, OrderNoCheck="on", OrderNoText=number)
    assert grid(page, "MasterGrid")[0][0] == number
    return postback(s, page, **fields(page), **{button: "x"})


def test_order_entry_with_pickers_coding_rule_change_and_delete():
    s, _ = sign_on("admin")
    assert '<a href="/WebForm/smXSDDfrm01.aspx" target="MainFrame">销售订单</a>' in s.get(BASE + "/").text
    page = click(s, s.get(BASE + "/WebForm/smXSDDfrm01.aspx"), "ibtInsert")
    page = pick(s, postback(s, page, "lbtnKHBH", **fields(page)), r"UCacKHDA1\$ResultGrid", "华电")
    assert fields(page)["sKHBH"] == "KH001" and fields(page)["sSHDZ"] == "深圳市宝安区"
    page = pick(s, postback(s, page, "lbtnCPBH", **fields(page)), r"UCteCPDA1\$ResultGrid", "电源线束A")
    assert fields(page)["sCPBH"] == "CP0001" and fields(page)["dlDGDJ"] == "1.1800" and fields(page)["sSHDD"] == "深圳"
    page = pick(s, postback(s, page, "lbtnDGDJ", **fields(page)), r"UCsmCPBJ1\$dgd", "KB0001")
    assert fields(page)["dlDGDJ"] == "1.2500"
    refused = click(s, page, "ibtSave", sKHDDBH="PO-NEW-1", nDGSL="100", nDDHH="1")
    assert "请选择订单类别！" in refused.text
    page = click(s, page, "ibtSave", sKHDDBH="PO-HD-001", nDGSL="100", nDDHH="1", sDDLB="正常订单")
    assert "客户单号与订单号为－－XS2603010001－－重复！" in page.text
    page = click(s, page, "ibtSave", sKHDDBH="PO-NEW-1", nDGSL="100", nDDHH="1", sDDLB="正常订单")
    number = value(page, "sNBDDBH")
    assert re.fullmatch(r"XS\d{6}\d{4}", number)
    row = grid(page, "dgd")[0]
    assert row[1:3] == [number, "PO-NEW-1"] and row[6] == "CP0001" and row[8:11] == ["100", "1.2500", "125.0000"]
    page = click(s, pick(s, page, "dgd", number), "ibtUpdate")
    page = click(s, page, "ibtSave", nDGSL="200")
    assert grid(page, "dgd")[0][8:11] == ["200", "1.2500", "250.0000"]
    page = click(s, pick(s, page, "dgd", number), "ibtDelete")
    assert grid(page, "dgd") == []


def test_order_approval_and_its_cancel():
    s, _ = sign_on("admin")
    page = audit(s, "XS2603050001")
    assert grid(page, "MasterGrid") == []
    page = search(s, "/WebForm/smXSDDfrm03.aspx", rblStatus="1", OrderNoCheck="on", OrderNoText="XS2603050001")
    assert grid(page, "dgdDetail")[0][1] == "CP0003" and grid(page, "dgdDetail")[0][10] == "已审核"
    page = audit(s, "XS2603050001", "1", "btnCancel")
    assert grid(page, "MasterGrid") == []
    page = search(s, "/WebForm/smXSDDfrm03.aspx", OrderNoCheck="on", OrderNoText="XS2603050001")
    assert grid(page, "dgdDetail")[0][10] == "未审核"


def test_an_open_order_past_its_date_is_a_delayed_order_of_its_class():
    s, _ = sign_on("admin")
    number = new_order(s, "KH002", [("CP0002", 30)], dtJHRQ="2025-10-15")
    audit(s, number)
    launcher = s.get(BASE + "/Report/xSOReport.aspx")
    dates = dict(TextBox6="2025-10-01", TextBox5="2025-10-31", TextBox13="KH002")
    for kind, listed in (("正常订单", True), ("先行订单", False)):
        pressed = postback(s, launcher, **dict(fields(launcher), ddlClass=kind, **dates), **{"ImageButton3.x": "1", "ImageButton3.y": "1"})
        report = urljoin(pressed.url, re.search(r"window.open \('([^']+)'", pressed.text).group(1))
        assert "sClass=" + kind in report and (number in s.get(report).text) == listed


def test_advance_order_is_allocated_to_a_normal_order_and_the_allocation_deleted():
    s, _ = sign_on("admin")
    page = search(s, "/WebForm/smXSDDfrm03.aspx", rblStatus="1", OrderNoCheck="on", OrderNoText="XS2603060001")
    page = postback(s, page, **fields(page), btnDYSD="先行对应设定")
    orders = "AdvanceLinkControl$OrderGrid"
    assert grid(page, "AdvanceLinkControl_OrderGrid")[0][2] == "XS2603020001"
    assert fields(page)[row_input(page, orders, "XS2603020001", "txtQty")] == "400"
    page = postback(s, page, **dict(fields(page), **{row_input(page, orders, "XS2603020001", "chkSelect"): "on",
                                                     row_input(page, orders, "XS2603020001", "txtQty"): "150"}),
                    **{"AdvanceLinkControl$btnOK": "对应"})
    assert grid(page, "AdvanceLinkControl_OrderGrid")[0][7] == "350"
    allocated = grid(page, "AdvanceLinkControl_dgdDetail")
    assert [r[2] for r in allocated] == ["XS2603060001"] and allocated[0][7] == "150"
    page = postback(s, page, **dict(fields(page), **{row_input(page, "AdvanceLinkControl$dgdDetail", "XS2603060001", "Checkbox1"): "on"}),
                    **{"AdvanceLinkControl$btnDelete": "删除对应"})
    assert grid(page, "AdvanceLinkControl_dgdDetail") == []
    page = postback(s, page, **fields(page), **{"AdvanceLinkControl$btnClose": "关闭"})
    assert page.status_code == 200 and "AdvanceLinkControl_OrderGrid" not in page.text
    shown = postback(s, page, **fields(page), AdvanceLinkButton="先行对应查询")
    assert grid(shown, "AdvanceLinkControl_OrderGrid") == [] and 'name="AdvanceLinkControl$btnOK"' not in shown.text


def test_enquiry_and_its_drill_down_popups():
    s, _ = sign_on("admin")
    page = search(s, "/WebForm/smXSDDfrm04.aspx", rblStatus="2", OrderNoCheck="on", OrderNoText="XS2603010001")
    assert grid(page, "MasterGrid")[0][0] == "XS2603010001" and grid(page, "MasterGrid")[0][8] == "2450.0000"
    assert [r[1] for r in grid(page, "dgdDetail")] == ["CP0001", "CP0002"] and grid(page, "dgdDetail")[0][9:11] == ["300", "700"]
    detail = s.get(opened(postback(s, page, **fields(page), btnDetail="订单明细")))
    assert "销售订单--明细" in detail.text and 'value="XS2603010001"' in detail.text
    deliveries = s.get(opened(postback(s, page, **fields(page), btnReceiveData="送货明细")))
    assert "订单送货明细" in deliveries.text and grid(deliveries, "dgd")[0][:3] == ["SH2603100001", "03/10/2026", "XS2603010001"]
    invoices = s.get(opened(postback(s, page, **fields(page), btnOtherCGD="发票明细")))
    assert "订单发票明细" in invoices.text and grid(invoices, "dgd")[0][0] == "FP2603120001"
    receivables = s.get(opened(postback(s, page, **fields(page), btnPayment="应收帐款")))
    assert receivables.status_code == 200 and 'id="dgd"' in receivables.text
    allocations = s.get(opened(postback(s, page, **fields(page), AdvanceLinkButton="先行对应")))
    assert "合计对应：200" in allocations.text and grid(allocations, "dgd")[0][:3] == ["XS2603020001", "FC-HD-001", "先行订单"]
    second = pick(s, page, "dgdDetail", "CP0002")
    assert "nID=2" in opened(postback(s, second, **fields(second), btnReceiveData="送货明细"))
    sheet = postback(s, page, **fields(page), btnDC="导出")
    assert sheet.headers["Content-Disposition"].startswith("attachment; filename=XSDD")
    assert "PO=PO-HD-001" in sheet.content.decode("utf-16")


def test_normal_order_write_off_by_line_and_whole_order():
    s, _ = sign_on("admin")
    number = new_order(s, "KH003", [("CP0001", 10), ("CP0002", 20)])
    audit(s, number)
    page = search(s, "/WebForm/smXSDDfrm08.aspx", ckb1="on", txt1=number)
    assert [r[5] for r in grid(page, "dgdDetail")] == ["10", "20"]
    page = postback(s, page, **dict(fields(page), **{row_input(page, "dgdDetail", "CP0001", "chkSelect"): "on"}), btnMXHX="明细核消")
    assert [r[9] for r in grid(page, "dgdDetail")] == ["已核消", "已审核"]
    page = postback(s, page, **fields(page), btnZDHX="整单核消")
    assert [r[9] for r in grid(page, "dgdDetail")] == ["已核消", "已核消"]
    page = search(s, "/WebForm/smXSDDfrm08.aspx", ckb1="on", txt1=number, Checkbox1="on", ddlStatus="1")
    assert grid(page, "dgd") == []


def test_advance_order_write_off_export_and_allocation_enquiry():
    s, _ = sign_on("admin")
    number = new_order(s, "KH003", [("CP0003", 50)], "先行订单")
    audit(s, number)
    url = "/WebForm/SalesOrderWriteOffPage.aspx"
    page = search(s, url, ckbOrderNoFilter="on", txtOrderNoFilter=number)
    assert grid(page, "OrderGrid")[0][2] == number and grid(page, "OrderGrid")[0][11] == "0"
    sheet = postback(s, page, **fields(page), btnDC="导出")
    assert "attachment; filename=XXDD" in sheet.headers["Content-Disposition"] and number in sheet.content.decode("utf-16")
    allocations = postback(s, page, **fields(page), PrintOrderButton="对应资料")
    assert "Dict/wFmDDXXDYData.aspx?nID=" in opened(allocations)
    page = postback(s, page, **dict(fields(page), **{row_input(page, "OrderGrid", number, "chkSelect"): "on"}), WriteOffButton="核消")
    assert grid(page, "OrderGrid") == []
    page = search(s, url, ckbOrderNoFilter="on", txtOrderNoFilter=number, rblStatus="23")
    assert grid(page, "OrderGrid")[0][15] == "已核消"
    enquiry = search(s, "/WebForm/smXSDDfrm07.aspx", ckb1="on", txt1="XS2603020001")
    assert grid(enquiry, "dgd")[0][1:2] == ["XS2603020001"] and grid(enquiry, "dgd")[0][8] == "200"
    assert grid(enquiry, "dgdDetail")[0][1] == "XS2603010001" and grid(enquiry, "dgdDetail")[0][6] == "200"
