"""System administration: users, roles, users to roles, rights, menus, parameters, departments, companies,
the code tables kept through WebTools, the operation log and database upkeep."""
import re

from webforms import BASE, sign_on, postback, fields, row_link, pick, links, alerts

BUTTONS = {b: "myUCButtonList$" + b for b in ("ibtInsert", "ibtUpdate", "ibtDelete", "ibtSave", "ibtCancel")}


def click(s, page, button, **values):
    """Posts the page back as a browser does with one of its record buttons (新增, 修改, 删除, 保存, 取消)."""
    return postback(s, page, **dict(fields(page), **values), **{BUTTONS[button]: "x"})


def test_users_are_listed_added_changed_and_deleted():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/UserManage.aspx")
    assert "admin" not in links(page) and "总经办" in links(page)
    page = postback(s, page, "chkDisplayAll", **dict(fields(page), chkDisplayAll="on"))
    assert {"admin", "guest"} <= set(links(page))
    page = click(s, page, "ibtInsert")
    page = click(s, page, "ibtSave", txtsUserCode="li", txtsName="李四", txtsPassword="pw", txtsConfirmPassword="pw",
                 txtsPosition="文员", ddlEnterprise="1")
    assert "li" in links(page)
    page = click(s, pick(s, page, "dgdUser", "li"), "ibtUpdate")
    page = click(s, page, "ibtSave", txtsPosition="主管", txtsConfirmPassword="pw")
    assert "<td>主管</td>" in page.text
    page = click(s, pick(s, page, "dgdUser", "li"), "ibtDelete")
    assert "li" not in links(page)


def test_roles_take_the_default_page_of_their_system_role():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/RoleManage.aspx")
    assert {"系统管理员", "访客"} <= set(links(page))
    page = click(s, page, "ibtInsert")
    page = postback(s, page, "ddlnSystemRole", **dict(fields(page), ddlnSystemRole="2"))
    assert fields(page)["txtsDefaultURL"] == "/WebForm/ChangePassword.aspx"
    page = click(s, page, "ibtSave", txtsRoleName="仓管员", txtsRoleDescription="仓库")
    assert "仓管员" in links(page)
    page = click(s, pick(s, page, "dgdRole", "仓管员"), "ibtUpdate")
    page = click(s, page, "ibtSave", txtsRoleDescription="原料仓库")
    assert "<td>原料仓库</td>" in page.text
    page = click(s, pick(s, page, "dgdRole", "仓管员"), "ibtDelete")
    assert "仓管员" not in links(page)


def test_users_to_roles_by_role_and_by_user_and_sign_on_with_the_default_role():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/UserManage.aspx")
    page = click(s, postback(s, page, "chkDisplayAll", **dict(fields(page), chkDisplayAll="on")), "ibtInsert")
    click(s, page, "ibtSave", txtsUserCode="wang", txtsName="王五", txtsPassword="pw", txtsConfirmPassword="pw")
    assert "该用户未设置角色" in sign_on("wang")[1].text
    page = s.get(BASE + "/WebForm/Role2User.aspx")
    page = click(s, pick(s, page, "dgdRole", "系统维护员"), "ibtUpdate")
    wang = re.search(r'<option value="(\d+)">王五</option>', page.text).group(1)
    page = postback(s, page, **dict(fields(page), lstAllUser=wang), btnInsert=">")
    page = click(s, page, "ibtSave")
    assert re.search(r'<select[^>]*name="lstRole2User".*?王五.*?</select>', page.text, re.S)
    w, r = sign_on("wang")
    assert r.headers["Location"] == "/" and "系统维护员" in w.get(BASE + "/WebForm/ChangeRole.aspx").text
    page = s.get(BASE + "/WebForm/User2Role.aspx")
    page = click(s, pick(s, page, "dgdRole", "wang"), "ibtUpdate")
    page = postback(s, page, **dict(fields(page), lstAllUser="3"), btnInsert=">")
    page = click(s, page, "ibtSave")
    roles = sign_on("wang")[0].get(BASE + "/WebForm/ChangeRole.aspx").text
    assert "系统维护员" in roles and "访客" in roles


