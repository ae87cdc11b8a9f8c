"""Purchasing (group P2): orders from the weekly demand, approval and print, change, write-off, enquiry, revised
orders, goods receipt to stock, and the purchasing reports."""
import re

from webforms import BASE, sign_on, postback, fields, row_link, pick, click


def text(page):
    return re.sub(r"\s+", " ", re.sub(r"<[^>]+>", " ", page.text))


def search(s, url, button="btnSearch", drop=(), **values):
    """A list page searched with the given filters, its default filters in drop taken off."""
    page = s.get(BASE + url)
    form = fields(page)
    for name in drop:
        form.pop(name, None)
    return postback(s, page, **dict(form, **values), **{button: "x"})


def row_input(page, grid, text, name):
    """The name of a control of the grid row that shows the text."""
    for cell in re.finditer("<td>%s</td>" % re.escape(text), page.text):
        row = page.text[page.text.rfind("<tr", 0, cell.start()):page.text.find("</tr>", cell.end())]
        found = re.search(r'name="(%s\$ctl\d+\$%s)"' % (grid.replace("$", r"\$"), name), row)
        if found:
            return found.group(1)


def tick(page, grid, text, **inputs):
    return dict({row_input(page, grid, text, "chkSelect"): "on"},
                **{row_input(page, grid, text, name): value for name, value in inputs.items()})


def opened(s, page, folder="/WebForm/"):
    """The page that the answer's script opens in a new window (its URL as the browser reads the script's string)."""
    url = re.search(r"window\.open ?\('([^']+)'", page.text).group(1)
    url = re.sub(r"\\u([0-9a-fA-F]{4})", lambda m: chr(int(m.group(1), 16)), url)
    return s.get(BASE + folder + url)


def sql(s, query, button="Button1"):
    page = s.get(BASE + "/Dict/FrmSQL.aspx")
    return re.findall(r"<td>([^<]*)</td>", postback(s, page, txtCode=query, **{button: "x"}).text)


def test_the_purchasing_menu_opens_the_pages():
    s, _ = sign_on("admin")
    frame = s.get(BASE + "/").text
    for page in ("puCGDwebform07", "PurchaseOrderAuditPage", "puCGDwebform05", "puCGDwebform06", "puCGDwebform04",
                 "puCGDwebform08", "PurchaseReceiptPage", "PurchaseReceiptForm", "PurchaseReceiptTrackingPage",
                 "stCGDSLfrm03", "xPOReport"):
        assert '<a href="/WebForm/%s.aspx" target="MainFrame">' % page in frame
        assert s.get(BASE + "/WebForm/%s.aspx" % page).status_code == 200


def test_orders_are_made_from_the_weekly_material_demand():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/puCGDwebform07.aspx")
    assert "1月5日" in page.text and "<td>胶壳4P</td>" in page.text
    page = postback(s, page, "LinkSupplier", **fields(page))
    page = pick(s, page, r"SupplierPicker\$ResultGrid", "GYP202")
    assert fields(page)["TextSupplierCode"] == "GYP202"
    quantity = fields(page)[row_input(page, "dgd", "YL0005", "txtCGSL")]
    price = fields(page)[row_input(page, "dgd", "YL0005", "txtCGDJ")]
    assert (quantity, price) == ("300", "0.1500")
    order = "POP20100"
    page = postback(s, page, **dict(fields(page), TextOrderCode=order, **tick(page, "dgd", "YL0005")), ButtonGenerate="生成采购单")
    assert fields(page)["TextOrderCode"] == order and row_input(page, "dgd", "YL0005", "chkSelect") not in fields(page)
    made = search(s, "/WebForm/puCGDwebform04.aspx", drop=["chkOrderDate"], chkOrderNo="on", txtOrderNo=order)
    assert "<td>%s</td><td>" % order in made.text and "YL0005</a></td><td>1</td><td>胶壳4P</td><td>300</td>" in made.text
    smt = postback(s, page, **dict(fields(page), nFGSID="2"), btnSearch="查找")
    assert "<td>YL0004</td>" in smt.text and "<td>YL0005</td>" not in smt.text
    earlier = postback(s, page, **dict(fields(page), txtMRPDate="12/15/2025"), btnSearch="查找")
    assert "12月1日" in earlier.text and "<td>YLP201</td>" in earlier.text and "<td>YL0005</td>" not in earlier.text


def test_orders_are_approved_printed_and_their_approval_cancelled():
    s, _ = sign_on("admin")
    page = search(s, "/WebForm/PurchaseOrderAuditPage.aspx", drop=["ckb2"], ckb1="on", txt1="POP20001")
    assert "<td>POP20001</td>" in page.text and "<td>未审核</td>" in page.text
    page = postback(s, page, **fields(page), btnCheck="核准")
    assert fields(page)["rblStatus"] == "1" and "<td>已审核</td>" in page.text
    report = text(opened(s, postback(s, page, **fields(page), btnPrintCGD="打印")))
    assert "华达电子有限公司" in report and "POP20001" in report and "UL1007 红色电线" in report and "合计： 70.00" in report
    assert "审核： 系统管理员" in report
    page = postback(s, page, **fields(page), btnCancel="取消核准")
    assert fields(page)["rblStatus"] == "0" and "<td>未审核</td>" in page.text


