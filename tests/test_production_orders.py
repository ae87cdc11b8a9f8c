"""Production, group PR1: the MPS (upkeep, creation from approved sales orders, approval, query, write-off) and work
orders (manual entry, generation from the MPS with the material list of the BOM chosen, approval and the job sheet,
query, print and export, change of material and quantity, write-off) with their pop-ups, on the seed orders SOP0001,
SOP0002, their MPS lines and the work orders GZ26012000nn."""
import re
from urllib.parse import urljoin

from webforms import BASE, sign_on, postback, fields, row_link, pick, click

MPS_PICKER, MPS_LIST, BOM = "UCsmXSDDforprMPS1$", "UCprMPSforGZD1$", "BomControl$"


def press(s, page, button, **values):
    return postback(s, page, **dict(fields(page), **values), **{button: "x"})


def grid(page, name):
    """The rows of a grid as lists of cell texts, without its header and pager."""
    if 'id="%s"' % name not in page.text:
        return []
    table = page.text.split('id="%s"' % name)[1].split("</table>")[0]
    return [[re.sub(r"<[^>]+>", "", c).strip() for c in re.findall(r"<td[^>]*>(.*?)</td>", row, re.S)]
            for row in re.findall(r"<tr[^>]*>(.*?)</tr>", table, re.S)[1:] if "colspan" not in row]


def control(page, grid_name, first, name):
    """The name of a control in the grid row whose first cell is the given text."""
    table = page.text.split('id="%s"' % grid_name.replace("$", "_"))[1].split("</table>")[0]
    for row in re.findall(r"<tr.*?</tr>", table, re.S):
        if re.match(r"<tr[^>]*>\s*<td>%s</td>" % re.escape(first), row):
            return re.search(r'name="([^"]*\$%s)"' % name, row).group(1)


def choose(s, page, grid_name, first):
    """Selects the grid row whose first cell is the given text (its Select link)."""
    table = page.text.split('id="%s"' % grid_name)[1].split("</table>")[0]
    for row in re.findall(r"<tr.*?</tr>", table, re.S):
        if re.match(r"<tr[^>]*>\s*<td>%s</td>" % re.escape(first), row):
            target = re.search(r"__doPostBack\(&#39;(%s\$ctl\d+\$ctl\d+)&#39;" % grid_name, row).group(1)
            return postback(s, page, target, **fields(page))


def options(page, name):
    return re.findall(r'<option[^>]*value="([^"]*)"', re.search(r'<select name="%s".*?</select>' % name, page.text, re.S).group(0))


def windows(page):
    """The URLs of the windows a page opens."""
    return [urljoin(page.url, u) for u in re.findall(r"window\.open ?\('([^']+)'", page.text)]


def alerts(page):
    return re.findall(r"alert\('([^']*)'", page.text)


def search(s, url, off=(), button="btnSearch", **filters):
    """A list page searched with the given default filters off and the given filters."""
    page = s.get(BASE + url)
    form = {k: v for k, v in fields(page).items() if k not in off}
    return postback(s, page, **dict(form, **filters), **{button: "x"})


def status(s, url, index, off=(), **filters):
    """A list page switched to the status of the given index of its rblStatus."""
    page = s.get(BASE + url)
    form = {k: v for k, v in fields(page).items() if k not in off}
    return postback(s, page, "rblStatus$%d" % index, **dict(form, rblStatus=str(index), **filters))