def test_role_rights_give_a_page_to_the_role():
    s, _ = sign_on("admin")
    assert "对不起，您没有访问本页面的权限！" in sign_on("guest")[0].get(BASE + "/WebForm/Homepage.aspx").text
    page = s.get(BASE + "/WebForm/RightManage.aspx")
    assert 'href="RightModify.aspx?sPageCode=webform_homepage" target="treeModify">我的工作主页</a>' in page.text
    page = pick(s, page, "dgdRole", "访客")
    page = click(s, page, "ibtUpdate", treMenu="0.0")
    assert "src='RightModify.aspx?sPageCode=webform_homepage'" in page.text
    rights = s.get(BASE + "/WebForm/RightModify.aspx?sPageCode=webform_homepage")
    rights = postback(s, rights, "chkSelectAll", chkSelectAll="on")
    box = re.search(r'name="(dgdSystemOperate\$ctl\d+\$chkSelect)"', rights.text).group(1)
    rights = postback(s, postback(s, rights, box, chkSelectAll="on"), box, chkSelectAll="on", **{box: "on"})
    click(s, page, "ibtSave", treMenu="0.0")
    g = sign_on("guest")[0]
    assert '<a href="/WebForm/Homepage.aspx" target="MainFrame">我的工作主页</a>' in g.get(BASE + "/").text
    assert "访客的工作主页" in g.get(BASE + "/WebForm/Homepage.aspx").text
    postback(s, rights, "chkSelectAll", **{box: "on"})
    click(s, page, "ibtSave", treMenu="0.0")
    assert "对不起，您没有访问本页面的权限！" in sign_on("guest")[0].get(BASE + "/WebForm/Homepage.aspx").text


def test_menus_and_modules_are_renamed_in_the_main_tree():
    s, _ = sign_on("admin")
    tree = s.get(BASE + "/WebForm/MenuSetting.aspx")
    assert "src='MenuModify.aspx?nModuleID=1'" in tree.text
    assert 'href="MenuModify.aspx?nMenuID=17" target="treeModify">Excel 导出检查</a>' in tree.text
    page = click(s, s.get(BASE + "/WebForm/MenuModify.aspx?nMenuID=17"), "ibtUpdate")
    click(s, page, "ibtSave", txtsMenuName="Excel 导出", txtnMenuOrder="9")
    page = click(s, s.get(BASE + "/WebForm/MenuModify.aspx?nModuleID=1"), "ibtUpdate")
    click(s, page, "ibtSave", txtsModuleName="系统管理模块")
    main = s.get(BASE + "/").text
    assert '<a href="/Toolkit/WebForm1.aspx" target="MainFrame">Excel 导出</a>' in main and "> 系统管理模块<ul>" in main
    page = click(s, s.get(BASE + "/WebForm/MenuModify.aspx?nModuleID=1"), "ibtUpdate")
    click(s, page, "ibtSave", txtsModuleName="系统管理")


def test_runtime_parameters_are_added_changed_and_deleted():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/ParameterMaintain.aspx")
    assert "<td>管理员</td>" in page.text and "<td>维护员</td>" in page.text
    page = click(s, page, "ibtInsert")
    page = click(s, page, "ibtSave", txtsParameterCaption="仓管", txtssParameterValue="/WebForm/Homepage.aspx")
    assert "<td>仓管</td>" in page.text
    page = click(s, pick(s, page, "dgdList", "仓管"), "ibtUpdate")
    page = click(s, page, "ibtSave", txtsParameterCaption="仓库主管")
    assert "<td>仓库主管</td>" in page.text
    refused = click(s, click(s, pick(s, page, "dgdList", "仓库主管"), "ibtUpdate"), "ibtSave", txtsParameterCaption="仓" * 101)
    assert alerts(refused)[0].startswith("操作数据库错误")
    page = click(s, pick(s, page, "dgdList", "仓库主管"), "ibtDelete")
    assert "<td>仓库主管</td>" not in page.text


def test_departments_and_companies_feed_the_lists_of_other_pages():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/syCompanies.aspx")
    page = click(s, page, "ibtInsert")
    page = click(s, page, "ibtSave", CompanyName="电机事业部", Tel="0755-1234")
    assert "电机事业部" in links(page)
    company = re.search(r"<td>(\d+)</td><td><a[^>]*>电机事业部</a>", page.text).group(1)
    page = click(s, pick(s, page, "dgd", "电机事业部"), "ibtUpdate")
    page = click(s, page, "ibtSave", FAX="0755-5678")
    assert "<td>0755-5678</td>" in page.text
    page = s.get(BASE + "/WebForm/DeptManage.aspx")
    page = click(s, page, "ibtInsert")
    page = click(s, page, "ibtSave", txtDeptCode="DJ01", txtDeptName="电机生产部", txtManager="赵六",
                 RadioButtonList1="1", ddlFGS=company)
    assert "DJ01" in links(page) and "<td>电机事业部</td>" in page.text
    users = s.get(BASE + "/WebForm/UserManage.aspx")
    users = postback(s, users, "ddlEnterprise", **dict(fields(users), ddlEnterprise=company))
    assert ">电机事业部</option>" in users.text and ">电机生产部</option>" in users.text
    page = click(s, pick(s, page, "dgd", "DJ01"), "ibtDelete")
    assert "DJ01" not in links(page)
    page = click(s, pick(s, s.get(BASE + "/WebForm/syCompanies.aspx"), "dgd", "电机事业部"), "ibtDelete")
    assert "电机事业部" not in links(page)


