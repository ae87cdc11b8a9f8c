"""Sales, delivery notes and invoices: entry from approved orders, approval, enquiry, edit after approval, invoice-status
write-off; invoice entry from delivery notes, approval, enquiry and printouts."""
import html
import re

from webforms import BASE, sign_on, postback, fields, row_link

NOTE = "UCsmXSDDforprSHD1$"
INVOICE = "UCsmSHDforprFP1$"


def press(s, page, button, **values):
    return postback(s, page, **dict(fields(page), **values), **{button: "x"})


def pick(s, page, grid, text, column=0):
    return postback(s, page, row_link(page, grid, text, column), **fields(page))


def grid(page, name):
    """The rows of a grid as lists of cell texts."""
    body = page.text.split('id="%s"' % name)[1].split("</table>")[0]
    return [[html.unescape(re.sub(r"<[^>]+>", "", c)).strip() for c in re.findall(r"<td[^>]*>(.*?)</td>", row, re.S)]
            for row in re.findall(r"<tr.*?</tr>", body, re.S)[1:] if "colspan" not in row]


def value(page, name):
    """A text box's value, disabled or not."""
    found = re.search(r'<input[^>]*value="([^"]*)"[^>]*name="%s"' % re.escape(name), page.text)
    return html.unescape(found.group(1)) if found else ""


def row_input(page, grid_name, text, name):
    """The name of a control of the grid row that shows the text."""
    for row in re.findall(r"<tr.*?</tr>", page.text.split('id="%s"' % grid_name.replace("$", "_"))[1], re.S):
        found = re.search(r'name="(%s\$ctl\d+\$%s)"' % (re.escape(grid_name), name), row)
        if found and "<td>%s</td>" % text in row:
            return found.group(1)


def search(s, url, **filters):
    """A list page searched with the given filters and without its default date filter."""
    page = s.get(BASE + url)
    data = {k: v for k, v in fields(page).items() if k not in ("ckb2", "ByDateCheck", "ckbDateFilter")}
    return postback(s, page, **dict(data, **filters), btnSearch="查找")


def enter_note(s, order, product, qty, **packing):
    """A new delivery note from an approved order line through the entry page and its order-line picker: the entry
    page once the picker is closed, and the note's number."""
    page = press(s, s.get(BASE + "/WebForm/smSHDfrm01.aspx"), "btnAdd")
    page = postback(s, page, "lbtnKHDA", **fields(page))
    page = pick(s, page, r"UCacKHDA1\$ResultGrid", "KH001")
    assert fields(page)["sKHBH"] == "KH001" and "深圳市宝安区" in fields(page)["sSHDZ"]
    page = press(s, page, "btnAddDetail", dtSHRQ="04/01/2026", sYSFS="空运")
    page = press(s, page, NOTE + "btnSearch", **{NOTE + "OrderNoFilter": order})
    lines = NOTE + "ResultGrid"
    assert row_input(page, lines, product, "chkSelect"), page.text
    given = {row_input(page, lines, product, "chkSelect"): "on", row_input(page, lines, product, "txtQty"): str(qty)}
    given.update({row_input(page, lines, product, box): v for box, v in packing.items()})
    page = press(s, page, NOTE + "btnOK", **given)
    number = value(page, NOTE + "DeliveryNoTextBox")
    assert number.startswith("SH")
    return press(s, page, NOTE + "btnClose"), number


def approve_note(s, number):
    page = search(s, "/WebForm/smSHDfrm02.aspx", ckb4="on", txt4=number, rblStatus="0")
    assert [r[0] for r in grid(page, "dgd")] == [number]
    return press(s, page, "btnCheck")


def test_delivery_note_is_entered_from_an_approved_order_and_deleted():
    s, _ = sign_on("admin")
    page, number = enter_note(s, "SOC0001", "CP0001", 10, txtDXZL="0.05", txtBZXS="2", txtJZL="0.3", txtZZL="0.4", txtXX="纸箱", txtXH="N1")
    line = [r for r in grid(page, "dgd") if r[1] == number]
    assert line and line[0][4:9] == ["SOC0001", "PO-C01", "CP0001", "电源线束A", "10"] and line[0][12] == "空运"
    page = pick(s, page, "dgd", number)
    assert value(page, "dlBZDXZL") == "0.05" and value(page, "nBZXS") == "2" and value(page, "dlBZJZ") == "0.6"
    page = press(s, press(s, page, "btnUpdate"), "btnSave", nSHSL="12", sBZXH="N1-N2")
    assert [r[8] for r in grid(page, "dgd") if r[1] == number] == ["12"] and value(page, "sBZXH") == "N1-N2"
    page = press(s, pick(s, page, "dgd", number), "btnDelete")
    assert number not in [r[1] for r in grid(page, "dgd")]


