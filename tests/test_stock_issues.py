"""Stock (group S1): material issue to production against a work order's material list or a preparation note, posting
per line and in summary, query, delete, export and prints; material returns; warehouse transfers; material receipts
without an order. Seed: approved work orders GZS1-0001 (its material list) and GZS1-0002 (preparation note BLS1-0001),
the W/H line store XB01 beside the raw material store YC01, the transfer code ZCS1 (YC01 to XB01). Each test puts the
stock it moved and the documents it made back as they were."""
import re
import time

from webforms import BASE, sign_on, postback, fields, row_link, click, alerts

TLD, BLD = "UCprTLDforLY1$", "UCprBLDforLY1$"


def text(page):
    return re.sub(r"\s+", " ", re.sub(r"<[^>]+>", " ", page.text))


def press(s, page, button, **values):
    return postback(s, page, **dict(fields(page), **values), **{button: "x"})


def pick(s, page, grid, text, column=0):
    return postback(s, page, row_link(page, grid, text, column), **fields(page))


def grid(page, grid_id):
    """The data rows of a grid (its id as rendered), each a list of its cells' texts; the header and pager left out."""
    body = page.text.split('id="%s"' % grid_id)[1].split("</table>")[0]
    rows = [[re.sub(r"<[^>]+>", "", c).strip() for c in re.findall(r"<td[^>]*>(.*?)</td>", tr, re.S)]
            for tr in re.findall(r"<tr[^>]*>(.*?)</tr>", body, re.S)[1:]]
    return [r for r in rows if len(r) > 1]


def value(page, name):
    """The value a text box (also a disabled one) or drop-down list of the page shows."""
    for tag in re.findall(r"<input [^>]*>", page.text):
        if 'name="%s"' % name in tag:
            found = re.search(r'value="([^"]*)"', tag)
            return found.group(1) if found else ""
    found = re.search(r'<select name="%s".*?<option selected="selected" value="([^"]*)"' % re.escape(name), page.text, re.S)
    return found.group(1) if found else None


def row_input(page, grid_name, text, name):
    """The name of a control of the grid row that shows the text."""
    for cell in re.finditer(r"<td>%s</td>|>%s</a>" % (re.escape(text), re.escape(text)), page.text):
        row = page.text[page.text.rfind("<tr", 0, cell.start()):page.text.find("</tr>", cell.end())]
        found = re.search(r'name="(%s\$ctl\d+\$%s)"' % (re.escape(grid_name), name), row)
        if found:
            return found.group(1)


def tick(page, grid_name, text, **inputs):
    return dict({row_input(page, grid_name, text, "chkSelect"): "on"},
                **{row_input(page, grid_name, text, name): value for name, value in inputs.items()})


def opened(s, page, folder="/WebForm/"):
    url = re.search(r"window\.open ?\('([^']+)'", page.text).group(1)
    url = re.sub(r"\\u([0-9a-fA-F]{4})", lambda m: chr(int(m.group(1), 16)), url)
    return s.get(BASE + folder + url)


def sql(s, query, button="Button1"):
    page = s.get(BASE + "/Dict/FrmSQL.aspx")
    return re.findall(r"<td>([^<]*)</td>", postback(s, page, txtCode=query, **{button: "x"}).text)


def stock(s, material, store):
    found = sql(s, "select coalesce(sum(dlKCSL), 0) from stYCLKC where sYCLBH = '%s' and sHCBH = '%s'" % (material, store))
    return float(found[1])