def new_mps(s, qty):
    """Plans the quantity of SOP0002's line on the MPS creation page; returns the page and the new MPS line's id."""
    page = press(s, s.get(BASE + "/WebForm/MpsAuditPage2.aspx"), "btnXSDDForprMPS")
    page = press(s, page, MPS_PICKER + "btnSearch", **{MPS_PICKER + "OrderNoFilterBox": "SOP0002"})
    orders = "UCsmXSDDforprMPS1$dgd"
    line = grid(page, "UCsmXSDDforprMPS1_dgd")[0][0]
    page = press(s, page, MPS_PICKER + "btnOK", **{control(page, orders, line, "chkSelect"): "on", control(page, orders, line, "txtQty"): str(qty),
                                                  control(page, orders, line, "txtJHSCRQ"): "12/20/2026", control(page, orders, line, "txtJHCHRQ"): "12/28/2026"})
    page = press(s, page, MPS_PICKER + "btnClose")
    return page, max(int(r[0]) for r in grid(page, "ResultGrid") if r[1] == "SOP0002" and r[7] == str(qty))


def new_work_order(s, product, qty):
    """Enters a work order by hand with the product picker and gives it the material list of the product's BOM;
    returns the entry page and its number."""
    page = click(s, s.get(BASE + "/WebForm/JobOrderPage.aspx"), "ibtInsert")
    page = pick(s, postback(s, page, "lbtnCPBH", **fields(page)), r"ProductLookupControl\$ResultGrid", product)
    assert fields(page)["sCPBH"] == product and fields(page)["sDW"] == "PCS"
    page = click(s, page, "ibtSave", nSCSL=str(qty), dtSCRQ="12/15/2026", sGZDBZ="手工单")
    number = max(r[1] for r in grid(page, "dgd") if r[1].startswith("GZ") and r[2] == product and r[4] == str(qty))
    page = press(s, pick(s, page, "dgd", number), "btnGZDBL")
    page = press(s, page, "BomListControl$btnOK")
    return page, number


def test_mps_and_work_order_pages_are_on_the_production_menu():
    s, _ = sign_on("admin")
    frame = s.get(BASE + "/").text
    for url, name in (("/WebForm/MpsMasterPage.aspx", "MPS维护"), ("/WebForm/MpsAuditPage2.aspx", "MPS生成"), ("/WebForm/MpsAuditPage.aspx", "MPS核准"),
                      ("/WebForm/MpsQueryPage.aspx", "MPS查询"), ("/WebForm/MpsConfirmPage.aspx", "MPS核消"), ("/WebForm/JobOrderPage.aspx", "工作单录入"),
                      ("/WebForm/prGZDfrm04.aspx", "MPS生成工作单"), ("/WebForm/JobOrderAuditPage.aspx", "工作单核准"),
                      ("/WebForm/prGZDfrm05.aspx", "工作单查询"), ("/WebForm/WorkOrderListPage.aspx", "工作单变更"),
                      ("/WebForm/WorkOrderWriteOffPage.aspx", "工作单核消")):
        assert '<a href="%s" target="MainFrame">%s</a>' % (url, name) in frame


def test_mps_upkeep_adds_changes_and_deletes_a_line():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/MpsMasterPage.aspx")
    assert "生产计划--列表" in page.text and ">计划人员</td>" in page.text
    page = click(s, click(s, page, "ibtInsert"), "ibtSave", sCPBH="CP0003", nDDID="0", nSYDW="3", nJHSYSL="77", sJHRY="计划甲",
                 dtPDRQ="12/01/2026", dtJHSCRQ="12/05/2026", dtJHCHRQ="12/20/2026", sJHBZ="维护测试")
    row = [r for r in grid(page, "ResultGrid") if r[0] == "CP0003"]
    assert row and row[0][2:5] == ["3", "77", "计划甲"]
    page = click(s, click(s, pick(s, page, "ResultGrid", "CP0003"), "ibtUpdate"), "ibtSave", nJHSYSL="88")
    assert [r[3] for r in grid(page, "ResultGrid") if r[0] == "CP0003"] == ["88"]
    page = click(s, pick(s, s.get(BASE + "/WebForm/MpsMasterPage.aspx"), "ResultGrid", "CP0003"), "ibtDelete")
    assert "CP0003" not in [r[0] for r in grid(page, "ResultGrid")]


