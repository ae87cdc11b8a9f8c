"""Production, group PR2: workshop material preparation notes (entry, approval and print, query), material demand
(weekly demand, shortage per sales order and in sum, requirement of one material, material evaluation of a product,
material clerks), production records (daily production, packing, packing statistics, LOT cards, the report launcher).
The tries use the seed of db/06_production_PR2.sql: product CPP201 (materials YLP201, YLP202), sales order DDP20001,
work orders GZP20001 (500) and GZP20002 (100), preparation note BLP20001, June 2026; each test undoes what it adds."""
import html
import re
from urllib.parse import urljoin

from webforms import BASE, sign_on, postback, fields, row_link, click


def press(s, page, name, **values):
    """Clicks a plain button of the page (its value is its caption; any text does)."""
    return postback(s, page, **dict(fields(page), **values), **{name: "x"})


def pick(s, page, grid, text, **values):
    return postback(s, page, row_link(page, grid, text), **dict(fields(page), **values))


def link(s, page, target, **values):
    return postback(s, page, target, **dict(fields(page), **values))


def opened(s, answer):
    """The page a button's window.open script opens, fetched as its new window would."""
    url = re.search(r"window.open ?\('([^']+)'", answer.text).group(1)
    return s.get(urljoin(answer.url, url))


def rows(page, grid):
    """The cell texts of each data row of a grid (links as their text)."""
    table = page.text.split('id="%s"' % grid)[1].split("</table>")[0]
    return [[html.unescape(re.sub(r"<[^>]+>", "", c)).strip("\xa0 \r\n\t") for c in re.findall(r"<td[^>]*>(.*?)</td>", row, re.S)]
            for row in re.findall(r"<tr[^>]*>(.*?)</tr>", table, re.S) if row.count("<td") > 1][1:]


def menu(s):
    return re.findall(r'<a href="([^"]+)" target="MainFrame">([^<]+)</a>', s.get(BASE + "/Default.aspx").text)


def test_production_pages_are_on_the_menu():
    s, _ = sign_on("admin")
    found = dict(menu(s))
    for url, name in (("/WebForm/BLDEntryPage.aspx", "备料单录入"), ("/WebForm/BLDAuditPage.aspx", "备料单核准"),
                      ("/WebForm/BLDReportPage.aspx", "备料单查询"), ("/WebForm/WeeklyDemandPage.aspx", "物料分周需求"),
                      ("/WebForm/MaterialAssignPage.aspx", "批量定义物料员"),
                      ("/WebForm/ProductionRecordForm.aspx", "生产日报录入"), ("/WebForm/prSCRBfrm03.aspx", "生产日报查询"),
                      ("/WebForm/prSCBZfrm01.aspx", "生产包装录入"), ("/WebForm/prSCBZfrm02.aspx", "生产包装查询"),
                      ("/Report/xJOReport.aspx", "生产报表")):
        assert found.get(url) == name, url
        assert "对不起" not in s.get(BASE + url).text, url


# Job 3: workshop material preparation notes.