class Stock:
    """The stock rows of (material, store) pairs as they were, put back on leaving."""

    def __init__(self, s, *pairs):
        self.s, self.rows = s, {}
        for material, store in pairs:
            found = sql(s, "select dlKCSL, dlKCJE, dlKCDJ from stYCLKC where sYCLBH = '%s' and sHCBH = '%s'" % (material, store))
            self.rows[material, store] = found[3:6] if len(found) >= 6 else None

    def __enter__(self):
        return self

    def __exit__(self, *exc):
        for (material, store), row in self.rows.items():
            if row:
                sql(self.s, "update stYCLKC set dlKCSL = %s, dlKCJE = %s, dlKCDJ = %s where sYCLBH = '%s' and sHCBH = '%s'"
                    % (row[0], row[1], row[2], material, store), "btnExec")
            else:
                sql(self.s, "delete from stYCLKC where sYCLBH = '%s' and sHCBH = '%s'" % (material, store), "btnExec")


def batch():
    return "S1T%d" % (time.time() * 1000 % 100000000)


def issue_from_work_order(s, order, material, qty, number, process=None):
    """Issue lines made on the issue page from a work order's material list: the page after closing the picker."""
    host = s.get(BASE + "/WebForm/MaterialIssueHostForm.aspx")
    page = press(s, host, "btnLY")
    page = press(s, page, TLD + "btnSearch", **{TLD + "txtGZDH": order, TLD + "ProductionDeptDropDown": "WH01"})
    if process:
        page = postback(s, page, TLD + "ProcessDropDown", **dict(fields(page), **{TLD + "ProcessDropDown": process}))
    page = press(s, page, TLD + "btnOK", **dict({TLD + "txtCCPH": number, TLD + "MainWarehouseDropDown": "YC01",
                                                 TLD + "IssueDeptDropDown": "WH01"},
                                                **tick(page, TLD + "DetailGrid", material, txtQty=str(qty))))
    return page


def test_the_stock_menu_opens_the_pages():
    s, _ = sign_on("admin")
    frame = s.get(BASE + "/").text
    for page in ("MaterialIssueHostForm", "MaterialIssueEditPage", "stTLDLLfrm04", "MaterialIssueReportPage", "MaterialRecordPage",
                 "MaterialRecordSearchPage", "MaterialDocumentPage", "stYCLZCFrm01", "stYCLZCFrm02", "stYCLZCFrm03",
                 "ConsumableReceiptPage"):
        assert "/WebForm/%s.aspx" % page in frame, page
        assert s.get(BASE + "/WebForm/%s.aspx" % page).status_code == 200, page


def test_issue_from_a_work_order_is_posted_per_line_queried_exported_and_deleted():
    s, _ = sign_on("admin")
    number = batch()
    with Stock(s, ("YL0001", "YC01")):
        try:
            before = stock(s, "YL0001", "YC01")
            page = issue_from_work_order(s, "GZS1-0001", "YL0001", 40, number)
            line = grid(page, "UCprTLDforLY1_DetailGrid")[0]
            assert line[3:7] == ["YL0001", "电线红", "60.0000", "40.0000"] and line[9] == "裁线" and line[13] == "YL0001"
            host = press(s, page, TLD + "btnClose")
            row = [r for r in grid(host, "dgd") if r[10] == number][0]
            assert row[3:10] == ["GZS1-0001", "YL0001", "电线红", "40.0000", "M", "YC01", "WH01"] and row[-1] == "未过帐"
            sheet = press(s, host, "btnDC")
            assert sheet.headers["Content-Disposition"].startswith("attachment; filename=TLD")
            assert number in sheet.content.decode("utf-16")
            edit = press(s, s.get(BASE + "/WebForm/MaterialIssueEditPage.aspx"), "btnSearch", BatchNoBox=number)
            assert fields(edit)[row_input(edit, "ResultGrid", row[2], "txtBCGZ")] == "40.0000"
            edit = press(s, edit, "btnDelete", **tick(edit, "ResultGrid", row[2]))
            assert alerts(edit) == [] and grid(edit, "ResultGrid") == []
            assert stock(s, "YL0001", "YC01") == before - 40
            query = s.get(BASE + "/WebForm/MaterialIssueReportPage.aspx")
            query = postback(s, query, "rblStatus", **dict(fields(query), rblStatus="1", BatchNoBox=number))
            assert [(r[2], r[6], r[7]) for r in grid(query, "ResultGrid")] == [(row[2], "40.0000", "已过帐")]
            assert "合计：40.0000" in text(query)
            sheet = press(s, query, "btnDC")
            assert sheet.headers["Content-Disposition"].startswith("attachment; filename=YL")
            assert "品名电线红" in sheet.content.decode("utf-16")
            query = press(s, query, "btnDelete", **tick(query, "ResultGrid", row[2]))
            assert grid(query, "ResultGrid") == [] and stock(s, "YL0001", "YC01") == before
        finally:
            sql(s, "delete from stYCLLY where sCCPH = '%s'" % number, "btnExec")