def test_approved_orders_are_changed_and_a_line_cancelled():
    s, _ = sign_on("admin")
    page = search(s, "/WebForm/puCGDwebform05.aspx", txtCGDH="POP20002")
    page = click(s, pick(s, page, "dgd", "YL0004"), "ibtUpdate")
    page = click(s, page, "ibtSave", nCGSL="450")
    assert "<td>YL0004</td><td>胶壳2P</td><td>450</td>" in page.text and "<td>已变更</td>" in page.text
    page = click(s, pick(s, page, "dgd", "YL0005"), "ibtDelete")
    assert "<td>YL0005</td>" not in page.text
    revised = search(s, "/WebForm/puCGDwebform08.aspx", OrderNoFilterCheck="on", OrderNoFilterBox="POP20002")
    assert "<td>数量 500→450</td>" in revised.text and "<td>取消</td>" in revised.text


def test_approved_orders_are_written_off_and_closed():
    s, _ = sign_on("admin")
    page = search(s, "/WebForm/puCGDwebform06.aspx", drop=["CheckOrderDate"], CheckOrderCode="on", TextOrderCode="POP20003")
    page = postback(s, page, **dict(fields(page), **tick(page, "dgdDetail", "YL0002")), btnMXHX="明细核消")
    page = postback(s, page, **dict(fields(page), **tick(page, "dgdDetail", "YL0003")), Button2="取消明细")
    assert "<td>YL0002</td>" not in page.text and "<td>YL0003</td>" not in page.text and "<td>YL0001</td>" in page.text
    page = postback(s, page, **dict(fields(page), TextOrderCode="POP20004"), btnSearch="查找")
    page = postback(s, page, **fields(page), btnZDHX="整单核消")
    assert "<td>POP20004</td>" not in page.text
    closed = search(s, "/WebForm/puCGDwebform04.aspx", drop=["chkOrderDate"], rblStatus="2", chkOrderNo="on", txtOrderNo="POP2000")
    assert "<td>POP20004</td>" in closed.text
    closed = pick(s, closed, "dgd", "POP20003")
    assert "<td>已核消</td>" in closed.text and "<td>已取消</td>" in closed.text


def test_order_enquiry_opens_the_receipts_payables_detail_and_print_of_a_line():
    s, _ = sign_on("admin")
    sql(s, "insert into paYFZK (nSHDID, sSHDBH, sFPBH, sFKDXBH, sFKDXMC, sFKBZ, dtYFRQ, dlSL, dlYFDJ, dlYFJE, nYFZKZT) "
           "values (90001, 'SLP20001', 'FPP2-0001', 'GYP201', '华达电子有限公司', 'RMB', '2026-03-10', 300, 0.5, 150, 1)", "btnExec")
    try:
        page = search(s, "/WebForm/puCGDwebform04.aspx", drop=["chkOrderDate"], rblStatus="1", chkOrderNo="on", txtOrderNo="POP20005")
        page = pick(s, page, "dgdDetail", "YL0001")
        receipts = opened(s, postback(s, page, **fields(page), btnReceiveData="收货明细"))
        assert "<td>SLP20001</td><td>01/25/2026</td>" in receipts.text and "<td>300.0000</td>" in receipts.text
        payables = opened(s, postback(s, page, **fields(page), btnPayment="应付账款"))
        assert "<td>FPP2-0001</td>" in payables.text and "<td>150.00</td>" in payables.text
        detail = opened(s, postback(s, page, **fields(page), btnDetail="明细"))
        assert "采购订单--明细" in detail.text and 'value="POP20005" name="sCGDH"' in detail.text
        report = text(opened(s, postback(s, page, **fields(page), btnPrintCGD="打印")))
        assert "POP20005" in report and "合计： 222.50" in report
    finally:
        sql(s, "delete from paYFZK where sFPBH = 'FPP2-0001'", "btnExec")


def test_revised_orders_get_a_confirmation_number_and_print():
    s, _ = sign_on("admin")
    page = search(s, "/WebForm/puCGDwebform08.aspx", OrderNoFilterCheck="on", OrderNoFilterBox="POP20005")
    assert "<td>数量 500→400</td>" in page.text
    page = postback(s, page, **dict(fields(page), **tick(page, "OrderGrid", "YL0001", txtDH="QRP2-001")), btnUpdate="确认")
    assert "<td>QRP2-001</td>" in page.text
    page = pick(s, page, "OrderGrid", "POP20005")
    report = text(opened(s, postback(s, page, **fields(page), btnDY="打印变更单")))
    assert "确认号： QRP2-001" in report and "华达电子有限公司" in report and "数量 500→400" in report and "POP20005" in report