def test_code_tables_through_webtools():
    s, _ = sign_on("admin")
    tables = [("FrmJZFS.aspx", "dgd", "付款方式", {"sFKFSMC": "承兑汇票"}, None),
              ("SettlementMethodPage.aspx", "dgd", "结算方式", {"sJSFSMC": "月结45天", "nJSTS": "45"}, "nJSTS"),
              ("TableMaintenancePage2.aspx", "dgd", "系统设置", {"sCSMK": "ac", "nCSLB": "9", "nCSZSZ": "1", "sCSZFZ": "付款条件"}, "nCSLB"),
              ("syWLJYBfrm01.aspx", "dgd", "物料交易码", {"sWLJYM": "ZC01", "sWLJYSM": "原料仓到车间", "sLYHCBH": "CK01",
                                                      "sMDHCBH": "WH01", "nCSLB": "4", "nCSZSZ": "1"}, "nCSZSZ"),
              ("DataDictionaryPage.aspx", "dgd", "职级", {"sWorkGradeName": "总监", "nActivityStatus": "1"}, "nActivityStatus"),
              ("TableMaintenancePage.aspx", "MasterGrid", "币别", {"sBZDM": "EUR", "sBZMC": "欧元", "dlDBHL": "8.5"}, None)]
    for url, grid, caption, row, number in tables:
        page = s.get(BASE + "/WebForm/" + url)
        assert caption + "--列表" in page.text
        page = click(s, click(s, page, "ibtInsert"), "ibtSave", **row)
        name = list(row.values())[0]
        assert name in links(page), url
        if number:
            page = click(s, pick(s, page, grid, name), "ibtUpdate")
            assert "操作数据库错误" in click(s, page, "ibtSave", **{number: ""}).text, url
        page = click(s, pick(s, s.get(BASE + "/WebForm/" + url), grid, name), "ibtDelete")
        assert name not in links(page), url
    log = s.get(BASE + "/WebForm/syCZRZfrm01.aspx")
    for table in ("acFKFS", "syWLJYB"):
        assert table in links(postback(s, log, **dict(fields(log), ckb1="on", txt1=table), btnSearch="查找"))


def test_coding_rules_change_the_next_number():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/syBMGZBfrm01.aspx")
    page = postback(s, page, **dict(fields(page), txtsBMDM="stYCLSL"), btnSearch="查找")
    assert "编码规则--列表" in page.text and "<td>stYCLSL</td>" in page.text
    page = click(s, pick(s, page, "dgd", "stYCLSL"), "ibtUpdate")
    click(s, page, "ibtSave", sBMQZ="RC", nLSWS="3")
    receipt = s.get(BASE + "/Dict/FrmSQL.aspx")
    assert "RC" in postback(s, receipt, txtCode="select sBMQZ from syBMGZB where sBMDM='stYCLSL'", Button1="x").text


def test_operation_log_finds_todays_delete_by_table_and_user():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Dict/wFmPanel.aspx")
    page = click(s, click(s, page, "ibtInsert"), "ibtSave", sJSFSMC="临时", nJSTS="1")
    click(s, pick(s, page, "ResultGrid", "临时"), "ibtDelete")
    log = s.get(BASE + "/WebForm/syCZRZfrm01.aspx")
    assert "acJSFS" in links(log)
    log = postback(s, log, **dict(fields(log), ckb1="on", txt1="acJSFS", ckb3="on", txt3="admin"), btnSearch="查找")
    assert set(links(log)) == {"acJSFS"} and "<td>删除前的值</td>" in log.text
    last = re.findall(r"__doPostBack\(&#39;(dgd\$ctl\d+\$ctl00)&#39;", log.text)[-1]
    assert "临时" in postback(s, log, last, **fields(log)).text


def test_database_upkeep_clears_the_log():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/sy/syDatabase.aspx")
    assert "确认清除日志？" in page.text
    assert "数据库日志已清空！" in postback(s, page, btnDeleteLog="清除日志").text