def test_posting_more_than_the_store_holds_is_refused_and_the_line_deleted():
    s, _ = sign_on("admin")
    number = batch()
    with Stock(s, ("YL0004", "YC01")):
        try:
            before = stock(s, "YL0004", "YC01")
            issue_from_work_order(s, "GZS1-0001", "YL0004", before + 1000, number, process="GC03")
            edit = press(s, s.get(BASE + "/WebForm/MaterialIssueEditPage.aspx"), "btnSearch", BatchNoBox=number)
            line = grid(edit, "ResultGrid")[0]
            assert (float(line[6]), float(line[7])) == (before, before + 1000)
            edit = press(s, edit, "btnDelete", **tick(edit, "ResultGrid", line[2]))
            assert alerts(edit) == ["领料数量大于该仓库可出库数量，过帐不成功!"] and stock(s, "YL0004", "YC01") == before
            edit = pick(s, press(s, edit, "btnSearch"), "ResultGrid", "胶壳2P", 0)
            edit = press(s, edit, "UpdateWarehouseButton", **dict(tick(edit, "ResultGrid", line[2]), WarehouseList="XB01"))
            assert grid(edit, "ResultGrid")[0][-1] == "XB01"
            host = press(s, s.get(BASE + "/WebForm/MaterialIssueHostForm.aspx"), "btnSearch", txtCCPH=number)
            assert [r[2] for r in grid(host, "dgd")] == [line[2]]
            host = press(s, host, "btnDelete", **tick(host, "dgd", line[2]))
            assert grid(host, "dgd") == []
            log = s.get(BASE + "/WebForm/syCZRZfrm01.aspx")
            assert "stYCLLY" in text(postback(s, log, **dict(fields(log), ckb1="on", txt1="stYCLLY"), btnSearch="查找"))
        finally:
            sql(s, "delete from stYCLLY where sCCPH = '%s'" % number, "btnExec")


def test_summary_posting_spreads_the_quantity_and_moves_the_surplus_to_the_line_store():
    s, _ = sign_on("admin")
    number = batch()
    with Stock(s, ("YL0003", "YC01"), ("YL0003", "XB01")):
        try:
            store, line_store = stock(s, "YL0003", "YC01"), stock(s, "YL0003", "XB01")
            issue_from_work_order(s, "GZS1-0001", "YL0003", 30, number, process="GC02")
            issue_from_work_order(s, "GZS1-0001", "YL0003", 20, number, process="GC02")
            page = press(s, s.get(BASE + "/WebForm/stTLDLLfrm04.aspx"), "btnSearch", txtCCPH=number)
            assert [(r[0], r[6], r[11]) for r in grid(page, "dgd")] == [("YL0003", "50.0000", "YC01")]
            blank = press(s, page, "btnDelete", **tick(page, "dgd", "YL0003", txtBCGZ=""))
            assert alerts(blank) == ["请输入有效的数量!"] and len(grid(blank, "dgd")) == 1 and stock(s, "YL0003", "YC01") == store
            page = press(s, page, "btnDelete", **tick(page, "dgd", "YL0003", txtBCGZ="60"))
            assert alerts(page) == [] and grid(page, "dgd") == []
            assert stock(s, "YL0003", "YC01") == store - 60 and stock(s, "YL0003", "XB01") == line_store + 10
            moved = sql(s, "select sLYHCBH, sMDHCBH, dlZCSL, nZCZT, sZCBZ from stYCLZC where sZCPH = '%s'" % number)[5:]
            assert moved == ["YC01", "XB01", "10.0000", "1", "多领料系统自动转仓"]
        finally:
            sql(s, "delete from stYCLZC where sZCPH = '%s'" % number, "btnExec")
            sql(s, "delete from stYCLLY where sCCPH = '%s'" % number, "btnExec")