def test_preparation_note_keeps_its_number_materials_and_quantities():
    s, _ = sign_on("admin")
    page = click(s, s.get(BASE + "/WebForm/BLDEntryPage.aspx"), "ibtInsert")
    number = fields(page)["sBLDBH"]
    assert re.fullmatch(r"BL\d{6}\d{4}", number)
    page = link(s, page, "lbtnGZDH")
    page = pick(s, page, r"OrderPicker\$dgd", "GZP20001")
    assert fields(page)["OrderCode"] == "GZP20001" and fields(page)["sBLBM"] == "WH01"
    page = link(s, page, "lbtnYLBH")
    page = pick(s, page, r"MaterialPicker\$dgd", "YLP201")
    assert fields(page)["sYLBH"] == "YLP201" and fields(page)["sBLDW"] == "M"
    page = click(s, page, "ibtSave", dlBLSL="120", sBLBZ="P2备料")
    assert rows(page, "ItemGrid")[0][1:5] == ["YLP201", "电线P2", "120", "M"]
    # A second line of the same note: detail mode keeps the header and takes a material typed in.
    page = link(s, page, "ckbDetailFlag", ckbDetailFlag="on")
    page = click(s, page, "ibtInsert", ckbDetailFlag="on")
    page = click(s, page, "ibtSave", ckbDetailFlag="on", sYLBH="YLP202", dlBLSL="480")
    lines = rows(page, "ItemGrid")
    assert sorted(r[1:5] for r in lines) == [["YLP201", "电线P2", "120", "M"], ["YLP202", "端子P2", "480", "PCS"]]
    assert {r[6] for r in lines} == {number} and {r[8] for r in lines} == {"GZP20001"}
    # A line changed keeps its note number and material.
    page = press(s, s.get(BASE + "/WebForm/BLDEntryPage.aspx"), "btnSearch", txtBLBH=number)
    page = pick(s, page, "ItemGrid", "YLP201")
    page = click(s, click(s, page, "ibtUpdate"), "ibtSave", dlBLSL="150")
    lines = rows(page, "ItemGrid")
    assert sorted(r[1:4] for r in lines) == [["YLP201", "电线P2", "150"], ["YLP202", "端子P2", "480"]]
    assert {r[6] for r in lines} == {number}
    for code in ("YLP201", "YLP202"):
        page = click(s, pick(s, page, "ItemGrid", code), "ibtDelete")
    assert rows(page, "ItemGrid") == []


def test_preparation_note_is_approved_printed_and_withdrawn():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/BLDAuditPage.aspx")
    search = {"DateFilterCheck": None, "CodeFilterCheck": "on", "CodeFilterText": "BLP2"}
    page = press(s, page, "btnSearch", **search)
    assert [r[0] for r in rows(page, "ItemGrid")] == ["BLP20001"]
    assert [r[0] + " " + r[4] for r in rows(page, "dgdDetail")] == ["YLP201 250", "YLP202 1000"]
    page = press(s, page, "btnCheck")
    assert fields(page)["rblStatus"] == "1" and rows(page, "ItemGrid")[0][9] == "已核准"
    note = opened(s, press(s, page, "btnPrintTLD", txtPageNo="1", txtLines="12"))
    assert note.url.endswith("/WebForm/rptBLD.aspx?sBLDBH=BLP20001&nPageNo=1&nLineNumber=12")
    assert ">BLP20001<" in note.text and ">GZP20001<" in note.text and ">06/02/2026<" in note.text
    assert [r[:4] for r in rows(note, "dgdDetail")] == [["住友", "YLP201", "电线P2", "250.0000"], ["莫仕", "YLP202", "端子P2", "1000.0000"]]
    assert "页码： 1/1" in note.text and "首批备料" in note.text
    page = press(s, page, "btnCancel")
    assert fields(page)["rblStatus"] == "0" and rows(page, "ItemGrid")[0][9] == "未核准"


def test_preparation_notes_are_queried_by_status_and_date():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/BLDReportPage.aspx")
    june = {"DateFilterCheck": "on", "DateFilterText": "06/01/2026", "Textbox4": "06/30/2026"}
    page = press(s, page, "btnSearch", **june)
    assert [r[0] for r in rows(page, "ItemGrid")] == ["BLP20001"]
    assert [r[0] for r in rows(page, "dgdDetail")] == ["YLP201", "YLP202"]
    assert rows(press(s, page, "btnSearch", **dict(june, Textbox4="06/01/2026")), "ItemGrid") == []
    assert rows(link(s, page, "rblStatus$1", rblStatus="1"), "ItemGrid") == []


# Job 4: material demand.

