"""Engineering: product and material masters, BOM upkeep, components and substitutes, approval, queries and costing."""
import re

from webforms import BASE, sign_on, postback, fields, row_link, pick, click, links


def test_masters_are_listed_added_changed_and_deleted():
    s, _ = sign_on("admin")
    masters = [("teCPDAfrm01", "成品资料", {"sCPBH": "CP0009", "sCPJC": "测试线束", "sCPMC": "测试线束", "sCPLB": "WH"}, ("sCPBH", "成品编号不可为空")),
               ("teCPFLfrm01", "成品类别", {"sCPFLBH": "CAB", "sCPFLMC": "电缆"}, None),
               ("teDWZLfrm01", "单位资料", {"sDWLB": "体积", "sDWYWM": "L", "sDWZWM": "升"}, None),
               ("teGCZLfrm01", "工程资料", {"sGCBH": "GC09", "sGCMC": "检测"}, None),
               ("teGXZLbfrm01", "工序资料", {"sGXBH": "GX09", "sGXMC": "测试", "dlDWCB": "0.3"}, ("dlDWCB", "操作数据库错误")),
               ("teWLLBfrm01", "物料类别", {"sWLLBBH": "PT", "sWLLBMC": "包材"}, None),
               ("teYLDAfrm01", "原料资料", {"sYLBH": "YL0009", "sYLJC": "扎带", "sYLMC": "尼龙扎带", "dlDWZHL": "1"}, ("sYLBH", "物料编号不可为空")),
               ("teZZCSBfrm01", "制造商", {"sZZCSBH": "M09", "sZZCSJC": "泰科", "sZZCSMC": "泰科电子"}, None)]
    for page_name, caption, row, required in masters:
        url = BASE + "/WebForm/%s.aspx" % page_name
        page = s.get(url)
        assert caption + "--列表" in page.text, page_name
        page = click(s, click(s, page, "ibtInsert"), "ibtSave", **row)
        code = list(row.values())[0]
        assert code in links(page), page_name
        page = click(s, pick(s, page, "dgd", code), "ibtUpdate")
        second, value = list(row.items())[1]
        page = click(s, page, "ibtSave", **{second: value + "2"})
        assert value + "2" in page.text, page_name
        if required:
            page = click(s, pick(s, page, "dgd", code), "ibtUpdate")
            failed = click(s, page, "ibtSave", **{required[0]: ""})
            assert required[1] in failed.text and fields(failed)[second] == value + "2", page_name
        page = click(s, pick(s, s.get(url), "dgd", code), "ibtDelete")
        assert code not in links(page), page_name
    # The last row of the list deleted, a second 删除 has no row to act on.
    url = BASE + "/WebForm/teWLLBfrm01.aspx"
    page = click(s, click(s, s.get(url), "ibtInsert"), "ibtSave", sWLLBBH="ZZ", sWLLBMC="杂项")
    page = click(s, click(s, pick(s, page, "dgd", "ZZ"), "ibtDelete"), "ibtDelete")
    assert links(page)[-1] == "RH"


def test_raw_materials_search_and_export():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/teYLDAfrm01.aspx")
    found = postback(s, page, **dict(fields(page), txtsYLBH="YL0003"), btnSearch="查找")
    assert links(found) == ["YL0003"]
    sheet = postback(s, page, **fields(page), btnDC="导出")
    assert sheet.headers["Content-Disposition"].startswith("attachment; filename=YLDA")


def test_work_centres_are_added_changed_and_deleted():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/WorkCenterPage.aspx")
    assert "WC01" in links(page) and "<td>W/H 生产部</td>" in page.text
    page = click(s, click(s, page, "ibtInsert"), "ibtSave", WCCODE="wc02", WorkCenterNameBox="压接中心", WCDEPTNAME="SMT01",
                 WCWORKTIMES="8", WCREALWORKTIMES="7")
    assert "WC02" in links(page) and "<td>SMT 生产部</td>" in page.text
    page = click(s, pick(s, page, "dgd", "WC02"), "ibtUpdate")
    page = click(s, page, "ibtSave", WCPRINCIPAL="周工")
    assert "<td>周工</td>" in page.text
    page = click(s, pick(s, page, "dgd", "WC02"), "ibtDelete")
    assert "WC02" not in links(page)