def test_issue_from_a_preparation_note_with_the_summary_and_note_prints():
    s, _ = sign_on("admin")
    number = batch()
    try:
        page = press(s, s.get(BASE + "/WebForm/MaterialIssueHostForm.aspx"), "btnBTDLY")
        page = press(s, page, BLD + "btnSearch", **{BLD + "txtBLDBH": "BLS1-0001"})
        assert fields(page)[BLD + "WorkOrderCodeBox"] == "GZS1-0002" and fields(page)[BLD + "txtBLBM"] == "WH01"
        lines = [(r[12], r[5], r[6]) for r in grid(page, "UCprBLDforLY1_ItemGrid")]
        assert lines == [("YL0002", "60.0000", "0"), ("YL0006", "20.0000", "0")]
        page = press(s, page, BLD + "btnOK", **dict({BLD + "BatchNoBox": number}, **tick(page, BLD + "ItemGrid", "YL0002", txtQty="25")))
        assert grid(page, "UCprBLDforLY1_ItemGrid")[0][6] == "25.0000"
        host = press(s, page, BLD + "btnClose")
        assert [r[3:7] for r in grid(host, "dgd") if r[10] == number] == [["GZS1-0002", "YL0002", "电线黑", "25.0000"]]
        report = text(opened(s, press(s, host, "btnPrintLYB", txtCCPH=number)))
        assert "领料汇总表" in report and "电线黑(YL0002)" in report and "25.0000" in report
        assert "相关工作单号：GZS1-0002" in report
        for name in ("IssueNoteReport", "rptBLD"):
            note = text(s.get(BASE + "/WebForm/%s.aspx?sBLDBH=BLS1-0001&nPageNo=1&nLineNumber=12" % name))
            assert "备料单号： BLS1-0001" in note and "工作单号： GZS1-0002" in note and "页码： 1/1" in note, name
            assert "YL0002 电线黑 60.0000 M" in note and "YL0006 热缩管 20.0000 M" in note and "备注：线边补料" in note, name
    finally:
        sql(s, "delete from stYCLLY where sCCPH = '%s'" % number, "btnExec")


def test_a_substitute_material_takes_the_place_of_a_work_order_line():
    s, _ = sign_on("admin")
    page = press(s, s.get(BASE + "/WebForm/MaterialIssueHostForm.aspx"), "btnLY")
    page = press(s, page, TLD + "btnSearch", **{TLD + "txtGZDH": "GZS1-0001", TLD + "ProductionDeptDropDown": "WH01"})
    page = press(s, pick(s, page, re.escape(TLD + "DetailGrid"), "电线红"), TLD + "btnSYDYCL")
    substitutes = [r[0:5] for r in grid(page, "UCprTLDforLY1_BomDetailControl_ResultGrid")]
    assert substitutes == [["YL0002", "电线黑", "22AWG", "1.0000", "200.0000"]]
    page = pick(s, page, re.escape(TLD + "BomDetailControl$ResultGrid"), "电线黑")
    line = grid(page, "UCprTLDforLY1_DetailGrid")[0]
    assert (line[3], line[4], line[5], line[13]) == ("YL0001", "电线黑", "200.0000", "YL0002")
    assert "BomDetailControl_ResultGrid" not in page.text