def test_mps_line_made_from_an_approved_sales_order_and_deleted():
    s, _ = sign_on("admin")
    page = press(s, s.get(BASE + "/WebForm/MpsAuditPage2.aspx"), "btnXSDDForprMPS")
    page = press(s, page, MPS_PICKER + "btnSearch", **{MPS_PICKER + "OrderNoFilterBox": "SOP"})
    offered = {r[2]: r for r in grid(page, "UCsmXSDDforprMPS1_dgd")}
    assert list(offered) == ["SOP0002"] and offered["SOP0002"][4:6] == ["CP0101", "1000"]  # SOP0001 is planned in full
    page, mps = new_mps(s, 10)
    row = [r for r in grid(page, "ResultGrid") if r[0] == str(mps)][0]
    assert row[1:3] == ["SOP0002", "PO-P02"] and row[7:9] == ["10", "PCS"] and row[10:12] == ["12/20/2026", "12/28/2026"] and row[-1] == "未核准"
    page = press(s, choose(s, page, "ResultGrid", str(mps)), "btnDelete")
    assert str(mps) not in [r[0] for r in grid(page, "ResultGrid")]


def test_mps_approval_its_cancel_query_export_and_write_off():
    s, _ = sign_on("admin")
    _, mps = new_mps(s, 5)
    audit = "/WebForm/MpsAuditPage.aspx"
    page = search(s, audit, NbDdbhCheck="on", NbDdbhFilter="SOP0002")
    page = press(s, page, "btnCheck", **{control(page, "ResultGrid", str(mps), "chkSelect"): "on"})
    assert str(mps) not in [r[0] for r in grid(page, "ResultGrid")]
    approved = status(s, audit, 1, NbDdbhCheck="on", NbDdbhFilter="SOP0002")
    row = [r for r in grid(approved, "ResultGrid") if r[0] == str(mps)][0]
    assert row[12:14] == ["系统管理员", "系统管理员"] and row[-1] == "已核准"
    sheet = press(s, approved, "btnDC")
    assert sheet.headers["Content-Disposition"].startswith("attachment; filename=MPS")
    assert "品名马达线束P" in sheet.content.decode("utf-16")
    page = press(s, approved, "btnCancel", **{control(approved, "ResultGrid", str(mps), "chkSelect"): "on"})
    assert str(mps) not in [r[0] for r in grid(page, "ResultGrid")]
    page = search(s, audit, NbDdbhCheck="on", NbDdbhFilter="SOP0002")
    page = press(s, page, "btnCheck", **{control(page, "ResultGrid", str(mps), "chkSelect"): "on"})
    query = status(s, "/WebForm/MpsQueryPage.aspx", 1, off=("PlanDateCheck",), ProductCheck="on", ProductFilter="CP0101")
    assert {r[0]: r[-1] for r in grid(query, "ResultGrid")}[str(mps)] == "已核准"
    page = search(s, "/WebForm/MpsConfirmPage.aspx", NbOrderFilterCheck="on", NbOrderFilterText="SOP0002")
    page = press(s, page, "ConfirmButton", **{control(page, "ResultGrid", str(mps), "chkSelect"): "on"})
    assert str(mps) not in [r[0] for r in grid(page, "ResultGrid")]
    closed = status(s, "/WebForm/MpsQueryPage.aspx", 2, NbDdbhCheck="on", NbDdbhFilter="SOP0002")
    assert {r[0]: r[-1] for r in grid(closed, "ResultGrid")}[str(mps)] == "已核消"


