"""Sales, group A: customers (upkeep, export, printout, the customer picker), customer quotations and product quotations."""
import re

from webforms import BASE, sign_on, postback, fields, row_link, pick, click, links


def texts(page):
    """Every text box and text area of a page by name, enabled or not, with its text."""
    boxes = {}
    for tag in re.findall(r'<input type="text"[^>]*>', page.text):
        value = re.search(r'value="([^"]*)"', tag)
        boxes[re.search(r'name="([^"]+)"', tag).group(1)] = value.group(1) if value else ""
    for name, body in re.findall(r'<textarea[^>]* name="([^"]+)"[^>]*>(.*?)</textarea>', page.text, re.S):
        boxes[name] = body.lstrip("\r\n")
    return boxes


def grid(page, name):
    return page.text.split('id="%s"' % name)[1].split("</table>")[0]


def test_customers_are_listed_added_changed_exported_printed_and_deleted():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/acKHDAfrm01.aspx"
    assert '<a href="/WebForm/acKHDAfrm01.aspx" target="MainFrame">客户档案</a>' in s.get(BASE + "/").text
    page = s.get(url)
    assert "客户档案--列表" in page.text and ["KH001", "KH002", "KH003"] == links(page)[:3]
    page = click(s, click(s, page, "ibtInsert"), "ibtSave", sKHBH="KH009", sKHJC="测试", sKHMC="测试电子有限公司",
                 sKHDZ="广州市天河区", sKHLXDH="020-1234", sSKBZ="USD", nJSFS="3", nSHDBH="on")
    assert "KH009" in links(page)
    page = click(s, pick(s, page, "dgd", "KH009"), "ibtUpdate")
    assert fields(page)["nJSFS"] == "3" and fields(page)["sSKBZ"] == "USD" and fields(page)["nSHDBH"] == "on"
    page = click(s, page, "ibtSave", sKHLXR="赵先生")
    assert "<td>赵先生</td>" in page.text
    printed = postback(s, page, **dict(fields(page), txtsKHBH="KH009"), btnDY="打印")
    report = s.get(BASE + "/WebForm/" + re.search(r"window.open \('(rptCustomer.aspx\?[^']+)'", printed.text).group(1)).text
    assert "<td>KH009</td><td>测试电子有限公司<br>广州市天河区</td><td>赵先生</td><td>020-1234</td>" in report
    assert "<td>月结60天</td>" in report and "KH001" not in report
    sheet = postback(s, page, **dict(fields(page), txtsKHBH="KH009"), btnDC="导出")
    assert sheet.headers["Content-Disposition"].startswith("attachment; filename=KH")
    assert "KH009\t测试\t测试电子有限公司" in sheet.content.decode("utf-16")
    page = click(s, pick(s, s.get(url), "dgd", "KH009"), "ibtDelete")
    assert "KH009" not in links(page)


def test_customer_picker_searches_and_closes():
    s, _ = sign_on("admin")
    page = click(s, s.get(BASE + "/WebForm/smKHBJfrm01.aspx"), "ibtInsert")
    page = postback(s, page, "CustomerCodeLink", **fields(page))
    assert {"华电", "东明", "远航"} <= set(links(page))
    found = postback(s, page, **dict(fields(page), **{"CustomerSelector$CustomerShortNameBox": "远"}),
                     **{"CustomerSelector$btnOK": "查找"})
    assert "<td>KH003</td>" in grid(found, "CustomerSelector_ResultGrid") and "华电" not in links(found)
    closed = postback(s, found, **fields(found), **{"CustomerSelector$btnClose": "关闭"})
    assert closed.status_code == 200 and "CustomerSelector_ResultGrid" not in closed.text


def test_customer_quotation_with_pickers_cost_lines_and_delivery_place():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/smKHBJfrm01.aspx"
    page = click(s, s.get(url), "ibtInsert")
    page = pick(s, postback(s, page, "CustomerCodeLink", **fields(page)), r"CustomerSelector\$ResultGrid", "东明")
    page = pick(s, postback(s, page, "ProductCodeLink", **fields(page)), r"ProductSelector\$ResultGrid", "CP0001")
    assert fields(page)["sKHBH"] == "KH002" and fields(page)["sCPBH"] == "CP0001"
    cost = postback(s, page, "BomLink", **fields(page))
    assert 'id="sSHDD"' not in cost.text and "<td>YL0003</td>" in grid(cost, "BomSelector_dgdBOMLJ")
    assert fields(cost)["BomSelector$txtJGCB"] == "0.3400" and 'disabled="disabled" id="BomSelector_btnCBJS"' in cost.text
    page = postback(s, cost, **fields(cost), **{"BomSelector$btnClose": "关闭"})
    assert '<select name="sSHDD"' in page.text and "BomSelector_dgdBOMLJ" not in page.text
    page = click(s, page, "ibtSave", sBJDH="KB0009", dlBJDJ="1.5", nZDDGL="2000", sJHQZQ="10天", sSHDD="深圳", sBJBZ="含运费")
    assert "KB0009" in links(page)
    assert "<td>KH002</td><td>东明</td><td>CP0001</td><td>电源线束A</td><td>1.5000</td><td>RMB</td><td>PCS</td><td>2000</td>" in page.text
    page = click(s, pick(s, page, "BomGrid", "KB0009"), "ibtUpdate")
    assert fields(page)["sSHDD"] == "深圳" and texts(page)["sBJBZ"] == "含运费"
    page = click(s, page, "ibtSave", sSHDD="东莞")
    assert "<td>10天</td><td>东莞</td>" in page.text
    sheet = postback(s, page, **fields(page), btnDC="导出")
    assert "attachment" in sheet.headers["Content-Disposition"] and "KB0009" in sheet.content.decode("utf-16")
    page = click(s, pick(s, s.get(url), "BomGrid", "KB0009"), "ibtDelete")
    assert "KB0009" not in links(page)


