"""Outsourced production (外发): work orders with their BOM material lists, approval and query; the work-order picker in
each of its modes; material preparation and production material returns with approval, query and print; goods returned
to and received from the subcontractor. Seed: product WFCP001 (BOM A1 of two lines, A2 of seven, one the sub-assembly
WFCP002), approved work order WFGZ0001 (100 pieces at 宏达外发加工厂, 30 received) and a note of each kind on it."""
import html
import os
import re

from webforms import BASE, sign_on, postback, fields, row_link

BUTTONS = {b: "myUCButtonList$" + b for b in ("ibtInsert", "ibtUpdate", "ibtDelete", "ibtSave", "ibtCancel")}
BOM = "UCprWFGZDBL1$"


def posted(page, values):
    """The form with the given values; None unchecks a box (leaves it out)."""
    return {k: v for k, v in dict(fields(page), **values).items() if v is not None}


def press(s, page, button, **values):
    return postback(s, page, **posted(page, values), **{BUTTONS.get(button, button): "x"})


def click(s, page, target, **values):
    """A link or an AutoPostBack control: __EVENTTARGET."""
    return postback(s, page, target, **posted(page, values))


def pick(s, page, grid, text, column=0):
    return click(s, page, row_link(page, re.escape(grid), text, column))


def grid(page, name):
    """The rows of a grid as lists of cell texts (the pager row left out)."""
    body = page.text.split('id="%s"' % name.replace("$", "_"))[1].split("</table>")[0]
    return [[html.unescape(re.sub(r"<[^>]+>", "", c)).strip() for c in re.findall(r"<td[^>]*>(.*?)</td>", row, re.S)]
            for row in re.findall(r"<tr.*?</tr>", body, re.S)[1:] if "colspan" not in row]


def value(page, name):
    """A text box's value, disabled or not."""
    found = re.search(r'<input[^>]*value="([^"]*)"[^>]*name="%s"' % re.escape(name), page.text)
    return html.unescape(found.group(1)) if found else ""


def menu(s):
    return re.findall(r'<a href="(/WebForm/[^"]+)" target="MainFrame">', s.get(BASE + "/Default.aspx").text)


def new_order(s, number, **values):
    """An outsourced work order of WFCP001 saved through the entry page; the page after the save."""
    page = press(s, s.get(BASE + "/WebForm/prWFGZDfrm01.aspx"), "ibtInsert")
    return press(s, page, "ibtSave", **dict(dict(sWFGZDBH=number, sCPBH="WFCP001", nWFSCSL="50", dlGGDJ="1.2", dlCLDJ="0.8",
                                                 dlQTFY="10", sWFGZDBZ="试做"), **values))


def drop_order(s, number):
    page = s.get(BASE + "/WebForm/prWFGZDfrm01.aspx")
    page = press(s, pick(s, page, "dgd", number, 0), "ibtDelete")
    assert number not in page.text


def test_the_outsourcing_pages_are_on_the_menu():
    s, _ = sign_on("admin")
    assert {"/WebForm/%s.aspx" % p for p in ("prWFGZDfrm01", "prWFGZDfrm03", "WorkOrderPage", "prWFBLDfrm01", "prWFBLDfrm02",
                                              "prWFBLDfrm03", "ProductionReturnPage", "prWFSCTLDfrm02", "prWFSCTLDfrm03",
                                              "ReturnNotePage", "prWFSHDfrm01")} <= set(menu(s))


