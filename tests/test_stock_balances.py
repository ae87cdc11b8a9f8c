"""Stock, group S2: material stock queries, adjustment, stock by business unit and the ledger; finished-goods stock,
receipt from packing records and dispatch against delivery notes; stock counts with their sheets and quick entry;
warehouses. The seed of the group: clerk WS2, materials S2YL01-03 in store S2YC, the seed products in store S2CP,
work order S2GZ0001 with packing records, delivery note S2SH0001 and dispatches of clerk S2分页员."""
import datetime
import html
import random
import re

from webforms import BASE, sign_on, postback, fields, row_link, click

TODAY = datetime.date.today().strftime("%m/%d/%Y")


def text(page):
    return re.sub(r"\s+", " ", re.sub(r"<[^>]+>", " ", page.text))


def pick(s, page, grid, text, **values):
    return postback(s, page, row_link(page, grid, text), **dict(fields(page), **values))


def press(s, page, button, **values):
    return postback(s, page, **dict(fields(page), **values), **{button: "x"})


def rows(page, grid):
    """The rows of a grid as lists of cell texts (the pager row left out)."""
    body = page.text.split('id="%s"' % grid)[1].split("</table>")[0]
    found = []
    for row in re.findall(r"<tr[^>]*>(.*?)</tr>", body, re.S)[1:]:
        cells = [html.unescape(re.sub(r"<[^>]+>|&nbsp;", "", c)).strip() for c in re.findall(r"<td[^>]*>(.*?)</td>", row, re.S)]
        if len(cells) > 2:
            found.append(cells)
    return found


def row_input(page, grid, text, name):
    """The name of a control of the grid row that shows the text."""
    for cell in re.finditer(r"<td>%s</td>|>%s</a>" % (re.escape(text), re.escape(text)), page.text):
        row = page.text[page.text.rfind("<tr", 0, cell.start()):page.text.find("</tr>", cell.end())]
        found = re.search(r'name="(%s\$ctl\d+\$%s)"' % (re.escape(grid), name), row)
        if found:
            return found.group(1)


def tick(page, grid, text, **inputs):
    return dict({row_input(page, grid, text, "chkSelect"): "on"},
                **{row_input(page, grid, text, name): value for name, value in inputs.items()})


def next_page(s, page, grid):
    """The grid's next page (the pager's '>' link)."""
    link = re.search(r"href=\"javascript:__doPostBack\(&#39;(%s\$ctl\d+\$ctl\d+)&#39;,&#39;&#39;\)\">&gt;</a>" % re.escape(grid), page.text)
    return postback(s, page, link.group(1), **fields(page))


def opened(s, page, folder="/WebForm/"):
    """The page that the answer's script opens in a new window."""
    url = re.search(r"window\.open ?\('([^']+)'", page.text).group(1)
    url = re.sub(r"\\u([0-9a-fA-F]{4})", lambda m: chr(int(m.group(1), 16)), url)
    return s.get(BASE + folder + url)


def fg_stock(s, warehouse, product):
    """A product's stock in a finished-goods store, from the finished-goods stock query."""
    page = s.get(BASE + "/WebForm/stCPKCfrm01.aspx")
    page = press(s, page, "btnSearch", ddlHCBH=warehouse, chkProductCode="on", TextBox1=product)
    found = [r for r in rows(page, "dgd") if r[0] == product]
    return int(found[0][5]) if found else 0


def material_stock(s, material):
    page = s.get(BASE + "/Statements/MaterialStockPage.aspx")
    page = press(s, page, "btnSearch", chkProductCode="on", TextBox1=material, ckbHCBH="on", ddlHCBH="S2YC")
    return float(fields(page)["TextBox4"].replace(",", ""))