def test_weekly_demand_lists_the_calculation_and_opens_the_shortage_of_a_material():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/WeeklyDemandPage.aspx")
    calc = {"txtCalcDate": "12/01/2025", "UnitDropDown": "1", "chkMaterialCode": "on", "txtMaterialCode": "YLP2"}
    page = press(s, page, "btnSearch", **calc)
    lines = rows(page, "ResultGrid")
    assert [r[1:8] for r in lines] == [["YLP201", "电线P2", "M", "300", "100", "500", "12/01/2025"],
                                        ["YLP202", "端子P2", "PCS", "2500", "0", "2000", "12/01/2025"]]
    assert lines[0][8:12] == ["100", "200", "0", "200"]
    assert ">12月1日<" in page.text and ">12月8日<" in page.text
    assert rows(press(s, page, "btnSearch", **dict(calc, Checkbox1="on", Textbox1="莫仕")), "ResultGrid")[0][1] == "YLP202"
    page = press(s, page, "btnSearch", **dict(calc, chkExcludePurchased="on"))
    assert [r[1] for r in rows(page, "ResultGrid")] == ["YLP201"]
    page = pick(s, page, "ResultGrid", "YLP201")
    assert "wFmCGDMXLB.aspx?nID=YLP201" in press(s, page, "Button1").text
    report = opened(s, press(s, page, "btnXQMX"))
    assert "/mrp/rptMaterialInfoForSaleOrderA.aspx?" in report.url and "nFLCGD=1" in report.url
    assert "订单号：DDP20001" in report.text
    assert re.search(r'<FONT color="red">电线P2\(YLP201\)</FONT>.*?<FONT color="red">-200</FONT>', report.text, re.S)
    sheet = press(s, page, "btnDC")
    assert sheet.headers["Content-Disposition"].startswith("attachment; filename=MRP")


def test_reports_of_material_shortage_per_order_and_in_sum():
    s, _ = sign_on("admin")
    launcher = s.get(BASE + "/Report/xJOReport.aspx")
    report = opened(s, press(s, launcher, "Button2", txtSaleOrderCode="DDP20001", nSYDW="1"))
    assert "/mrp/rptMaterialInfoForSaleOrderA.aspx" in report.url
    assert "客户：华电" in report.text and "产品：测试线束P2(CPP201)" in report.text and "注残数：1000" in report.text
    cells = re.findall(r"<TD>(?:<FONT color=\"red\">)?([^<]*)", report.text.split("<TD>单位</TD>")[1])
    assert cells[:9] == ["电线P2(YLP201)", "500", "300", "0", "100", "100", "0", "-100", "M"]
    assert cells[9:18] == ["端子P2(YLP202)", "2000", "2500", "0", "0", "0", "0", "500", "PCS"]
    assert '<FONT color="red">端子P2' not in report.text
    total = opened(s, press(s, launcher, "Button3"))
    assert total.url.endswith("/Report/rptMaterialInfoForSaleOrderSum.aspx")
    shortage = {r[0]: r for r in rows(total, "dgdDetail")}
    assert shortage["YLP201"][1:] == ["电线P2", "M", "500", "300", "0", "100", "0", "-100"] and "YLP202" not in shortage


def test_requirement_of_one_material_and_material_evaluation_of_a_product():
    s, _ = sign_on("admin")
    launcher = s.get(BASE + "/Report/xJOReport.aspx")
    page = opened(s, press(s, launcher, "Button4", txtYLBH="YLP201", txtYLJC=""))
    assert "/Dict/wFmWLXQZB.aspx?sYLBH=YLP201&sYLJC=" in page.url
    assert rows(page, "ResultGrid") == [["YLP201", "电线P2", "500", "0", "300", "0", "100", "-200", "M"]]
    assert press(s, page, "btnDC").headers["Content-Disposition"].startswith("attachment; filename=MRP")
    page = s.get(BASE + "/Dict/wFmCPYLXX.aspx?sCPBH=CPP201&nSCSL=100")
    assert "产品编号：CPP201" in page.text and "模拟生产数量：100" in page.text
    assert rows(page, "dgd") == [["YLP201", "电线P2", "M", "0.5", "50", "300", "0", "100", "500", "-150"],
                                 ["YLP202", "端子P2", "PCS", "2", "200", "2500", "0", "0", "2000", "300"]]
    assert press(s, page, "btnSearch").headers["Content-Disposition"].startswith("attachment; filename=PurchaseInfo")


