"""Engineering: product and material masters, BOM upkeep, components and substitutes, approval, queries and costing."""
import re

from webforms import BASE, sign_on, postback, fields, row_link

BUTTONS = {b: "myUCButtonList$" + b for b in ("ibtInsert", "ibtUpdate", "ibtDelete", "ibtSave", "ibtCancel")}


def links(page):
    return re.findall(r">([^<>]+)</a>", page.text)


def click(s, page, button, **values):
    return postback(s, page, **dict(fields(page), **values), **{BUTTONS[button]: "x"})


def pick(s, page, grid, text):
    return postback(s, page, row_link(page, grid, text), **fields(page))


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
            assert required[1] in click(s, page, "ibtSave", **{required[0]: ""}).text, page_name
        page = click(s, pick(s, s.get(url), "dgd", code), "ibtDelete")
        assert code not in links(page), page_name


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