def test_the_stock_menu_opens_the_pages():
    s, _ = sign_on("admin")
    frame = s.get(BASE + "/").text
    for url in ("/Statements/MaterialStockPage.aspx", "/Statements/ConsumableStockPage.aspx", "/Statements/stYCLKCinfofrm01.aspx",
                "/WebForm/ConsumableLedgerPage.aspx", "/WebForm/stCPKCfrm01.aspx", "/st/stCPKCfrm02.aspx",
                "/WebForm/stCPJCfrm01.aspx", "/WebForm/stCPJCfrm02.aspx", "/WebForm/stCPJCfrm03.aspx",
                "/WebForm/stCPCCfrm01.aspx", "/WebForm/stCPCCfrm02.aspx", "/WebForm/stCPCCfrm03.aspx",
                "/WebForm/frmWLPDfrm01.aspx", "/WebForm/StockCountPage.aspx", "/WebForm/stHCDAfrm01.aspx"):
        assert '<a href="%s" target="MainFrame">' % url in frame
        assert s.get(BASE + url).status_code == 200, url


def test_material_stock_is_queried_with_totals():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Statements/MaterialStockPage.aspx")
    page = press(s, page, "btnSearch", chkProductCode="on", TextBox1="S2YL01", ckbHCBH="on", ddlHCBH="S2YC")
    assert "1条" in page.text and [r[:6] for r in rows(page, "dgd")] == [["S2YL01", "S2蓝线", "DX", "M", "S2YC", "500.0000"]]
    assert fields(page)["TextBox4"] == "500.000" and fields(page)["Textbox3"] == "250.000"
    page = press(s, page, "btnSearch", chkProductCode="", Checkbox3="on", ddlWLY="WS2")
    amounts = [float(r[9]) for r in rows(page, "dgd")]
    assert "3条" in page.text and float(fields(page)["Textbox3"].replace(",", "")) == round(sum(amounts), 3) and len(amounts) == 3


def test_material_stock_is_adjusted_and_the_ledger_shows_it():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Statements/ConsumableStockPage.aspx")
    page = press(s, page, "btnSearch", MaterialList="S2YC", chkProductCode="on", TextBox1="S2YL03")
    before = float(rows(page, "ResultGrid")[0][7])
    page = postback(s, page, **dict(fields(page), **tick(page, "ResultGrid", "S2YL03", txtQty=str(before - 20))), btnTZ="调整")
    assert rows(page, "ResultGrid")[0][7] == "%.4f" % (before - 20)
    ledger = s.get(BASE + "/WebForm/ConsumableLedgerPage.aspx")
    ledger = press(s, ledger, "btnSearch", txtYLBH="S2YL03", Textbox5="库存调整")
    assert ["库存调整", "S2YL03", "S2胶壳", "-20.0000", "PCS", "S2YC", "", "%.4f" % before, "%.4f" % (before - 20)] in \
        [r[1:2] + r[4:6] + r[7:13] for r in rows(ledger, "ResultGrid")]
    assert "交易数量合计：" in ledger.text
    adjust_material(s, "S2YL03", before)


def test_material_stock_by_business_unit_is_searched_and_exported():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Statements/stYCLKCinfofrm01.aspx")
    page = press(s, page, "btnSearch", UnitList="1", chkProductCode="on", TextBox1="S2YL")
    assert [r[0] for r in rows(page, "ResultGrid")] == ["S2YL01", "S2YL02", "S2YL03"]
    assert ["S2YL01", "S2蓝线", "UL1015 蓝色电线", "20AWG", "M", "500.0000", "0.5000", "250.0000"] in rows(page, "ResultGrid")
    assert rows(press(s, page, "btnSearch", UnitList="2"), "ResultGrid") == []
    sheet = press(s, page, "Button1")
    assert sheet.headers["Content-Disposition"].startswith("attachment; filename=KCXX")
    assert "S2YL01\t品名=S2蓝线\t" in sheet.content.decode("utf-16")


def test_finished_goods_stock_is_queried_with_the_last_quote():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/stCPKCfrm01.aspx")
    assert rows(page, "dgd") == []
    page = press(s, page, "btnSearch", ddlHCBH="S2CP", chkProductCode="on", TextBox1="CP0001")
    assert "1条" in page.text and fields(page)["TextBox4"] == "800.000"
    assert rows(page, "dgd")[0][:9] == ["CP0001", "电源线束A", "WH", "PCS", "S2CP", "800", "1.1800", "HKD", "02/04/2026"]