def test_material_clerk_is_assigned_to_the_ticked_materials():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/MaterialAssignPage.aspx")
    page = press(s, page, "btnOK", MaterialCodeCheckBox="on", txtYLBH="YLP2")
    assert [(r[0], r[8]) for r in rows(page, "MaterialGrid")] == [("YLP201", ""), ("YLP202", "")]

    def tick(page, code, target):
        box = re.search(r'name="(MaterialGrid\$ctl\d+\$chkSelect)"',
                        page.text[page.text.index("<td>%s</td>" % code):]).group(1)
        return press(s, page, "btnPLDYWLY", **{box: "on", "TargetMaterialDropDown": target})
    page = tick(page, "YLP201", "W01")
    assert [(r[0], r[8]) for r in rows(page, "MaterialGrid")] == [("YLP201", "陈物料"), ("YLP202", "")]
    page = press(s, page, "btnOK", cbkWLY="on", MaterialDropDown="W01")
    assert [r[0] for r in rows(page, "MaterialGrid")] == ["YLP201"]
    page = tick(page, "YLP201", "")
    assert rows(page, "MaterialGrid") == []
    assert [(r[0], r[8]) for r in rows(press(s, page, "btnOK", cbkWLY=None), "MaterialGrid")] == [("YLP201", ""), ("YLP202", "")]


# Job 5: production records.

def test_daily_production_is_entered_and_a_change_is_saved_to_the_record_selected():
    s, _ = sign_on("admin")
    day = {"txtFM": "06/05/2026", "txtTO": "06/05/2026"}
    page = click(s, s.get(BASE + "/WebForm/ProductionRecordForm.aspx"), "ibtInsert")
    page = link(s, page, "lbtnGZDBH")
    page = pick(s, page, r"WorkOrderPicker\$dgd", "GZP20001")
    assert fields(page)["JOCODE"] == "GZP20001" and fields(page)["PARTNO"] == "CPP201" and fields(page)["txtJobQty"] == "500"
    page = link(s, page, "DEPTNAME", DEPTNAME="W/H 生产部")
    assert '<option value="裁线中心">' in page.text
    page = click(s, page, "ibtSave", PRODUCEDDATE="06/05/2026", ddlWC="裁线中心", ddlType="夜班", PRODUCEDQTY="120",
                 WASTEQTY="3", txtRemark="P2日报", **day)
    assert [r[1:] for r in rows(page, "RecordGrid")] == [
        ["GZP20001", "06/05/2026", "W/H 生产部", "裁线中心", "夜班", "CPP201", "测试线束P2", "500", "120", "3", "系统管理员"]]
    # Changed after the page is opened anew: saved to the record selected, with its work order.
    page = press(s, s.get(BASE + "/WebForm/ProductionRecordForm.aspx"), "btnSearch", **day)
    page = click(s, pick(s, page, "RecordGrid", "GZP20001"), "ibtUpdate")
    page = click(s, page, "ibtSave", PRODUCEDQTY="130")
    assert [r[1:10] for r in rows(page, "RecordGrid")] == [
        ["GZP20001", "06/05/2026", "W/H 生产部", "裁线中心", "夜班", "CPP201", "测试线束P2", "500", "130"]]
    assert "合计：130" in page.text
    page = click(s, pick(s, page, "RecordGrid", "GZP20001"), "ibtDelete")
    assert rows(page, "RecordGrid") == [] and "合计：" in page.text


def test_daily_production_is_queried_with_its_total():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/prSCRBfrm03.aspx")
    june = {"txtFM": "06/01/2026", "txtTO": "06/30/2026", "txtMadeOrder": "GZP2"}
    page = press(s, page, "btnSearch", **june)
    assert sorted((r[1], r[5], r[9]) for r in rows(page, "dgd")) == [("GZP20001", "夜班", "150"), ("GZP20001", "白班", "200")]
    assert "合计：350" in page.text
    page = press(s, page, "btnSearch", **dict(june, ckbDeptName="on", ddlDeptName="SMT 生产部"))
    assert rows(page, "dgd") == []
    assert rows(link(s, page, "rblStatus$1", rblStatus="1", **june), "dgd") == []