def test_sales_order_enquiry_opens_its_mps_lines_and_work_orders():
    s, _ = sign_on("admin")
    page = search(s, "/WebForm/smXSDDfrm04.aspx", off=("DateCheck",), rblStatus="1", OrderNoCheck="on", OrderNoText="SOP0001")
    assert [r[1] for r in grid(page, "dgdDetail")] == ["CP0001", "CP0002"]
    plans = s.get(windows(press(s, page, "ProductionPlanButton"))[0])
    assert "/Dict/wFmMPSData.aspx?nID=" in plans.url and "生产计划资料" in plans.text
    assert [r[:6] + r[-1:] for r in grid(plans, "dgd")] == [["SOP0001", "PO-P01", "CP0001", "电源线束A", "800", "800", "已核准"]]
    orders = s.get(windows(press(s, page, "btnGZD"))[0])
    assert "工作单资料" in orders.text and [r[0] for r in grid(orders, "dgd")] == ["GZ2601200001"]
    assert grid(orders, "dgd")[0][3] == "CP0001" and grid(orders, "dgd")[0][-1] == "已核准"


def test_manual_work_order_with_the_product_picker_and_the_bom_material_list():
    s, _ = sign_on("admin")
    page, number = new_work_order(s, "CP0001", 40)
    assert re.match(r"GZ\d{10}$", number)
    assert [r[1] for r in grid(page, "BomListControl_BomHeaderGrid")] == ["A1"]
    assert [(r[1], r[3], r[7]) for r in grid(page, "BomListControl_ToolListGrid")] == [
        ("YL0001", "12.0000", "裁线"), ("YL0003", "80.0000", "压接"), ("YL0004", "40.0000", "组装")]
    page = press(s, page, "BomListControl$btnClose")
    assert "BomListControl_BomHeaderGrid" not in page.text and 'name="nSYDW"' in page.text
    row = [r for r in grid(page, "dgd") if r[1] == number][0]
    assert row[2:8] == ["CP0001", "电源线束A", "40", "PCS", "12/15/2026", "W/H 生产部"] and row[-1] == "未核准"
    page = click(s, pick(s, s.get(BASE + "/WebForm/JobOrderPage.aspx"), "dgd", number), "ibtDelete")
    assert number not in [r[1] for r in grid(page, "dgd")]


def test_work_order_from_the_mps_takes_the_material_list_of_the_bom_chosen_and_is_deleted():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/prGZDfrm04.aspx")
    today = fields(page)["DateText"]
    page = press(s, press(s, page, "ShowMpsButton"), MPS_LIST + "btnSearch",
                 **{MPS_LIST + "txtDateFM": "", MPS_LIST + "txtDateTO": "", MPS_LIST + "OrderNoFilterBox": "SOP0002"})
    mps = grid(page, "UCprMPSforGZD1_MpsGrid")[0]
    assert mps[2:6] == ["SOP0002", "CP0101", "马达线束P", "400"]
    lines = "UCprMPSforGZD1$MpsGrid"
    page = press(s, page, MPS_LIST + "btnOK", **{control(page, lines, mps[0], "chkSelect"): "on", control(page, lines, mps[0], "txtQty"): "10",
                                                 control(page, lines, mps[0], "txtSCRQ"): today, control(page, lines, mps[0], "txtGZDBZ"): "急单"})
    assert int(grid(page, "UCprMPSforGZD1_MpsGrid")[0][7]) >= 10
    page = press(s, page, MPS_LIST + "btnClose")
    number = max(r[1] for r in grid(page, "MasterGrid") if r[2] == "SOP0002")
    page = press(s, pick(s, page, "MasterGrid", number), "btnTLDSC")
    assert [r[1] for r in grid(page, "BomControl_BomHeaderGrid")] == ["P1", "P2"]
    page = pick(s, page, r"BomControl\$BomHeaderGrid", "P2")
    assert [r[1] for r in grid(page, "BomControl_BomLinkGrid")] == ["YL0001", "YL0002", "YL0003", "YL0004", "YL0005"]
    pager = re.findall(r"__doPostBack\(&#39;(BomControl\$BomLinkGrid\$ctl\d+\$ctl01)&#39;", page.text)[0]
    second = postback(s, page, pager, **fields(page))
    assert [(r[1], r[5], r[7]) for r in grid(second, "BomControl_BomLinkGrid")] == [("YL0005", "10.0000", "裁线")]  # P2's, not P1's YL0006
    page = press(s, second, BOM + "btnOK")
    assert len(grid(page, "BomControl_ToolListGrid")) == 6
    page = press(s, page, BOM + "btnClose")
    assert sorted((r[1], r[3], r[8]) for r in grid(page, "DetailGrid")) == [
        ("YL0001", "6.0000", "裁线"), ("YL0002", "6.0000", "裁线"), ("YL0003", "60.0000", "压接"), ("YL0004", "20.0000", "压接"),
        ("YL0005", "10.0000", "裁线"), ("YL0005", "20.0000", "压接")]
    page = pick(s, page, "MasterGrid", number)
    assert options(page, "ProcessDropDown") == ["GC01", "GC02"]
    status = s.get(windows(press(s, page, "ViewMaterialsButton"))[0])
    assert "材料状况" in status.text and [r[0] for r in grid(status, "dgd")] == ["YL0001", "YL0002", "YL0003", "YL0004", "YL0005"]
    assert grid(status, "dgd")[4][4:] == ["30.0000", "0", "30.0000", "0", "30.0000"]
    page = press(s, page, "btnDelete")
    assert number not in [r[1] for r in grid(page, "MasterGrid")]