def test_finished_goods_stock_is_paged_and_overwritten():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/st/stCPKCfrm02.aspx")
    page = press(s, page, "btnSearch", ddlHCBH="S2CP")
    assert [r[2] for r in rows(page, "dgd")] == ["CP0001", "CP0002"]
    page = next_page(s, page, "dgd")
    assert [r[2] for r in rows(page, "dgd")] == ["CP0003"]
    before = rows(page, "dgd")[0][6]
    page = postback(s, page, **dict(fields(page), **tick(page, "dgd", "CP0003", txtQty="123")), btnTZ="调整")
    assert rows(page, "dgd")[0][2] == "CP0003" and rows(page, "dgd")[0][6] == "123"
    page = postback(s, page, **dict(fields(page), **tick(page, "dgd", "CP0003", txtQty=before)), btnTZ="调整")
    assert rows(page, "dgd")[0][6] == before


def test_finished_goods_are_received_from_packing_records_and_posted():
    s, _ = sign_on("admin")
    remark = "S2进仓%d" % random.randint(1000, 9999)
    page = s.get(BASE + "/WebForm/stCPJCfrm01.aspx")
    assert fields(page)["txtJCRQ"] == TODAY and fields(page)["txtJCRY"] == "系统管理员"
    page = press(s, page, "btnCPJC", txtJCBZ=remark)
    picker = "UCprSCBZforstCPJC1$BatchItemGrid"
    packed = [r for r in rows(page, "UCprSCBZforstCPJC1_BatchItemGrid") if r[3] == "S2GZ0001"]
    assert sorted(r[7] for r in packed) == ["30", "40"]
    page = postback(s, page, "UCprSCBZforstCPJC1$ckbSelectAll", **dict(fields(page), **{"UCprSCBZforstCPJC1$ckbSelectAll": "on"}))
    assert all(row_input(page, picker, r[0], "chkSelect") in fields(page) for r in packed)
    page = press(s, page, "UCprSCBZforstCPJC1$btnOK")
    page = press(s, page, "UCprSCBZforstCPJC1$btnClose")
    mine = [r for r in rows(page, "dgd") if r[11] == remark]
    assert sorted((r[3], r[4], r[5], r[7]) for r in mine) == [("S2GZ0001", "S2XS0001", "CP0002", "30"), ("S2GZ0001", "S2XS0001", "CP0002", "40")]
    thirty = [r for r in mine if r[7] == "30"][0]
    page = postback(s, page, **dict(fields(page), **{row_input(page, "dgd", thirty[0], "chkSelect"): "on"}), btnDelete="删除")
    mine = [r for r in rows(page, "dgd") if r[11] == remark]
    assert [(r[7], r[12]) for r in mine] == [("40", "未过账")]
    number, warehouse = mine[0][0], mine[0][9]
    before = fg_stock(s, warehouse, "CP0002")
    posting = s.get(BASE + "/WebForm/stCPJCfrm02.aspx")
    posting = postback(s, posting, **dict(fields(posting), **{row_input(posting, "dgd", number, "chkSelect"): "on"}), btnJCGZ="过账")
    assert number not in [r[0] for r in rows(posting, "dgd")]
    assert fg_stock(s, warehouse, "CP0002") == before + 40
    query = s.get(BASE + "/WebForm/stCPJCfrm03.aspx")
    query = postback(s, query, "rblStatus$1", **dict(fields(query), rblStatus="1", txtGZDH="S2GZ0001"))
    assert [r[11] for r in rows(query, "dgd") if r[0] == number] == ["已过账"]