def test_delivery_note_is_approved_and_its_approval_cancelled():
    s, _ = sign_on("admin")
    page = approve_note(s, "SHC0001")
    assert grid(page, "dgd") == []
    page = search(s, "/WebForm/smSHDfrm02.aspx", ckb4="on", txt4="SHC0001", rblStatus="1")
    assert [r[0] for r in grid(page, "dgd")] == ["SHC0001"] and grid(page, "dgdDetail")[0][13] == "未开票"
    page = press(s, page, "btnCancel")
    assert grid(page, "dgd") == []
    page = search(s, "/WebForm/smSHDfrm02.aspx", ckb4="on", txt4="SHC0001", rblStatus="0")
    assert [r[0] for r in grid(page, "dgd")] == ["SHC0001"]


def menu(s):
    return re.findall(r'<a href="(/WebForm/[^"]+)" target="MainFrame">', s.get(BASE + "/Default.aspx").text)


def test_delivery_notes_are_found_by_status_and_filters():
    s, _ = sign_on("admin")
    assert {"/WebForm/%s.aspx" % p for p in ("smSHDfrm01", "smSHDfrm02", "DeliveryNoteSearchPage", "DeliveryNoteEditPage",
                                              "DeliveryNoteWriteOffPage")} <= set(menu(s))
    url = "/WebForm/DeliveryNoteSearchPage.aspx"
    found = lambda status, **f: [r[0] for r in grid(search(s, url, ckb4="on", txt4="SHC", rblStatus=status, **f), "dgd")]
    assert found("0") == ["SHC0001"]
    assert found("1") == ["SHC0002", "SHC0003", "SHC0004"]
    assert found("2") == ["SHC0009"]
    assert found("1", ckb7="on", sYSFS="海运") == ["SHC0002"]
    assert found("1", ckb3="on", txt3="KH002") == ["SHC0004"]
    page = search(s, url, ckb4="on", txt4="SHC0002", rblStatus="1")
    assert [(r[3], r[5]) for r in grid(page, "dgdDetail")] == [("CP0001", "300"), ("CP0002", "100")]


def test_approved_delivery_note_is_changed_and_deleted():
    s, _ = sign_on("admin")
    number = enter_note(s, "SOC0001", "CP0002", 9)[1]
    approve_note(s, number)
    url = BASE + "/WebForm/DeliveryNoteEditPage.aspx"
    page = press(s, s.get(url), "btnSearch", txtSHDH=number)
    assert [r[1] for r in grid(page, "dgd")] == [number]
    page = press(s, pick(s, page, "dgd", number), "btnUpdate")
    page = press(s, page, "btnSave", nSHSL="8", sBZXH="E1", sYSFS="快递")
    assert grid(page, "dgd")[0][8] == "8" and grid(page, "dgd")[0][12] == "快递" and value(page, "sBZXH") == "E1"
    page = press(s, pick(s, page, "dgd", number), "btnDelete")
    assert grid(page, "dgd") == []
    assert grid(search(s, "/WebForm/DeliveryNoteSearchPage.aspx", ckb4="on", txt4=number, rblStatus="1"), "dgd") == []


def test_invoice_status_of_approved_lines_is_written_off():
    s, _ = sign_on("admin")
    number = enter_note(s, "SOC0001", "CP0002", 5)[1]
    approve_note(s, number)
    page = search(s, "/WebForm/DeliveryNoteWriteOffPage.aspx", ckb4="on", txt4=number)
    assert [r[14] for r in grid(page, "dgdDetail")] == ["未开票"]
    page = press(s, page, "btnMXHX", **{row_input(page, "dgdDetail", "CP0002", "chkSelect"): "on"})
    assert [r[14] for r in grid(page, "dgdDetail")] == ["已核销"]