def test_work_order_approval_needs_a_material_list_and_prints_the_job_sheet_of_the_order_selected():
    s, _ = sign_on("admin")
    url = "/WebForm/JobOrderAuditPage.aspx"
    page = search(s, url, off=("ProductionDateCheckBox",))
    refused = press(s, pick(s, page, "JobOrderGrid", "GZ2601200004"), "btnCheck")
    assert alerts(refused) == ["此工作单无备料，不可做核准操作！"] and "GZ2601200004" in [r[1] for r in grid(refused, "JobOrderGrid")]
    page = press(s, pick(s, page, "JobOrderGrid", "GZ2601200003"), "btnCheck")
    assert [(r[1], r[-1]) for r in grid(page, "JobOrderGrid")] == [("GZ2601200003", "已核准")]
    approved = status(s, url, 1, off=("ProductionDateCheckBox",))
    assert {"GZ2601200001", "GZ2601200002", "GZ2601200003"} <= {r[1] for r in grid(approved, "JobOrderGrid")}
    assert options(approved, "GroupDropDown") == ["GC01", "GC02", "GC03"]
    page = pick(s, approved, "JobOrderGrid", "GZ2601200002")
    assert options(page, "GroupDropDown") == ["GC01", "GC02"]  # the processes of the order selected, not the first one's
    order = [r[0] for r in grid(page, "JobOrderGrid") if r[1] == "GZ2601200002"][0]
    sheets = windows(press(s, page, "btnPrintTLD"))
    assert [u.split("?")[1] for u in sheets] == ["nGZDID=%s&nPageNo=1&nLineNumber=12&sGXBH=%s" % (order, p) for p in ("GC01", "GC02")]
    sheet = s.get(sheets[1])
    body = re.sub(r"\s+", " ", re.sub(r"<[^>]+>", " ", sheet.text))
    assert "GZ2601200002" in body and "工程： 压接" in body and "马达线束第二版" in body and "核准人员： 系统管理员" in body
    assert [r[0] for r in grid(sheet, "dgdDetail")] == ["YL0003", "YL0004", "YL0005"]
    status_window = windows(press(s, page, "ViewMaterialInfoButton"))[0]
    assert "/Dict/wFmGZDYLXX.aspx?nID=" in status_window and "YL0005" in s.get(status_window).text
    page = press(s, pick(s, approved, "JobOrderGrid", "GZ2601200003"), "btnCancel")
    assert [(r[1], r[-1]) for r in grid(page, "JobOrderGrid")] == [("GZ2601200003", "未核准")]