def test_finished_goods_are_dispatched_against_delivery_notes_and_posted():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/stCPCCfrm01.aspx")
    page = press(s, page, "btnSL", txtCCRY="S2出仓员")
    page = press(s, page, "UCsmSHDforstCPCC1$btnSearch", **{"UCsmSHDforstCPCC1$txtSHDBH": "S2SH0001"})
    assert sorted((r[13], r[10]) for r in rows(page, "UCsmSHDforstCPCC1_dgd")) == [("CP0002", "60"), ("CP0003", "40")]
    page = postback(s, page, **dict(fields(page), **tick(page, "UCsmSHDforstCPCC1$dgd", "CP0003")),
                    **{"UCsmSHDforstCPCC1$btnOK": "确定"})
    page = press(s, page, "UCsmSHDforstCPCC1$btnClose")
    page = press(s, page, "btnSearch", txtCCRQ="02/20/2026", txtSHDBH="S2SH0001")
    mine = rows(page, "dgd")
    assert [(r[3], r[4], r[6], r[8], r[11], r[12]) for r in mine][-1] == ("S2SH0001", "S2XS0001", "CP0003", "40", "S2出仓员", "未过账")
    number, warehouse = mine[-1][0], mine[-1][10]
    before = fg_stock(s, warehouse, "CP0003")
    posting = s.get(BASE + "/WebForm/stCPCCfrm02.aspx")
    posting = press(s, posting, "btnSearch", txtCCRQ="02/20/2026", txtCCRY="S2出仓员")
    posting = postback(s, posting, **dict(fields(posting), **{row_input(posting, "dgd", number, "chkSelect"): "on"}), btnCCGZ="过账")
    assert number not in [r[0] for r in rows(posting, "dgd")]
    assert fg_stock(s, warehouse, "CP0003") == before - 40
    query = s.get(BASE + "/WebForm/stCPCCfrm03.aspx")
    query = postback(s, query, "rblStatus$1", **dict(fields(query), rblStatus="1", txtCCRQ="02/20/2026", txtCCRY="S2出仓员"))
    assert [r[11] for r in rows(query, "dgd") if r[0] == number] == ["已过账"]


def test_dispatch_grids_page():
    s, _ = sign_on("admin")
    for url in ("/WebForm/stCPCCfrm01.aspx", "/WebForm/stCPCCfrm02.aspx"):
        page = press(s, s.get(BASE + url), "btnSearch", txtCCRQ="02/21/2026", txtCCRY="S2分页员")
        assert len(rows(page, "dgd")) == 5, url
        page = next_page(s, page, "dgd")
        assert [(r[6], r[11]) for r in rows(page, "dgd")] == [("CP0003", "S2分页员")], url


def adjust_material(s, material, qty):
    page = s.get(BASE + "/Statements/ConsumableStockPage.aspx")
    page = press(s, page, "btnSearch", MaterialList="S2YC", chkProductCode="on", TextBox1=material)
    postback(s, page, **dict(fields(page), **tick(page, "ResultGrid", material, txtQty=str(qty))), btnTZ="调整")


def test_raw_materials_are_counted_the_sheet_printed_and_the_count_posted():
    s, _ = sign_on("admin")
    before = material_stock(s, "S2YL02")
    page = s.get(BASE + "/WebForm/frmWLPDfrm01.aspx")
    page = press(s, page, "btnAdjuestInit")
    assert "初始化完毕" in page.text
    page = click(s, page, "ibtInsert")
    page = postback(s, page, "lbtnWYBH", **dict(fields(page), sWLBH="S2YL02"))
    page = pick(s, page, r"UCteYCLDA1\$dgd", "S2端子")
    assert fields(page)["sWLBH"] == "S2YL02"
    page = click(s, page, "ibtSave", sHCBH="S2YC", dlPDSL=str(before - 100), dtPDRQ=TODAY, sWLY="林物料")
    assert ["S2YL02", "S2端子", "PCS", "S2YC", "%.4f" % (before - 100)] in [r[1:6] for r in rows(page, "dgd")]
    quick = opened(s, postback(s, page, "lbtnKSSR", **fields(page)))
    assert "原料盘点快速输入" in quick.text
    quick = postback(s, quick, "txtLast", **dict(fields(quick), ddlWarehouse="S2YC", TextBox1="S2YL02", txtLast="50"))
    assert fields(quick)["Textbox3"] == "S2YL02" and fields(quick)["Textbox5"] == "50"
    page = press(s, page, "btnSearch", CheckBox2="on", txtDate=TODAY, ckbHCBH="on", ddlHCBH="S2YC", CheckBox4="on", ddlClass="DZ")
    assert sorted(r[5] for r in rows(page, "dgd")) == sorted(["50.0000", "%.4f" % (before - 100)])
    assert "<td>系统管理员</td>" in page.text
    page = press(s, page, "btnPDJS", ddlHCBH="S2YC", txtYear=TODAY)
    assert "计算完毕" in page.text
    assert material_stock(s, "S2YL02") == before - 50
    sheet = opened(s, press(s, page, "Button1", CheckBox3="on", ddlMaterialerCode="WS2"))
    assert sheet.headers["Content-Disposition"] == "attachment;filename=CBFX.xls"
    sheet = re.sub(r"\s+", " ", re.sub(r"<[^>]+>", " ", sheet.content.decode("gb2312")))
    assert "林物料" in sheet and re.search(r"S2YL02 S2端子 DZ 莫仕 PCS S2YC [\d.]+ [\d.]+ [\d.]+ %.4f" % (before - 50), sheet)
    adjust_material(s, "S2YL02", before)