def test_invoice_is_entered_from_delivery_notes_changed_and_deleted():
    s, _ = sign_on("admin")
    page = press(s, s.get(BASE + "/WebForm/SalesInvoiceEditPage.aspx"), "btnAdd")
    page = postback(s, page, "lbtnKHBH", **fields(page))
    page = pick(s, page, r"CustomerSearchControl\$ResultGrid", "KH001")
    assert fields(page)["sKHMC"].startswith("华电科技有限公司") and fields(page)["sFPLXR"] == "" and fields(page)["sBZ"] == "HKD"
    page = press(s, page, "btnAddDetail", dtFPRQ="04/02/2026", dtJHRQ="04/10/2026", sLoading="Shenzhen", sVessel="Truck 9")
    page = press(s, page, INVOICE + "btnSearch", **{INVOICE + "txtSHDBH": "SHC0002"})
    lines = INVOICE + "dgd"
    assert [(r[7], r[10], r[12], r[17]) for r in grid(page, lines.replace("$", "_"))] == [
        ("CP0001", "300", "1.2000", "0"), ("CP0002", "100", "2.5000", "0")]
    assert fields(page)[row_input(page, lines, "CP0001", "txtFPSL")] == "300"
    page = press(s, page, INVOICE + "btnOK", **{row_input(page, lines, "CP0001", "chkSelect"): "on",
                                                 row_input(page, lines, "CP0001", "txtDJ"): "1.3"})
    assert [r[7] for r in grid(page, lines.replace("$", "_"))] == ["CP0002"]
    page = press(s, page, INVOICE + "btnClose")
    rows = grid(page, "ItemsGrid")
    number = rows[0][1]
    assert len(rows) == 1 and number.startswith("FP") and rows[0][4:] == ["SHC0002", "PO-C01", "CP0001", "电源线束A", "300", "PCS", "1.3000", "390.0000", "HKD"]
    page = press(s, pick(s, page, "ItemsGrid", number), "btnUpdate")
    page = press(s, page, "btnSave", sFPBZ="分批出货")
    assert "分批出货" in page.text and value(page, "sLoading") == "Shenzhen"
    page = press(s, pick(s, page, "ItemsGrid", number), "btnDelete")
    assert grid(page, "ItemsGrid") == []


def report(s, page):
    """The printout a page's print button opens."""
    url = re.search(r"window.open \('\.\./Report/([^']+)'", page.text).group(1)
    return s.get(BASE + "/Report/" + url.encode().decode("unicode_escape"))


def test_invoice_is_approved_printed_and_its_approval_cancelled():
    s, _ = sign_on("admin")
    url = "/WebForm/SalesInvoiceAuditPage.aspx"
    page = search(s, url, ByInvoiceNoCheck="on", InvoiceNoFilterBox="FPC0002", rblStatus="0")
    assert [r[0] for r in grid(page, "MasterGrid")] == ["FPC0002"]
    page = press(s, page, "btnCheck")
    assert [(r[0], r[5], r[7]) for r in grid(page, "MasterGrid")] == [("FPC0002", "250.0000", "已核准")]
    billed = search(s, "/WebForm/DeliveryNoteSearchPage.aspx", ckb4="on", txt4="SHC0003", rblStatus="1")
    assert [r[13] for r in grid(billed, "dgdDetail")] == ["已开票"]
    printed = report(s, press(s, page, "btnPrintFP"))
    for text in ("FPC0002", "华电科技有限公司", "(KH001)", "月结30天", "PO-C01", "电源线束A", "1.2500", "250.00", "1/1"):
        assert text in printed.text, text
    page = press(s, page, "btnCancel")
    assert [(r[0], r[7]) for r in grid(page, "MasterGrid")] == [("FPC0002", "未核准")]
    billed = search(s, "/WebForm/DeliveryNoteSearchPage.aspx", ckb4="on", txt4="SHC0003", rblStatus="1")
    assert [r[13] for r in grid(billed, "dgdDetail")] == ["未开票"]


def test_invoices_are_found_by_their_filters_and_printed():
    s, _ = sign_on("admin")
    assert {"/WebForm/%s.aspx" % p for p in ("SalesInvoiceEditPage", "SalesInvoiceAuditPage", "InvoiceListPage")} <= set(menu(s))
    url = "/WebForm/InvoiceListPage.aspx"
    found = lambda status, **f: [r[0] for r in grid(search(s, url, rblStatus=status, **f), "MasterGrid")]
    assert found("0", ckbInvoiceNoFilter="on", txtInvoiceNoFilter="FPC") == ["FPC0002"]
    assert found("2", ckbInvoiceNoFilter="on", txtInvoiceNoFilter="FPC") == ["FPC0009"]
    assert found("1", ckbShipDocFilter="on", txtUnusedText="SHC0004") == ["FPC0001"]
    assert found("1", ckbShipDocFilter="on", txtUnusedText="SHC0003") == []
    assert found("1", ckbSalesNoFilter="on", txtSalesNoFilter="SOC0002", ckbCustomerCodeFilter="on", txtCustomerCodeFilter="KH002") == ["FPC0001"]
    page = search(s, url, rblStatus="1", ckbDeliveryFilter="on", txtDeliveryFilter="PO-C02")
    assert [(r[3], r[5], r[8]) for r in grid(page, "dgdDetail")] == [("CP0003", "100", "300.0000")]
    invoice = report(s, press(s, page, "btnPrintFP")).text
    for text in ("FPC0001", "东明电器有限公司", "王小姐", "月结60天", "排线C", "3.0000", "300.00", "货到付款"):
        assert text in invoice, text
    packing = report(s, press(s, page, "btnPrintZXD")).text
    for text in ("FPC0001", "东莞市长安镇 仓库", "软排线 C 型", "D1-D4", ">4</span>", ">20.00</span>", ">22.00</span>", "Shenzhen", "Truck 8"):
        assert text in packing, text