def test_product_quotation_keeps_every_field_and_its_cost_lines_then_is_approved_listed_and_printed():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/ProductQuotationEditPage.aspx"
    page = click(s, s.get(url), "ibtInsert")
    page = pick(s, postback(s, page, "lbtnKHBH", **fields(page)), r"CustomerSelector\$ResultGrid", "远航")
    page = pick(s, postback(s, page, "lbtnCPBH", **fields(page)), r"ProductSelector\$ResultGrid", "CP0001")
    assert fields(page)["sKHBH"] == "KH003" and fields(page)["sCPBH"] == "CP0001"
    cost = postback(s, page, "lbtnCPCB", **fields(page))
    prices = sorted(k for k in fields(cost) if k.endswith("$txtDJ"))
    cost = postback(s, cost, **dict(fields(cost), **dict(zip(prices, ["0.5", "0.05", "0.08"]))), **{"BomSelector$btnCBJS": "计算"})
    assert fields(cost)["BomSelector$txtYLCB"] == "0.3300" and fields(cost)["BomSelector$txtCBHJ"] == "0.6700"
    page = postback(s, cost, **fields(cost), **{"BomSelector$btnClose": "关闭"})
    assert fields(page)["dlBJDJ"] == "0.6700"
    entered = dict(sBJDH="BJ0009", sJHQZQ="30天", nZDDGL="500", dlYLBL="1.1", dlJGBL="1.2", dlGLFBL="1.05", sBJBZ="含包装")
    page = click(s, page, "ibtSave", **entered)
    assert "BJ0009" in links(page)
    page = pick(s, s.get(url), "ResultGrid", "BJ0009")
    shown = {name: texts(page)[name] for name in entered}
    assert shown == dict(entered, dlYLBL="1.1000", dlJGBL="1.2000", dlGLFBL="1.0500")
    assert (texts(page)["sKHBH"], texts(page)["sCPBH"], texts(page)["dlBJDJ"], texts(page)["sXSY"]) == ("KH003", "CP0001", "0.6700", "系统管理员")
    assert texts(page)["dtBJRQ"] == texts(page)["txtdtBJRQ"]
    page = click(s, click(s, page, "ibtUpdate"), "ibtSave", sJHQZQ="25天", sBJBZ="含包装")
    page = pick(s, page, "ResultGrid", "BJ0009")
    assert (texts(page)["sJHQZQ"], texts(page)["dlGLFBL"], texts(page)["sBJBZ"], texts(page)["sKHBH"]) == ("25天", "1.0500", "含包装", "KH003")
    listing = BASE + "/WebForm/ProductQuotationListPage.aspx"
    page = s.get(listing)
    assert links(page) == ["BJ0009"] and fields(page)["txtHJ"] == "0.6700"
    tick = re.search(r'name="(ResultGrid\$ctl\d+\$chkSelect)"', page.text).group(1)
    page = postback(s, page, **dict(fields(page), **{tick: "on"}), btnCheck="核准")
    assert "BJ0009" not in links(page)
    page = postback(s, page, **dict(fields(page), rblStatus="1"), btnSearch="查询")
    assert links(page) == ["BJ0009"]
    assert "<td>YL0001</td><td>电线红</td><td>22AWG</td><td>M</td><td>0.3000</td><td>0.5000</td><td>0.1500</td>" in grid(page, "dgdDetail")
    assert "<td>GX03</td><td>装配</td><td>1</td><td>0.1000</td><td>0.1000</td><td>3</td>" in grid(page, "ProcessGrid")
    assert (fields(page)["txtCLF"], fields(page)["ProcessTotalBox"], fields(page)["txtHJ"]) == ("0.3300", "0.3400", "0.6700")
    printed = postback(s, page, **fields(page), btnPrint="打印")
    report = s.get(BASE + "/WebForm/" + re.search(r"window.open \('(rptCPCBFX.aspx\?[^']+)'", printed.text).group(1)).text
    assert "远航" in report and "电线红" in report and "装配" in report
    tick = re.search(r'name="(ResultGrid\$ctl\d+\$chkSelect)"', page.text).group(1)
    page = postback(s, page, **dict(fields(page), **{tick: "on"}), btnCancel="取消核准")
    assert "BJ0009" not in links(page)
    page = click(s, pick(s, s.get(url), "ResultGrid", "BJ0009"), "ibtDelete")
    assert "BJ0009" not in links(page)