def test_work_order_entry_with_the_lines_of_the_bom_selected():
    s, _ = sign_on("admin")
    page = new_order(s, "WFT0001")
    row = [r for r in grid(page, "dgd") if r[1] == "WFT0001"][0]
    assert row[2:5] == ["WFCP001", "外发线束W", "50"] and row[6] == "WF11" and row[9] == "110.0000"
    page = pick(s, page, "dgd", "WFT0001", 0)
    assert value(page, "nWFSCSL") == "50" and value(page, "sZDRY") == "系统管理员"
    page = press(s, page, "btnGZDBL")
    assert [r[1] for r in grid(page, BOM + "BomMainGrid")] == ["A1", "A2"]
    assert [r[1] for r in grid(page, BOM + "BomSubGrid")] == ["YL0002", "YL0005"]
    page = pick(s, page, BOM + "BomMainGrid", "A2", 0)
    assert [r[1] for r in grid(page, BOM + "BomSubGrid")] == ["WFCP002", "YL0001", "YL0002", "YL0003", "YL0004"]
    pager = re.findall(r"__doPostBack\(&#39;(UCprWFGZDBL1\$BomSubGrid\$[^&]+)&#39;", page.text)[-1]
    assert [r[1] for r in grid(click(s, page, pager), BOM + "BomSubGrid")] == ["YL0005", "YL0006"]
    page = pick(s, page, BOM + "BomSubGrid", "WFCP002", 0)
    lines = grid(page, BOM + "BomSubGrid")
    assert [(r[1], r[4]) for r in lines][2:4] == [("YL0003", "100.0000"), ("YL0003", "200.0000")]
    assert [r[1] for r in lines] == ["YL0001", "YL0002", "YL0003", "YL0003", "YL0004"]
    page = press(s, page, BOM + "btnOK")
    made = grid(page, BOM + "MaterialGrid")
    assert len(made) == 7 and [r[2] for r in made][:3] == ["YL0001", "YL0002", "YL0003"] and made[0][4] == "20.0000"
    page = press(s, page, BOM + "btnDelete")
    assert grid(page, BOM + "MaterialGrid") == []
    drop_order(s, "WFT0001")


def test_work_orders_are_approved_and_withdrawn():
    s, _ = sign_on("admin")
    new_order(s, "WFT0002")
    url = BASE + "/WebForm/prWFGZDfrm03.aspx"
    page = s.get(url)
    page = press(s, page, "btnSearch", ckb2=None, ckb5="on", txt5="WFT0002")
    assert [r[1] for r in grid(page, "dgd")] == ["WFT0002"]
    page = press(s, page, "btnCheck")
    assert [(r[1], r[-1]) for r in grid(page, "dgd")] == [("WFT0002", "已审核")] and 'value="1" checked' in page.text
    page = press(s, page, "btnCancel")
    assert [(r[1], r[-1]) for r in grid(page, "dgd")] == [("WFT0002", "未审核")]
    drop_order(s, "WFT0002")


def test_work_order_query_shows_the_material_list_by_process():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/WorkOrderPage.aspx")
    page = click(s, page, "rblStatus", DateCheck=None, rblStatus="1")
    assert [r[1] for r in grid(page, "MasterGrid") if r[1].startswith("WF")] == ["WFGZ0001"]
    page = pick(s, page, "MasterGrid", "WFGZ0001", 0)
    assert len(grid(page, "DetailGrid")) == 7 and "<option" in page.text.split('id="WorkshopDropDown"')[1]
    page = click(s, page, "WorkshopDropDown", WorkshopCheck="on", WorkshopDropDown="GC02")
    assert [r[0] for r in grid(page, "DetailGrid")] == ["YL0003"]


def test_the_work_order_picker_fills_each_host():
    s, _ = sign_on("admin")
    hosts = [("prWFSHDfrm01", "lbtnGZDH", "UCprWFGZD1$dgd", True), ("ReturnNotePage", "WorkOrderLinkButton", "WorkOrderPicker$dgd", True),
             ("ProductionReturnPage", "WorkOrderLink", "WorkOrderPicker$dgd", False), ("prWFBLDfrm01", "lbtnGZDH", "UCprWFGZD1$dgd", False)]
    for name, link, picker, product in hosts:
        page = press(s, s.get(BASE + "/WebForm/%s.aspx" % name), "ibtInsert")
        page = click(s, page, link)
        assert "WFGZ0001" in [r[0] for r in grid(page, picker)], name
        page = pick(s, page, picker, "WFGZ0001", 0)
        assert value(page, "sWFGZDBH") == "WFGZ0001" and 'id="%s"' % picker.replace("$", "_") not in page.text, name
        if product:
            assert value(page, "sCPBH") == "WFCP001", name