def bom_list(s, url, **filters):
    """A BOM list page searched for every status."""
    page = s.get(BASE + url)
    return postback(s, page, **dict(fields(page), **filters), btnSearch="查找")


def test_bom_header_is_saved_copied_and_given_a_drawing():
    s, _ = sign_on("admin")
    page = click(s, s.get(BASE + "/WebForm/BomFormTwo.aspx"), "ibtInsert")
    page = postback(s, page, "lbtnCPBH", **fields(page))
    page = pick(s, page, r"UCteCPDA1\$ResultGrid", "CP0003")
    assert fields(page)["sCPBH"] == "CP0003"
    page = click(s, page, "ibtSave", sBBH="B1", sKHJC="华电")
    assert "CP0003" in links(page)
    page = pick(s, page, "dgd", "CP0003")
    copied = postback(s, page, **fields(page), btnBOMCOPY="复制")
    assert "复制成功" in copied.text
    assert links(bom_list(s, "/WebForm/BomFormTwo.aspx", txt4="CP0003", ckb4="on")).count("CP0003") == 2
    hidden = {m.group(1): m.group(2) for m in re.finditer(r'<input type="hidden" name="([^"]+)" id="[^"]*" value="([^"]*)"', page.text)}
    upload = s.post(page.url, data=dict(hidden, **fields(page), btnUploadFile="上传"),
                    files={"myFile": ("drawing.svg", b"<svg xmlns='http://www.w3.org/2000/svg'/>", "image/svg+xml")})
    drawing = re.search(r'value="([^"]+)" name="sCPJGT"', upload.text).group(1)
    view = postback(s, upload, **dict(fields(upload), sCPJGT=drawing), btnViewFile="查看")
    assert "../IMAGES/" + drawing in view.text
    assert s.get(BASE + "/IMAGES/" + drawing).status_code == 200
    assert "BOM单--列表" in s.get(BASE + "/WebForm/teBOMfrm01.aspx").text


def test_bom_headers_are_searched_by_product_and_customer_and_kept_on_the_dictionary_page():
    s, _ = sign_on("admin")
    url = "/WebForm/teBOMfrm01.aspx"
    boms = lambda **filters: [l for l in links(bom_list(s, url, **filters)) if l.startswith(("CP", "WF"))]
    assert boms(ckb4="on", txt4="CP0001") == ["CP0001"] and boms(ckb4="on", txt4="马达线束") == ["CP0101", "CP0101"]
    assert "CP0001" in boms() and "WFCP002" in boms()
    page = click(s, click(s, s.get(BASE + url), "ibtInsert"), "ibtSave", sCPBH="CP0002", sBBH="T9", sKHJC="东明")
    assert boms(ckb3="on", txt3="东明") == ["CP0002"]
    page = click(s, click(s, pick(s, bom_list(s, url, ckb3="on", txt3="东明"), "dgd", "CP0002"), "ibtUpdate"), "ibtSave", sBBH="T8")
    assert "<td>T8</td>" in page.text
    click(s, pick(s, bom_list(s, url, ckb3="on", txt3="东明"), "dgd", "CP0002"), "ibtDelete")
    assert boms(ckb3="on", txt3="东明") == []


def row_input(page, grid, text, name):
    """The name of a control of the grid row that shows the text."""
    for cell in re.finditer("<td>%s</td>" % text, page.text):
        row = page.text[page.text.rfind("<tr", 0, cell.start()):page.text.find("</tr>", cell.end())]
        found = re.search(r'name="(%s\$ctl\d+\$%s)"' % (grid.replace("$", r"\$"), name), row)
        if found:
            return found.group(1)