def test_work_order_query_prints_and_exports():
    s, _ = sign_on("admin")
    page = status(s, "/WebForm/prGZDfrm05.aspx", 1, off=("ckb2",), ckb6="on", txt6="GZ26012000")
    assert {"GZ2601200001", "GZ2601200002"} <= {r[1] for r in grid(page, "MasterGrid")}
    page = pick(s, page, "MasterGrid", "GZ2601200001")
    assert [r[1] for r in grid(page, "dgdTLD")] == ["YL0001", "YL0003", "YL0004"] and options(page, "ProcessDropDown") == ["GC01", "GC02", "GC03"]
    assert [u.split("sGXBH=")[1] for u in windows(press(s, page, "btnPrintTLD"))] == ["GC01", "GC02", "GC03"]
    sheet = press(s, page, "Button1")
    assert sheet.headers["Content-Disposition"].startswith("attachment; filename=GZD&MPS")
    lines = sheet.content.decode("utf-16").splitlines()
    assert "工作单号\t订单编号\t客户单号\t产品编号" in "\n".join(lines)
    assert any(line.startswith("GZ2601200001\tSOP0001\tPO-P01\tCP0001\t电源线束A\t500") and "\t800\t" in line for line in lines)


def test_approved_work_order_changes_material_and_quantity():
    s, _ = sign_on("admin")
    url = "/WebForm/WorkOrderListPage.aspx"
    page = search(s, url, off=("DateFilterCheck",), OrderNoFilterCheck="on", OrderNoFilterBox="GZ2601200001")
    assert grid(page, "OrderGrid")[0][1] == "GZ2601200001" and fields(page)["txtSCSL"] == "500"

    def change(page, old, new):
        page = press(s, pick(s, page, "MaterialGrid", old), "MaterialChangeButton")
        page = press(s, page, "MaterialChangeControl$btnOK", **{"MaterialChangeControl$txtYLBH": new})
        return pick(s, page, r"MaterialChangeControl\$dgd", new)

    page = change(page, "YL0004", "YL0005")
    assert [r[1] for r in grid(page, "MaterialGrid")] == ["YL0001", "YL0003", "YL0005"]
    page = change(page, "YL0005", "YL0004")
    assert [r[1] for r in grid(page, "MaterialGrid")] == ["YL0001", "YL0003", "YL0004"]
    page = press(s, page, "ProductionQtyChangeButton", txtSCSL="600")
    assert grid(page, "OrderGrid")[0][6] == "600" and [r[3] for r in grid(page, "MaterialGrid")] == ["180.0000", "1200.0000", "600.0000"]
    page = press(s, page, "ProductionQtyChangeButton", txtSCSL="500")
    assert grid(page, "OrderGrid")[0][6] == "500" and [r[3] for r in grid(page, "MaterialGrid")] == ["150.0000", "1000.0000", "500.0000"]


def test_work_order_write_off():
    s, _ = sign_on("admin")
    _, number = new_work_order(s, "CP0001", 20)
    audit = search(s, "/WebForm/JobOrderAuditPage.aspx", off=("ProductionDateCheckBox",), JobCodeCheckBox="on", JobCodeBox=number)
    press(s, audit, "btnCheck")
    url = "/WebForm/WorkOrderWriteOffPage.aspx"
    page = search(s, url, off=("DateFilterCheck",), OrderNoFilterCheck="on", OrderNoFilterBox=number)
    row = grid(page, "OrderGrid")[0]
    assert row[2] == number and row[-1] == "已核准"
    page = press(s, page, "ConfirmWriteOffButton", **{control(page, "OrderGrid", row[0], "chkSelect"): "on"})
    assert grid(page, "OrderGrid") == []
    closed = status(s, "/WebForm/prGZDfrm05.aspx", 2, off=("ckb2",), ckb6="on", txt6=number)
    assert [(r[1], r[-1]) for r in grid(closed, "MasterGrid")] == [(number, "已核消")]