def note_lines(s, url, number_field, first, second):
    """A two-line note entered on its page: the header with the first material, then a second line in detail mode."""
    page = press(s, s.get(BASE + url), "ibtInsert")
    number = value(page, number_field)
    page = pick(s, click(s, page, page_link(url)), page_picker(url), "WFGZ0001", 0)
    page = press(s, page, "ibtSave", **first)
    page = click(s, page, "ckbDetailFlag", ckbDetailFlag="on")
    page = press(s, press(s, page, "ibtInsert"), "ibtSave", **second)
    return number, page


def page_link(url):
    return {"/WebForm/prWFBLDfrm01.aspx": "lbtnGZDH", "/WebForm/ProductionReturnPage.aspx": "WorkOrderLink"}[url]


def page_picker(url):
    return {"/WebForm/prWFBLDfrm01.aspx": "UCprWFGZD1$dgd", "/WebForm/ProductionReturnPage.aspx": "WorkOrderPicker$dgd"}[url]


def approve_print_and_query(s, approval, query, number, report):
    page = s.get(BASE + approval)
    page = press(s, page, "btnSearch", ckb2=None, ckb1="on", txt1=number)
    assert [r[0] for r in grid(page, "dgd")] == [number] and len(grid(page, "dgdDetail")) == 2
    page = press(s, page, "btnCheck")
    assert [r[0] for r in grid(page, "dgd")] == [number] and 'value="1" checked' in page.text
    printed = press(s, page, "btnPrintTLD")
    opened = re.search(r"window.open \('([^']+)'", printed.text).group(1)
    assert opened.startswith(report + "?sBLDBH=")
    sheet = s.get(BASE + "/WebForm/" + opened.encode().decode("unicode_escape"))
    assert sheet.status_code == 200 and 'id="lblBLDBH"' in sheet.text
    found = s.get(BASE + query)
    found = press(s, found, "btnSearch", ckb2=None, ckb1="on", txt1=number, rblStatus="1")
    assert [r[0] for r in grid(found, "dgd")] == [number] and len(grid(found, "dgdDetail")) == 2
    page = press(s, page, "btnCancel")
    assert [r[0] for r in grid(page, "dgd")] == [number]


def drop_note(s, url, grid_name, number):
    page = s.get(BASE + url)
    while number in page.text:
        page = press(s, pick(s, page, grid_name, number, 0), "ibtDelete")


def test_material_preparation_entry_approval_query_and_print():
    s, _ = sign_on("admin")
    url = "/WebForm/prWFBLDfrm01.aspx"
    page = press(s, s.get(BASE + url), "ibtInsert")
    page = click(s, page, "lbtnYLBH")
    page = pick(s, page, "UCteYCLDA1$dgd", "YL0003", 0)
    assert value(page, "sYLBH") == "YL0003"
    number, page = note_lines(s, url, "sWFBLDBH", dict(sYLBH="YL0003", dlBLSL="200", dlYLSL="200", sBLBZ="首批"),
                              dict(sYLBH="YL0004", dlBLSL="50", dlYLSL="50"))
    assert re.fullmatch(r"WB\d{10}", number)
    rows = [r for r in grid(page, "dgd") if r[1] == number]
    assert sorted((r[3], r[4], r[6]) for r in rows) == [("WFGZ0001", "YL0003", "200.0000"), ("WFGZ0001", "YL0004", "50.0000")]
    approve_print_and_query(s, "/WebForm/prWFBLDfrm02.aspx", "/WebForm/prWFBLDfrm03.aspx", number, "IssueNoteReport.aspx")
    drop_note(s, url, "dgd", number)