def test_packing_is_entered_and_a_duplicate_gets_the_pages_message():
    s, _ = sign_on("admin")
    day = {"txtDate": "06/06/2026", "PKG_DATE": "06/06/2026"}
    packing = dict(day, PKG_QTY="100", CT_PERQTY="50", CT_NUM="2", CT_TYPE="纸箱", PKG_MAN="包装员", PKG_QAMAN="QA乙")
    page = click(s, s.get(BASE + "/WebForm/prSCBZfrm01.aspx"), "ibtInsert")
    page = link(s, page, "JOCODE", JOCODE="GZP20002")
    assert fields(page)["SOCODE"] == "DDP20001" and fields(page)["PARTNO"] == "CPP201" and fields(page)["STOREUNIT"] == "PCS"
    page = click(s, page, "ibtSave", **packing)
    assert [r[1:11] for r in rows(page, "dgd")] == [
        ["GZP20002", "06/06/2026", "DDP20001", "PO-P2-01", "华电", "CPP201", "测试线束P2", "100", "50", "2"]]
    assert "包装数量合计：100" in page.text
    page = click(s, page, "ibtInsert", **day)
    page = click(s, link(s, page, "JOCODE", JOCODE="GZP20002"), "ibtSave", **packing)
    assert "alert('包装数量超过工单量！')" in page.text
    page = press(s, s.get(BASE + "/WebForm/prSCBZfrm01.aspx"), "btnSearch", txtDate="06/06/2026")
    assert len(rows(page, "dgd")) == 1
    assert "工作单号不存在" in click(s, click(s, page, "ibtInsert"), "ibtSave", JOCODE="GZX", **packing).text
    page = click(s, pick(s, page, "dgd", "GZP20002"), "ibtDelete")
    assert rows(page, "dgd") == []


def test_packing_is_queried_by_status():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/prSCBZfrm02.aspx")
    query = {"Checkbox5": "on", "txtDate": "06/04/2026", "CheckBox4": "on", "txtJobCode": "GZP2"}
    page = press(s, page, "btnSearch", **query)
    assert [r[:8] + r[13:] for r in rows(page, "dgd")] == [
        ["GZP20001", "06/04/2026", "DDP20001", "PO-P2-01", "华电", "CPP201", "测试线束P2", "200", "未检验"]]
    assert "包装数量合计：200" in page.text
    assert rows(link(s, page, "rblStatus$2", rblStatus="2", **query), "dgd") == []


def test_launcher_prints_packing_statistics_and_lot_cards():
    s, _ = sign_on("admin")
    launcher = s.get(BASE + "/Report/xJOReport.aspx")
    assert "请输入有效的包装日期段" in press(s, launcher, "Button5", Textbox2="", TextBox1="").text
    sheet = opened(s, press(s, launcher, "Button5", Textbox2="06/01/2026", TextBox1="06/30/2026", nSYDW="1"))
    assert "/Report/rptprSCBZTJ.aspx?sDateFM=06%2F01%2F2026&sDateTO=06%2F30%2F2026&nSYDW=1" in sheet.url
    assert sheet.headers["Content-Disposition"] == "attachment;filename=CBFX.xls"
    text = sheet.content.decode("gb18030")
    assert "06/01/2026~06/30/2026" in text and "300.00" in text
    assert re.search(r"<td>CPP201</td><td>测试线束P2</td><td>PCS</td><td>200</td><td>1.5</td><td>300.00</td>", text)
    cards = opened(s, press(s, launcher, "Button6", txtJobCodeFM="GZP20001", txtJobCodeTO="GZP20002", txtWidth="95", txtHeight="140"))
    assert "/Report/rptMadeOrderCard.aspx?sJobCodeFM=GZP20001" in cards.url
    assert cards.text.count("LOT确认票") == 2 and "height:140mm;width:95mm" in cards.text
    assert "&nbsp;GZP20001</TD>" in cards.text and "&nbsp;500/1000</TD>" in cards.text and "注残：400" in cards.text
    assert "&nbsp;GZP20002</TD>" in cards.text and "&nbsp;PO-P2-01</TD>" in cards.text and cards.text.count("&nbsp;06/01/2026</TD>") == 4
