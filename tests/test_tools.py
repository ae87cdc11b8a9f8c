"""The system tools: data dictionary, menu and page-function upkeep, the generic table editor and its detail
pop-up, code generator, SQL console, DataAccess browser, Excel export check and drawing viewer."""
import re

from webforms import BASE, sign_on, postback, targets, fields, row_link


def cells(page):
    return re.findall(r"<td>([^<]*)</td>", page.text)


def sql(s, query):
    """Runs a query in the SQL console; its grid's cells."""
    page = s.get(BASE + "/Dict/FrmSQL.aspx")
    return cells(postback(s, page, txtCode=query, Button1="查询"))


def test_data_dictionary_upkeep_changes_what_the_table_editor_shows():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Dict/Manage.aspx")
    page = postback(s, page, "ddlModule", **dict(fields(page), ddlModule="sy"))
    assert {"A_MenuDictionary", "A_SystemOperate"} <= set(cells(page)) and "acJSFS" not in cells(page)
    page = postback(s, page, "ddlModule", **dict(fields(page), ddlModule="ac"))
    assert "acJSFS" in cells(page) and "A_MenuDictionary" not in cells(page)
    page = postback(s, page, **dict(fields(page), txtSearchValue="结算", btnSearch="查找"))
    page = postback(s, page, targets(page)[0], **fields(page))
    assert "sJSFSMC" in cells(page) and fields(page)["txtObjectName"] == "acJSFS"
    page = postback(s, page, row_link(page, "DataGrid1", "sJSFSMC"), **fields(page))
    assert fields(page)["txtObjectName"] == "sJSFSMC"
    page = postback(s, page, **dict(fields(page), txtObjectCaptionCn="付款方式", btnUpdate="修改"))
    assert "付款方式" in s.get(BASE + "/Dict/wFmPanel.aspx").text
    new = dict(fields(page), txtDictID="0", txtObjectName="sJSBZ", txtObjectCaptionCn="备注", btnInsert="新增")
    page = postback(s, page, **new)
    assert "sJSBZ" in cells(page)
    assert "sJSBZ" not in cells(postback(s, page, row_link(page, "DataGrid1", "sJSBZ", 1), **fields(page)))


def test_menu_and_page_function_upkeep():
    s, _ = sign_on("admin")
    tree = s.get(BASE + "/Dict/wFmMenuInfo.aspx").text
    assert 'href="wFmMenuDetail.aspx?ModuldID=1" target="MainFrame">系统管理</a>' in tree
    assert 'href="wFmMenuDetail.aspx?MenuID=11" target="MainFrame">数据字典</a>' in tree
    page = s.get(BASE + "/Dict/wFmMenuDetail.aspx?ModuldID=1")
    assert "菜单--列表" in page.text and "数据字典" in page.text
    page = postback(s, page, **fields(page), **{"myUCButtonList$ibtInsert": "新增"})
    row = dict(fields(page), MenuName="新菜单", ModuleID="1", ParentMenuID="10", RootID="10", MenuLevel="2",
               MenuOrder="9", MenuStatus="on", SystemOperateID="1", OperatePage="/WebForm/Homepage.aspx")
    page = postback(s, page, **row, **{"myUCButtonList$ibtSave": "保存"})
    assert '<a href="/WebForm/Homepage.aspx" target="MainFrame">新菜单</a>' in s.get(BASE + "/").text
    functions = s.get(BASE + "/Dict/wFmSystemOperateDetail.aspx?MenuID=11")
    assert "页面功能--列表" in functions.text and "dict_manage" in cells(functions)
    functions = postback(s, functions, **fields(functions), **{"myUCButtonList$ibtInsert": "新增"})
    func = dict(fields(functions), SystemOperateCode="btnInsert", SystemOperateName="新增", OperatePageCode="dict_manage")
    functions = postback(s, functions, **func, **{"myUCButtonList$ibtSave": "保存"})
    assert ">btnInsert</a>" in functions.text
    back = postback(s, functions, **fields(functions), btnSystemOperate="返回菜单")
    assert back.headers["Location"].endswith("wFmMenuDetail.aspx?MenuID=11")