def test_material_return_keeps_every_field_is_posted_into_stock_and_queried():
    s, _ = sign_on("admin")
    today = time.strftime("%m/%d/%Y")
    with Stock(s, ("YL0004", "YC01"), ("YL0006", "YC01")):
        number = None
        try:
            page = click(s, s.get(BASE + "/WebForm/MaterialRecordPage.aspx"), "ibtInsert")
            number = fields(page)["sYCLHSDH"]
            page = pick(s, postback(s, page, "MaterialCodeLink", **fields(page)), r"MaterialPicker\$dgd", "YL0004")
            assert fields(page)["sYCLBH"] == "YL0004"
            page = click(s, page, "ibtSave", dtYCLHSRQ=today, sSCTLDH="GZS1-0001", sTLBM="WH01", sHCBH="YC01", dlHSSL="15",
                         sHSBZ="余料退回")
            page = pick(s, page, "RecordGrid", "YL0004")
            kept = {n: value(page, n) for n in ("sYCLHSDH", "dtYCLHSRQ", "sYCLHSRY", "sSCTLDH", "sTLBM", "sHCBH", "sYCLBH",
                                                "dlHSSL", "sHSBZ")}
            assert kept == dict(sYCLHSDH=number, dtYCLHSRQ=today, sYCLHSRY="系统管理员", sSCTLDH="GZS1-0001", sTLBM="WH01",
                                sHCBH="YC01", sYCLBH="YL0004", dlHSSL="15.0000", sHSBZ="余料退回")
            # A second line on the same document: only material and quantity are typed, the rest is the document's.
            page = click(s, postback(s, page, "ckbDetailFlag", **dict(fields(page), ckbDetailFlag="on")), "ibtInsert")
            page = click(s, page, "ibtSave", sYCLBH="YL0006", dlHSSL="5")
            assert sorted((r[1], r[3], r[6], r[9]) for r in grid(page, "RecordGrid")) == [
                ("YL0004", "15.0000", number, "GZS1-0001"), ("YL0006", "5.0000", number, "GZS1-0001")]
            before, other = stock(s, "YL0004", "YC01"), stock(s, "YL0006", "YC01")
            post = press(s, s.get(BASE + "/WebForm/MaterialRecordSearchPage.aspx"), "btnSearch", txtLLDBH=number)
            assert [r[2:6] for r in grid(post, "RecordGrid")] == [[number, "YL0004", "胶壳2P", "15.0000"],
                                                                   [number, "YL0006", "热缩管", "5.0000"]]
            post = press(s, post, "btnDelete", **tick(post, "RecordGrid", "YL0004"), **tick(post, "RecordGrid", "YL0006"))
            assert grid(post, "RecordGrid") == [] and stock(s, "YL0004", "YC01") == before + 15
            assert stock(s, "YL0006", "YC01") == other + 5
            query = s.get(BASE + "/WebForm/MaterialDocumentPage.aspx")
            query = postback(s, query, "rblStatus", **dict(fields(query), rblStatus="1", txtLLDBH=number))
            assert [(r[2], r[3], r[5], r[-1]) for r in grid(query, "dgd")] == [(number, "YL0004", "15.0000", "已过帐"),
                                                                             (number, "YL0006", "5.0000", "已过帐")]
            earlier = postback(s, query, "rblStatus", **dict(fields(query), rblStatus="2", txtLLDBH="HSS1", txtCCRQ=""))
            assert [r[2] for r in grid(earlier, "dgd")] == ["HSS1-0001"]
        finally:
            if number:
                sql(s, "delete from stYCLHS where sYCLHSDH = '%s'" % number, "btnExec")