def test_bom_components_are_added_changed_and_deleted_from_both_hosts():
    s, _ = sign_on("admin")
    page = pick(s, s.get(BASE + "/WebForm/BomFormTwo.aspx"), "dgd", "CP0002")
    page = postback(s, page, **fields(page), btnDYWLQD="零件")
    grid, items = "UCteBOMLJDY1$MaterialGrid", "UCteBOMLJDY1$BomItemGrid"
    assert "电线黑" in links(page) and "胶壳4P" in links(page)
    add = {row_input(page, grid, "YL0003", "chkSelect"): "on", row_input(page, grid, "YL0003", "txtBZYL"): "2",
           row_input(page, grid, "YL0003", "ddlGX"): "GC02"}
    page = postback(s, page, **dict(fields(page), **add), **{"UCteBOMLJDY1$btnAdd": "增加"})
    assert "端子" in links(page)
    page = pick(s, page, r"UCteBOMLJDY1\$BomItemGrid", "YL0003")
    page = postback(s, page, **dict(fields(page), **{row_input(page, items, "YL0003", "txtBZYL1"): "3"}),
                    **{"UCteBOMLJDY1$btnUpdate": "修改"})
    assert 'value="3.0000"' in page.text or 'value="3"' in page.text
    dialog = postback(s, pick(s, page, r"UCteBOMLJDY1\$BomItemGrid", "YL0003"), **fields(page), **{"UCteBOMLJDY1$ProcessCostButton": "代用料"})
    assert "UCteBOMLJDY1_MaterialPicker" in dialog.text
    back = postback(s, dialog, **fields(dialog), **{"UCteBOMLJDY1$MaterialPicker$btnClose": "关闭"})
    assert back.status_code == 200 and "UCteBOMLJDY1_MaterialPicker" not in back.text
    page = postback(s, pick(s, back, r"UCteBOMLJDY1\$BomItemGrid", "YL0003"), **fields(back), **{"UCteBOMLJDY1$btnDelete": "删除"})
    assert "端子" not in links(page)
    closed = postback(s, page, **fields(page), **{"UCteBOMLJDY1$btnClose": "关闭"})
    assert closed.status_code == 200 and "UCteBOMLJDY1_BomItemGrid" not in closed.text
    other = s.get(BASE + "/WebForm/teBOMfrm01.aspx")
    other = pick(s, other, "dgd", "CP0002")
    opened = postback(s, other, **fields(other), btnDYWLQD="零件")
    assert "胶壳4P" in links(opened)
    closed = postback(s, opened, **fields(opened), **{"UCteBOMLJDY1$btnClose": "关闭"})
    assert closed.status_code == 200 and "UCteBOMLJDY1_BomItemGrid" not in closed.text


def test_substitute_materials_are_added_and_deleted():
    s, _ = sign_on("admin")
    page = bom_list(s, "/WebForm/BomDetailPage.aspx")
    page = pick(s, pick(s, page, "dgd", "CP0001"), "dgdDetail", "YL0001")
    assert "电线黑" in page.text
    page = postback(s, page, **fields(page), btnJGCB="代用料")
    grid = "UCtYLDYSD1$dgdWL"
    page = postback(s, page, **dict(fields(page), **{row_input(page, grid, "YL0005", "chkSelect"): "on"}),
                    **{"UCtYLDYSD1$btnAdd": "增加"})
    substitutes = lambda page: page.text.split('id="UCtYLDYSD1_dgdBOMLJ"')[1].split("</table>")[0]
    assert "YL0005" in substitutes(page)
    page = pick(s, page, r"UCtYLDYSD1\$dgdBOMLJ", "YL0005")
    page = postback(s, page, **fields(page), **{"UCtYLDYSD1$btnDelete": "删除"})
    assert "YL0005" not in substitutes(page)
    page = postback(s, page, **fields(page), **{"UCtYLDYSD1$btnClose": "关闭"})
    assert page.status_code == 200 and "UCtYLDYSD1_dgdWL" not in page.text


