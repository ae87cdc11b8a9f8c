"""Purchasing, part 1: suppliers, buyers, raw-material quotes, purchase order entry and the open lines of a material."""
import re

from webforms import BASE, sign_on, postback, fields, row_link, pick, click, links, alerts


def test_suppliers_are_kept_printed_and_exported():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/acGYSDAForm01.aspx"
    page = s.get(url)
    assert "供应商档案--列表" in page.text and "GYS002" in links(page)
    page = click(s, click(s, page, "ibtInsert"), "ibtSave", sGYSBH="GYS009", sGYSJC="测试五金", sGYSMC="测试五金厂",
                 sSKBZ="USD", nJSFS="2", sGYSDZ="示例路 9 号")
    assert "GYS009" in links(page)
    page = click(s, pick(s, page, "dgd", "GYS009"), "ibtUpdate")
    assert fields(page)["sSKBZ"] == "USD" and fields(page)["sYHID"] == "1"
    page = click(s, page, "ibtSave", sGYSJC="测试五金2")
    assert "<td>测试五金2</td>" in page.text
    page = click(s, pick(s, page, "dgd", "GYS009"), "ibtUpdate")
    assert fields(page)["sGYSDZ"] == "示例路 9 号"  # the multi-line address, saved untouched, is as typed
    assert alerts(click(s, page, "ibtSave", nJSFS=""))[0].startswith("操作数据库错误")
    page = s.get(url)
    printed = postback(s, page, **dict(fields(page), txtsGYSBH="GYS00"), btnDY="打印")
    report = s.get(BASE + "/WebForm/" + re.search(r"window.open \('(rptVendor.aspx\?[^']+)'", printed.text).group(1)).text
    assert "示例住友电线代理有限公司<br>示例市示例区电线路 1 号" in report and "<td>GYS009</td><td>测试五金厂<br>示例路 9 号</td>" in report
    assert "<td>USD</td><td>月结30天</td>" in report
    sheet = postback(s, page, **fields(page), btnDC="导出")
    assert "attachment" in sheet.headers["Content-Disposition"] and "测试五金2" in sheet.content.decode("utf-16")
    page = click(s, pick(s, page, "dgd", "GYS009"), "ibtDelete")
    assert "GYS009" not in links(page)


def test_buyers_keep_every_field_through_load_and_save():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/puCGYDAform01.aspx"
    page = s.get(url)
    assert "CGY01" in links(page) and "<td>王采购</td>" in page.text
    page = click(s, click(s, page, "ibtInsert"), "ibtSave", sCGYBH="CGY09", sCGYMC="赵采购")
    assert "CGY09" in links(page)
    page = pick(s, page, "ArchiveGrid", "CGY09")
    assert 'value="赵采购"' in page.text
    page = click(s, click(s, page, "ibtUpdate"), "ibtSave", sCGYMC="赵采购2")
    assert "<td>赵采购2</td>" in page.text and not alerts(page)
    page = pick(s, page, "ArchiveGrid", "CGY09")
    assert 'value="CGY09"' in page.text and 'value="赵采购2"' in page.text
    page = click(s, pick(s, s.get(url), "ArchiveGrid", "CGY09"), "ibtDelete")
    assert "CGY09" not in links(page)