def test_transfer_with_the_code_picker_is_posted_from_one_store_to_the_other_and_queried():
    s, _ = sign_on("admin")
    number, today = batch(), time.strftime("%m/%d/%Y")
    with Stock(s, ("YL0002", "YC01"), ("YL0002", "XB01")):
        try:
            page = s.get(BASE + "/WebForm/stYCLZCFrm01.aspx")
            assert "原料转仓--列表" in page.text
            page = click(s, page, "ibtInsert")
            page = pick(s, postback(s, page, "lbtnJYM", **fields(page)), r"WlJybPicker\$ResultGrid", "ZCS1")
            assert (fields(page)["sLYHCBH"], fields(page)["sMDHCBH"]) == ("YC01", "XB01")
            page = pick(s, postback(s, page, "lbtnsYCLBH", **fields(page)), r"YclDetailPicker\$dgd", "YL0002")
            page = click(s, page, "ibtSave", dtZCRQ=today, dlZCSL="100", sZCPH=number, sZCBZ="线边补料")
            row = [r for r in grid(page, "ResultGrid") if r[9] == number][0]
            assert row[3:9] == ["YL0002", "电线黑", "100.0000", "M", "YC01", "XB01"] and row[-1] == "未过帐"
            store, line_store = stock(s, "YL0002", "YC01"), stock(s, "YL0002", "XB01")
            post = press(s, s.get(BASE + "/WebForm/stYCLZCFrm02.aspx"), "btnSearch", txtZCPH=number)
            post = press(s, post, "btnDelete", **tick(post, "ResultGrid", row[1]))
            assert grid(post, "ResultGrid") == []
            assert stock(s, "YL0002", "YC01") == store - 100 and stock(s, "YL0002", "XB01") == line_store + 100
            query = s.get(BASE + "/WebForm/stYCLZCFrm03.aspx")
            query = postback(s, query, "rblStatus", **dict(fields(query), rblStatus="1", txtZCPH=number))
            assert [(r[1], r[-1]) for r in grid(query, "ResultGrid")] == [(row[1], "已过帐")]
        finally:
            sql(s, "delete from stYCLZC where sZCPH = '%s'" % number, "btnExec")


def test_receipt_without_an_order_keeps_every_field():
    s, _ = sign_on("admin")
    today = time.strftime("%m/%d/%Y")
    url = BASE + "/WebForm/ConsumableReceiptPage.aspx"
    page = click(s, s.get(url), "ibtInsert")
    number = fields(page)["sSLDH"]
    try:
        page = pick(s, postback(s, page, "ConsumableCodeLink", **fields(page)), r"SelectorControl\$dgd", "YL0006")
        assert fields(page)["sYCLBH"] == "YL0006" and fields(page)["sSLDW"] == "M"
        page = click(s, page, "ibtSave", sGYSSHDH="DN-S1-01", dtSLRQ=today, sHCBH="YC01", nSLSL="80", sSLBZ="样品")
        page = pick(s, page, "ResultGrid", number)
        kept = {n: value(page, n) for n in ("sSLDH", "sGYSSHDH", "dtSLRQ", "sSLRY", "sYCLBH", "sHCBH", "nSLSL", "sSLDW", "sSLBZ")}
        assert kept == dict(sSLDH=number, sGYSSHDH="DN-S1-01", dtSLRQ=today, sSLRY="系统管理员", sYCLBH="YL0006", sHCBH="YC01",
                            nSLSL="80.0000", sSLDW="M", sSLBZ="样品")
        assert "<td>已收料</td>" in page.text
        page = click(s, click(s, page, "ibtUpdate"), "ibtSave", nSLSL="90")
        assert [r[6] for r in grid(page, "ResultGrid") if r[1] == number] == ["90.0000"]
        assert sql(s, "select nCGDID, nSLDZT from stYCLSL where sSLDH = '%s'" % number)[2:] == ["0", "0"]
        page = click(s, pick(s, page, "ResultGrid", number), "ibtDelete")
        assert number not in text(page)
    finally:
        sql(s, "delete from stYCLSL where sSLDH = '%s'" % number, "btnExec")