def test_bom_approval_and_its_cancel():
    s, _ = sign_on("admin")
    page = pick(s, bom_list(s, "/WebForm/teBOMfrm03.aspx", rblStatus="0"), "dgd", "CP0002")
    page = postback(s, page, **fields(page), btnCheck="审核")
    assert "CP0002" not in links(page)
    page = pick(s, bom_list(s, "/WebForm/teBOMfrm03.aspx", rblStatus="1"), "dgd", "CP0002")
    assert "<td>已审核</td><td>1</td>" in page.text
    page = postback(s, page, **fields(page), btnCancel="取消审核")
    assert "CP0002" not in links(page)
    assert "CP0002" in links(bom_list(s, "/WebForm/teBOMfrm03.aspx", rblStatus="0"))


def test_bom_query_prints_and_exports_the_chosen_bom():
    s, _ = sign_on("admin")
    page = pick(s, bom_list(s, "/WebForm/teBOMfrm04.aspx"), "dgd", "CP0001")
    assert "YL0003" in links(page) and "YL0005" not in links(page)
    printed = postback(s, page, **fields(page), btnPrintBOM="打印")
    url = re.search(r"window.open \('(rptBomNew.aspx\?[^']+)'", printed.text).group(1)
    report = s.get(BASE + "/WebForm/" + url).text
    assert "电源线束A" in report and "压接端子(YL0003)" in report and "2P 胶壳(YL0004)" in report and "YL0005" not in report
    sheet = postback(s, page, **fields(page), btnDC="导出")
    assert "attachment" in sheet.headers["Content-Disposition"] and "YL0003" in sheet.content.decode("utf-16")


def test_bom_cost_view_computes_material_and_process_cost_and_closes():
    s, _ = sign_on("admin")
    page = pick(s, bom_list(s, "/WebForm/teBOMfrm05.aspx"), "dgd", "CP0001")
    cost = postback(s, page, **fields(page), btnJGCB="成本")
    part = cost.text.split('id="UCteCPCB1_dgdBOMLJ"')[1].split("</table>")[0]
    assert "<td>YL0001</td>" in part and "<td>YL0003</td>" in part and "<td>YL0005</td>" not in part
    process = cost.text.split('id="UCteCPCB1_dgdBOMGX"')[1].split("</table>")[0]
    assert "<td>GX02</td><td>压端子</td><td>4</td><td>0.2000</td>" in process
    closed = postback(s, cost, **fields(cost), **{"UCteCPCB1$btnClose": "关闭"})
    assert closed.status_code == 200 and "UCteCPCB1_dgdBOMLJ" not in closed.text


def test_quotation_cost_analysis_queries_prints_and_exports():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/smCPBJfrm03.aspx")
    form = fields(page)
    del form["DateFilterCheck"]
    page = pick(s, postback(s, page, **form, btnSearch="查找"), "dgd", "BJ0001")
    assert fields(page)["txtCLF"] == "0.3300" and fields(page)["ProcessCostBox"] == "0.2400"
    printed = postback(s, page, **fields(page), btnPrint="打印")
    url = re.search(r"window.open \('(rptCPCBFX.aspx\?[^']+)'", printed.text).group(1)
    report = s.get(BASE + "/WebForm/" + url).text
    assert "电源线束A" in report and "华电" in report and "电线红" in report
    exported = postback(s, page, **fields(page), btnDCExcel="导出")
    url = re.search(r"window.open \('(rptCPCBFXtoExcel.aspx\?[^']+)'", exported.text).group(1)
    sheet = s.get(BASE + "/WebForm/" + url)
    assert "attachment" in sheet.headers["Content-Disposition"] and "电源线束" in sheet.content.decode("gbk")
    exported = postback(s, page, **dict(fields(page), ExportStatusList="1"), btnDCExcel="导出")  # 繁体
    url = re.search(r"window.open \('(rptCPCBFXtoExcel.aspx\?[^']+)'", exported.text).group(1)
    assert "電源線束" in s.get(BASE + "/WebForm/" + url).content.decode("gbk")  # GB2312, as Windows has it: GBK