def test_finished_goods_are_counted_the_blank_sheet_printed_and_the_count_posted():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/StockCountPage.aspx")
    page = press(s, page, "btnAdjuestInit")
    page = click(s, page, "ibtInsert")
    page = postback(s, page, "lbtnWYBH", **dict(fields(page), sWLBH="CP0003"))
    page = pick(s, page, r"UCteCPDA1\$ResultGrid", "CP0003")
    assert fields(page)["sWLBH"] == "CP0003"
    page = click(s, page, "ibtSave", sHCBH="S2CP", dlPDSL="280", dtPDRQ=TODAY, sWLY="成品员")
    assert ["CP0003", "排线C", "S2CP", "280.0000"] in [r[1:5] for r in rows(page, "dgd")]
    quick = opened(s, postback(s, page, "lbtnKSSR", **fields(page)))
    assert "成品盘点快速输入" in quick.text
    blank = opened(s, press(s, page, "Button1", ckbHCBH="on", ddlHCBH="S2CP", txtPageNO="1", txtLines="2"))
    assert [r[:6] for r in rows(blank, "dgdDetail")] == [["1", "CP0001", "电源线束A", "PCS", "S2CP", "800"],
                                                          ["2", "CP0002", "信号线束B", "PCS", "S2CP", rows(blank, "dgdDetail")[1][5]]]
    assert "第 1 页" in text(blank) and "共 2 页" in text(blank)
    before = fg_stock(s, "S2CP", "CP0003")
    page = press(s, page, "btnPDJS", ddlHCBH="S2CP", txtYear=TODAY)
    assert "计算完毕" in page.text and fg_stock(s, "S2CP", "CP0003") == 280
    page = press(s, page, "btnSearch", ckbHCBH="on", ddlHCBH="S2CP")
    assert [r[5] for r in rows(page, "dgd") if r[1] == "CP0003"] == ["%d.0000" % before]
    adjust = s.get(BASE + "/st/stCPKCfrm02.aspx")
    adjust = next_page(s, press(s, adjust, "btnSearch", ddlHCBH="S2CP"), "dgd")
    postback(s, adjust, **dict(fields(adjust), **tick(adjust, "dgd", "CP0003", txtQty=str(before))), btnTZ="调整")


def test_warehouses_are_listed_added_changed_and_deleted():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/stHCDAfrm01.aspx"
    page = s.get(url)
    assert "货仓档案--列表" in page.text and "S2YC" in re.findall(r">([^<>]+)</a>", page.text)
    page = click(s, click(s, page, "ibtInsert"), "ibtSave", sHCBH="S2T1", sHCMC="S2测试仓", nHCLB="2", sSSBMBH="SMT01", nHCZT="1")
    assert "S2T1" in re.findall(r">([^<>]+)</a>", page.text) and "<td>S2测试仓</td>" in page.text
    page = click(s, pick(s, page, "dgd", "S2T1"), "ibtUpdate")
    page = click(s, page, "ibtSave", sHCMC="S2测试仓二")
    assert "<td>S2测试仓二</td>" in page.text
    page = click(s, pick(s, page, "dgd", "S2T1"), "ibtUpdate")
    refused = click(s, page, "ibtSave", nHCLB="")
    assert "操作数据库错误" in refused.text
    page = click(s, pick(s, s.get(url), "dgd", "S2T1"), "ibtDelete")
    assert "S2T1" not in re.findall(r">([^<>]+)</a>", page.text)