def test_material_quotes_are_kept_with_the_pickers_and_listed_per_material():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/puYLBJfrm01.aspx"
    page = s.get(url)
    assert "原料报价--列表" in page.text and fields(page)["txtdtBJRQ"]
    page = click(s, page, "ibtInsert")
    page = pick(s, postback(s, page, "lbtnGYSBH", **fields(page)), r"UCacGYSDA1\$ResultGrid", "GYS003")
    page = pick(s, postback(s, page, "lbtnYCLBH", **fields(page)), r"UCteYCLDA1\$dgd", "YL0005")
    assert fields(page)["sGYSBH"] == "GYS003" and fields(page)["sYCLBH"] == "YL0005"
    page = click(s, page, "ibtSave", sBJDH="BJ0009", dtBJRQ="12/1/2026", dlBJDJ="0.12", nZDCGL="500", sCGY="王采购", sCGDD="国内")
    page = postback(s, page, **dict(fields(page), txtdtBJRQ="", txtsYCLBH="YL0005"), btnSearch="查找")
    assert "BJ0009" in links(page) and "<td>华强五金</td>" in page.text and "<td>0.1200</td>" in page.text
    page = click(s, pick(s, page, "dgd", "BJ0009"), "ibtUpdate")
    assert alerts(click(s, page, "ibtSave", sYCLBH="YL9999")) == ["供应商编号或物料编号不正确!"]
    page = click(s, page, "ibtSave", dlBJDJ="0.15")
    assert "<td>0.1500</td>" in page.text
    quotes = s.get(BASE + "/Dict/wFmYLBJQD.aspx?nID=YL0005").text
    assert "原料报价清单列表" in quotes and "<td>BJ0009</td>" in quotes and "BJ0002" not in quotes
    page = click(s, pick(s, page, "dgd", "BJ0009"), "ibtDelete")
    assert "BJ0009" not in links(page)


def test_purchase_order_entry_with_pickers_quote_price_and_numbering():
    s, _ = sign_on("admin")
    page = click(s, s.get(BASE + "/WebForm/PurchaseOrderPage.aspx"), "ibtInsert")
    page = pick(s, postback(s, page, "lbtnGYS", **fields(page)), r"SupplierPicker\$ResultGrid", "GYS001")
    page = pick(s, postback(s, page, "lbtnYLBH", **fields(page)), r"MaterialPicker\$dgd", "YL0001")
    assert fields(page)["sGYSBH"] == "GYS001" and fields(page)["sYCLBH"] == "YL0001"
    assert fields(page)["dlCGDJ"] == "0.4800"
    page = postback(s, page, "lbtnCGDJ", **fields(page))
    assert links(page)[-2:] == ["BJ0002", "BJ0001"]
    page = pick(s, page, r"PriceQuotePicker\$dgd", "BJ0001")
    assert fields(page)["dlCGDJ"] == "0.5000"
    page = click(s, page, "ibtSave", dtCGDRQ="12/14/2026", nCGSL="800", dtJHRQ="12/30/2026")
    order = fields(page)["txtCGDH"]
    assert re.match(r"CG\d{10}$", order) and links(page).count(order) == 1
    assert "<td>1</td><td>GYS001</td><td>住友代理</td>" in page.text and "<td>0.5000</td><td>400.0000</td>" in page.text
    page = click(s, page, "ibtInsert")
    page = postback(s, page, "sYCLBH", **dict(fields(page), sYCLBH="YL0001"))
    page = click(s, page, "ibtSave", nCGSL="200")
    assert links(page).count(order) == 2 and "<td>2</td><td>GYS001</td>" in page.text
    line = re.search(r"<td>(\d+)</td><td><a[^>]*>%s</a></td><td>2</td>" % order, page.text).group(1)
    page = click(s, click(s, pick(s, page, "dgd", order), "ibtUpdate"), "ibtSave", nCGSL="250")
    assert "<td>250</td>" in page.text
    detail = s.get(BASE + "/WebForm/PurchaseOrderDetailPage.aspx?nCGDID=" + line).text
    assert "采购订单--明细" in detail and 'value="%s"' % order in detail and 'value="250"' in detail and 'value="0.48"' in detail
    for _ in range(2):
        page = click(s, pick(s, page, "dgd", order), "ibtDelete")
    assert order not in links(page)


def test_open_order_lines_of_a_material():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Dict/wFmCGDMXLB.aspx?nID=YL0001").text
    assert page.count("<td>CG0001</td>") == 2 and "CG0002" not in page
    assert "<td>3000</td><td>0</td><td>3000</td><td>M</td><td>GYS001</td><td>住友代理</td>" in page