def test_generic_table_editor_adds_changes_and_deletes_with_a_log():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Dict/wFmPanel.aspx")
    assert "结算方式--列表" in page.text and "月结30天" in page.text
    page = postback(s, page, **fields(page), **{"myUCButtonList$ibtInsert": "新增"})
    page = postback(s, page, **dict(fields(page), sJSFSMC="月结90天", nJSTS="90"), **{"myUCButtonList$ibtSave": "保存"})
    page = postback(s, page, row_link(page, "ResultGrid", "月结90天"), **fields(page))
    assert fields(page) == {} and 'value="月结90天"' in page.text
    page = postback(s, page, **fields(page), **{"myUCButtonList$ibtUpdate": "修改"})
    page = postback(s, page, **dict(fields(page), nJSTS="91"), **{"myUCButtonList$ibtSave": "保存"})
    assert "<td>91</td>" in page.text
    page = postback(s, page, row_link(page, "ResultGrid", "月结90天"), **fields(page))
    page = postback(s, page, **fields(page), **{"myUCButtonList$ibtDelete": "删除"})
    assert "月结90天" not in page.text
    assert "删除前的值" in sql(s, "select Note from A_OperateLog where TableName='acJSFS'")
    assert "结算方式--列表" in s.get(BASE + "/Dict/wFmEdit.aspx").text


def test_record_detail_popup_shows_one_row():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Dict/wFmDataDetail.aspx?sTableName=acJSFS&nID=2")
    assert "结算方式--明细" in page.text and 'value="月结30天"' in page.text and 'value="30"' in page.text


def test_code_generator_writes_classes_and_scripts_and_runs_sql():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Dict/FrmMain.aspx")
    assert "<option value=\"acJSFS\">acJSFS</option>" in page.text
    code = lambda r: re.search(r"<textarea[^>]*>(.*?)</textarea>", r.text, re.S).group(1)
    form = dict(fields(page), dropTables="acJSFS")
    assert "public class acJSFSDetail" in code(postback(s, page, **form, btnDetailFile="x"))
    table = code(postback(s, page, **form, btnCreateTable="x"))
    assert "sJSFSMC" in table and "nJSFSID int  identity(1,1) not null" in table
    assert "sp_acJSFS_Insert" in code(postback(s, page, **form, btnStoreProc_Ins="x"))
    assert "结算方式" in code(postback(s, page, **dict(form, txtTableName="acJSFS"), Button1="x"))
    assert "dict_manage" in code(postback(s, page, **form, btnGetSysOpData="x"))
    system = code(postback(s, page, **form, btnSysdata="x"))  # the dictionary, then each table of the list
    assert all("insert into %s (" % t in system for t in ("A_Modules", "A_MenuDictionary", "A_SystemOperate",
                                                          "A_ErrorInformations", "syBMGZB", "A_RunTimeParameter"))
    postback(s, page, **dict(form, txtCode="update acJSFS set nJSTS=61 where sJSFSMC='月结60天'"), btnExec="x")
    assert "61" in sql(s, "select nJSTS from acJSFS where sJSFSMC='月结60天'")


def test_sql_console_queries_runs_and_fails_on_a_wrong_statement():
    s, _ = sign_on("admin")
    assert "月结60天" in sql(s, "select sJSFSMC from acJSFS order by nJSFSID")
    page = s.get(BASE + "/Dict/FrmSQL.aspx")
    postback(s, page, txtCode="insert into acJSFS (sJSFSMC, nJSTS) values ('票到付款', 7)", btnExec="执行")
    assert "票到付款" in sql(s, "select sJSFSMC from acJSFS")
    wrong = postback(s, page, txtCode="select nothing from nowhere", Button1="查询")
    assert wrong.status_code == 500 and "nowhere" in wrong.text


def test_dataaccess_browser_calls_a_method():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/WebForm1.aspx")
    assert '<option value="PublicAccess">PublicAccess</option>' in page.text
    page = postback(s, page, drClassList="PublicAccess", Button1="方法")
    assert "System.String GetDatabaseName" in page.text
    page = postback(s, page, drClassList="PublicAccess", ListBox3="System.String GetDatabaseName", btgGetMethodParam="参数")
    page = postback(s, page, drClassList="PublicAccess", ListBox3="System.String GetDatabaseName", Button3="调用")
    assert 'value="web2004"' in page.text


def test_excel_export_check_downloads_the_sheet():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Toolkit/WebForm1.aspx")
    r = postback(s, page, Button1="导出 Excel")
    assert r.headers["Content-Disposition"] == "attachment; filename=aaaa.xls"
    sheet = r.content.decode("utf-16")
    assert "aaaa" in sheet and "ncpbjid\tsbjdh" in sheet


def test_drawing_viewer_shows_the_drawing_file():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/Include/ImageView.aspx?sFileName=CP0001.svg")
    assert 'src="../IMAGES/CP0001.svg"' in page.text
    assert "CP0001" in s.get(BASE + "/IMAGES/CP0001.svg").text