def test_production_material_return_entry_approval_query_and_print():
    s, _ = sign_on("admin")
    url = "/WebForm/ProductionReturnPage.aspx"
    page = press(s, s.get(BASE + url), "ibtInsert")
    page = pick(s, click(s, page, "ItemCodeLink"), "ItemPicker$dgd", "YL0001", 0)
    assert value(page, "sYLBH") == "YL0001"
    number, page = note_lines(s, url, "sWFSCTLDBH", dict(sYLBH="YL0001", dlTLSL="3", dlYTSL="3"),
                              dict(sYLBH="YL0003", dlTLSL="12", dlYTSL="12"))
    assert re.fullmatch(r"WT\d{10}", number)
    rows = [r for r in grid(page, "MasterGrid") if r[1] == number]
    assert sorted((r[3], r[4], r[6]) for r in rows) == [("WFGZ0001", "YL0001", "3.0000"), ("WFGZ0001", "YL0003", "12.0000")]
    approve_print_and_query(s, "/WebForm/prWFSCTLDfrm02.aspx", "/WebForm/prWFSCTLDfrm03.aspx", number, "rptBLD.aspx")
    drop_note(s, url, "MasterGrid", number)


def test_a_goods_return_note_keeps_every_field():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/ReturnNotePage.aspx"
    page = press(s, s.get(url), "ibtInsert")
    number = value(page, "sWFTHDBH")
    assert re.fullmatch(r"TH\d{10}", number)
    page = pick(s, click(s, page, "WorkOrderLinkButton"), "WorkOrderPicker$dgd", "WFGZ0001", 0)
    page = press(s, page, "ibtSave", dlTHSL="4", sTHBZ="外观不良", dtTHRQ="03/09/2026")
    row = [r for r in grid(page, "ItemGrid") if r[1] == number][0]
    assert row[2:8] == ["03/09/2026", "WFGZ0001", "WFCP001", "外发线束W", "4.0000", "PCS"] and row[9] == "外观不良"
    page = pick(s, s.get(url), "ItemGrid", number, 0)
    assert [value(page, f) for f in ("sWFTHDBH", "sWFGZDBH", "sCPBH", "dlTHSL", "dtTHRQ", "sTHRY")] == \
        [number, "WFGZ0001", "WFCP001", "4.0000", "03/09/2026", "系统管理员"]
    page = press(s, press(s, page, "ibtUpdate"), "ibtSave", dlTHSL="5")
    assert [r[6] for r in grid(page, "ItemGrid") if r[1] == number] == ["5.0000"]
    drop_note(s, "/WebForm/ReturnNotePage.aspx", "ItemGrid", number)


def test_goods_received_take_a_number_and_stop_at_the_quantity_given_out():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/prWFSHDfrm01.aspx"
    page = press(s, s.get(url), "ibtInsert")
    number = value(page, "sWFSHDBH")
    assert re.fullmatch(r"WS\d{10}", number)
    page = pick(s, click(s, page, "lbtnGZDH"), "UCprWFGZD1$dgd", "WFGZ0001", 0)
    refused = press(s, page, "ibtSave", dlSHSL="71", sJGFSHDBH="HD-0309")
    assert "收货数量不可超过加工数量" in refused.text and number not in [r[1] for r in grid(refused, "dgd")]
    page = press(s, refused, "ibtSave", dlSHSL="70", sJGFSHDBH="HD-0309")
    row = [r for r in grid(page, "dgd") if r[1] == number][0]
    assert row[3:9] == ["WFGZ0001", "WFCP001", "外发线束W", "70.0000", "PCS", "HD-0309"]
    picker = click(s, press(s, page, "ibtInsert"), "lbtnGZDH")
    assert [r[4] for r in grid(picker, "UCprWFGZD1$dgd") if r[0] == "WFGZ0001"] == ["100"]
    drop_note(s, "/WebForm/prWFSHDfrm01.aspx", "dgd", number)


def test_the_outsourced_issue_control_is_built_but_has_no_host():
    src = os.path.join(os.path.dirname(__file__), "..", "src")
    hosts = []
    for folder, _, files in os.walk(src):
        for name in files:
            if name.endswith((".aspx", ".ascx", ".cs")) and name != "UCprWFTLDforLY.ascx.cs":
                with open(os.path.join(folder, name), encoding="utf-8-sig", errors="replace") as f:
                    if "UCprWFTLDforLY" in f.read():
                        hosts.append(name)
    assert hosts == []
    with open(os.path.join(src, "bin", "Web2004.dll"), "rb") as f:
        assert b"UCprWFTLDforLY" in f.read()