def test_goods_are_received_inspected_posted_to_stock_and_deleted():
    s, _ = sign_on("admin")
    stock = "select coalesce(sum(dlKCSL), 0) from stYCLKC where sYCLBH = 'YL0004' and sHCBH = 'YC01'"
    before = float(sql(s, stock)[1])
    page = s.get(BASE + "/WebForm/PurchaseReceiptPage.aspx")
    page = postback(s, page, **dict(fields(page), SupplierDeliveryNoTextBox="DNP2-0100"), btnSL="收料")
    number = fields(page)["DetailControl$txtSLDH"]
    assert number and fields(page)["DetailControl$ddlHCBH"] == "YC01"
    page = postback(s, page, **dict(fields(page), **{"DetailControl$ckb1": "on", "DetailControl$txt1": "POP20006"}),
                    **{"DetailControl$btnSearch": "查找"})
    grid = "DetailControl$dgd"
    assert fields(page)[row_input(page, grid, "YL0004", "txtQty")] == "1000"
    page = postback(s, page, **dict(fields(page), **tick(page, grid, "YL0004", txtQty="600")), **{"DetailControl$btnOK": "收料"})
    assert "<td>1000</td><td>600.0000</td>" in page.text
    page = postback(s, page, **fields(page), **{"DetailControl$btnClose": "关闭"})
    assert "<td>%s</td>" % number in page.text and "<td>已收料</td>" in page.text
    # Inspection sends it back; purchasing confirms it again; inspection passes it.
    form = s.get(BASE + "/WebForm/PurchaseReceiptForm.aspx")
    form = postback(s, form, **dict(fields(form), **tick(form, "dgd", number)), btnCancel="退回")
    page = postback(s, page, **fields(page), btnSearch="查找")
    assert "<td>已退回</td>" in page.text
    page = postback(s, page, **dict(fields(page), **tick(page, "ReceiptDataGrid", number)), ConfirmPurchaseButton="采购确认")
    assert "<td>已收料</td>" in page.text
    form = s.get(BASE + "/WebForm/PurchaseReceiptForm.aspx")
    form = postback(s, form, **dict(fields(form), **tick(form, "dgd", number)), btnSLGZ="检验确认")
    assert "<td>%s</td>" % number not in form.text
    posting = s.get(BASE + "/WebForm/PurchaseReceiptTrackingPage.aspx")
    assert "<td>已检验</td>" in posting.text
    posting = postback(s, posting, **dict(fields(posting), **tick(posting, "ReceiptTrackingGrid", number)), FollowUpButton="过账")
    assert "<td>%s</td>" % number not in posting.text
    assert float(sql(s, stock)[1]) == before + 600
    posted = search(s, "/WebForm/stCGDSLfrm03.aspx", rblStatus="1", txtSLDH=number)
    assert "<td>已过账</td>" in posted.text
    posted = postback(s, posted, **dict(fields(posted), **tick(posted, "dgd", number)), btnDelete="删除")
    assert "<td>%s</td>" % number not in posted.text
    assert float(sql(s, stock)[1]) == before


def test_purchasing_reports_and_exports():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/xPOReport.aspx")
    dates = dict(TextBox1="01/01/2026", TextBox2="12/31/2026", TextBox4="01/01/2026", TextBox3="12/31/2026",
                 TextBox11="01/01/2026", TextBox9="01/31/2026", TextBox10="2026", TextBox12="1")

    def image(button, **values):
        return postback(s, page, **dict(fields(page), **dates, **values), **{button + ".x": "3", button + ".y": "3"})

    delayed = opened(s, image("ImageButton1"))
    assert "<td>POP20005</td><td>01/25/2026</td><td>YL0001</td><td>01/20/2026</td>" in delayed.text
    open_lines = opened(s, image("ImageButton2", ckbVendorCode="on", txtVendorCode="GYP201"))
    assert "<td>POP20005</td>" in open_lines.text and "<td>100.0000</td>" in open_lines.text and "GYP202" not in open_lines.text
    amounts = opened(s, image("ImageButton6"))
    assert amounts.headers["Content-Disposition"] == "attachment;filename=CBFX.xls"
    sheet = amounts.content.decode("gb2312")
    assert "<td>YL0001</td>" in sheet and "<td>150.0000</td>" in sheet and "159.00" in sheet
    for button, name, shown in (("ImageButton7", "PO", "POP20005"), ("ImageButton8", "POOWE", "POP20006"),
                                ("ImageButton9", "PODelay", "POP20005"), ("ImageButton10", "MaterialPrice", "GYP202"),
                                ("ImageButton12", "POMONTHAMOUNT", "159.0000")):
        sheet = image(button)
        assert sheet.headers["Content-Disposition"].startswith("attachment; filename=" + name + "2"), button
        assert shown in sheet.content.decode("utf-16"), button
    assert "POP20006" in image("ImageButton8", txtPoNO="POP20005").content.decode("utf-16")
    revised = text(opened(s, image("ImageButton13", txtVendorCode="GYP201", TextBox14="01/01/2026", TextBox13="12/31/2026")))
    assert "华达电子有限公司" in revised and "数量 500→400" in revised
