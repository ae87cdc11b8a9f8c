"""Sales reports: the launchers Report/xSOReport and WebForm/xSOReport1 and the reports they open, on the seed orders
SOD0001-SOD0004 of November 2025 and their deliveries."""
import re
from urllib.parse import urljoin

from webforms import BASE, sign_on, postback, fields

LAUNCHER = "/Report/xSOReport.aspx"
MARCH = {"from": "2025-11-01", "to": "2025-11-30"}


def click(s, url, button, **values):
    """Opens a launcher and clicks one of its image buttons (or a plain button, given as button="name=text")."""
    page = s.get(BASE + url)
    name, _, text = button.partition("=")
    pressed = {name: text} if text else {name + ".x": "1", name + ".y": "1"}
    return postback(s, page, **dict(fields(page), **values), **pressed)


def report(s, url, button, **values):
    """Clicks a launcher's button and opens the report it opens in a new window."""
    answer = click(s, url, button, **values)
    link = re.search(r"window.open \('([^']+)'", answer.text).group(1)
    return s.get(urljoin(BASE + url, link))


def sheet(r):
    """The HTML a report exports as CBFX.xls, in its GB2312."""
    assert r.headers["Content-Disposition"] == "attachment;filename=CBFX.xls"
    return r.content.decode("gb18030")


def rows(text, grid="dgdDetail"):
    """The cell texts of each row of a grid."""
    table = text.split('id="%s"' % grid)[1].split("</table>")[0]
    return [re.findall(r"<td>(?:<a [^>]*>)?(.*?)(?:</a>)?</td>", row) for row in re.findall(r"<tr>(.*?)</tr>", table, re.S)][1:]


def test_launchers_are_on_the_sales_menu():
    s, _ = sign_on("admin")
    frame = s.get(BASE + "/").text
    assert '<a href="/Report/xSOReport.aspx" target="MainFrame">销售报表</a>' in frame
    assert '<a href="/WebForm/xSOReport1.aspx" target="MainFrame">销售金额报表</a>' in frame
    assert "取消订单一览表" in s.get(BASE + LAUNCHER).text and "币种" in s.get(BASE + "/WebForm/xSOReport1.aspx").text


def test_shipment_list_exports_each_order_line_with_its_deliveries():
    s, _ = sign_on("admin")
    text = sheet(report(s, LAUNCHER, "ImageButton5", TextBox10=MARCH["from"], TextBox9=MARCH["to"], TextBox11="KH001",
                        TextBox12="SOD"))
    assert "落单日期：  2025-11-01 至 2025-11-30" in text
    first = text.index("电源线束A(CP0001)")
    assert "<TD width=\"140\">SOD0001</TD>" in text and "信号线束B(CP0002)" in text and "SOD0002" not in text
    assert text.index("交货数量：40") > first and "交货日期：11/10/2025" in text


def test_cancelled_orders_report_and_export():
    s, _ = sign_on("admin")
    assert "请输入有效的落单日期段!" in click(s, LAUNCHER, "ImageButton2", TextBox4="", TextBox3="").text
    page = report(s, LAUNCHER, "ImageButton2", TextBox4=MARCH["from"], TextBox3=MARCH["to"])
    assert "<TD width=\"100\">SOD0002</TD>" in page.text and "排线C(CP0003)" in page.text and "客户取消" in page.text
    assert "SOD0001" not in page.text and "SOD0003" not in page.text
    assert "SOD0002" not in report(s, LAUNCHER, "ImageButton2", TextBox4=MARCH["from"], TextBox3=MARCH["to"], txtPageNo="2").text
    exported = click(s, LAUNCHER, "ImageButton8", TextBox4=MARCH["from"], TextBox3=MARCH["to"])
    assert exported.headers["Content-Disposition"].startswith("attachment; filename=CancelSO")
    lines = exported.content.decode("utf-16").splitlines()
    assert any("SOD0002" in line and "排线C(CP0003)" in line for line in lines) and not any("SOD0001" in line for line in lines)


def test_delayed_orders_lists_open_lines_due_and_not_delivered_in_full():
    s, _ = sign_on("admin")
    page = report(s, LAUNCHER, "ImageButton3", TextBox6=MARCH["from"], TextBox5=MARCH["to"])
    found = {r[0]: r for r in rows(page.text)}
    assert sorted(found) == ["SOD0001", "SOD0004"], found
    assert found["SOD0001"][5:9] == ["100", "60", "40", "48.00"] and found["SOD0004"][7] == "80"
    assert "客户：所有客户" in page.text and "纳期 2025-11-01 至 2025-11-30" in page.text
    second = report(s, LAUNCHER, "ImageButton3", TextBox6=MARCH["from"], TextBox5=MARCH["to"], txtPageNo="2", txtLines="1")
    assert [r[0] for r in rows(second.text)] == ["SOD0004"]
    customer = report(s, LAUNCHER, "ImageButton3", TextBox6=MARCH["from"], TextBox5=MARCH["to"], TextBox13="KH002")
    assert [r[0] for r in rows(customer.text)] == ["SOD0004"] and "客户：东明(KH002)" in customer.text
    assert rows(report(s, LAUNCHER, "ImageButton3", TextBox6=MARCH["from"], TextBox5=MARCH["to"], ddlClass="先行订单").text) == []
    exported = click(s, LAUNCHER, "ImageButton9", TextBox6=MARCH["from"], TextBox5=MARCH["to"])
    text = exported.content.decode("utf-16")
    assert "PO=PO-HD-01" in text and "品名=电源线束A" in text and "PO=PO-DM-07" not in text


def test_shipment_detail_lists_approved_and_closed_notes_of_the_company():
    s, _ = sign_on("admin")
    dates = dict(txtDeliveryFM=MARCH["from"], txtDeliveryTO=MARCH["to"])
    text = sheet(report(s, LAUNCHER, "ImageButton4", DropDownList1="1", **dates))
    assert "公司：W/H 事业部" in text
    assert [r[0] for r in rows(text)] == ["SHD-SOD01", "SHD-SOD02", "SHD-SOD03"]
    assert rows(text)[0][5:10] == ["电源线束A", "40", "HKD", "1.2000", "48.00"]
    assert rows(sheet(report(s, LAUNCHER, "ImageButton4", DropDownList1="2", **dates))) == []
    exported = click(s, LAUNCHER, "ImageButton6", txtCustomerPO="PO-HD", **dates)
    assert exported.headers["Content-Disposition"].startswith("attachment; filename=Shipment")
    assert exported.content.decode("utf-16").count("SHD-SOD0") == 3


def test_shipment_analysis_export_totals_sales_cost_and_margin():
    s, _ = sign_on("admin")
    text = sheet(report(s, LAUNCHER, "Imagebutton13", Textbox1="KH001", SalesUnitDropDown="1",
                        Textbox7=MARCH["from"], Textbox2=MARCH["to"]))
    assert [r[:3] for r in rows(text)] == [["1", "11/10/2025", "SHD-SOD01"], ["2", "11/12/2025", "SHD-SOD02"], ["3", "11/15/2025", "SHD-SOD03"]]
    assert rows(text)[0][6:10] == ["48.00", "0.5700", "22.80", "25.20"]
    for label, value in (("CompanyLabel", "W/H 事业部"), ("CustomerCodeLabel", "华电(KH001)"), ("CurrencyLabel", "HKD"),
                         ("SalesTotalLabel", "172.00"), ("CostTotalLabel", "34.20"), ("ProfitLabel", "137.80"), ("MarginLabel", "80.12")):
        assert '<span id="%s">%s</span>' % (label, value) in text, label


def test_product_profit_export_sums_cost_and_sales_per_product():
    s, _ = sign_on("admin")
    text = sheet(report(s, LAUNCHER, "Imagebutton11", Textbox14="KH001", Textbox18=MARCH["from"], Textbox15=MARCH["to"]))
    assert rows(text) == [["1", "CP0001", "电源线束A", "100", "57.00", "120.00", "63.00"],
                          ["2", "CP0002", "信号线束B", "50", "0.00", "100.00", "100.00"]]
    assert '<span id="CustomerCodeLabel">客户：华电(KH001)</span>' in text and '<span id="MarginLabel">74.09</span>' in text


def test_forecast_orders_show_allocated_and_remaining_quantity():
    s, _ = sign_on("admin")
    text = sheet(report(s, LAUNCHER, "ImageButton12", txtDateFM=MARCH["from"], txtDateTO=MARCH["to"], RadioButtonList1="1"))
    assert [(r[0], r[6], r[7], r[8], r[9]) for r in rows(text)] == [("SOD0003", "品名=电源线束A", "300", "100", "200")]
    assert rows(sheet(report(s, LAUNCHER, "ImageButton12", txtDateFM=MARCH["from"], txtDateTO=MARCH["to"], txtCustomerCode="KH001"))) == []


def test_order_amount_export_gives_ordered_delivered_and_open_amounts():
    s, _ = sign_on("admin")
    text = sheet(report(s, LAUNCHER, "btnSearch=订单金额报表", TextBox10=MARCH["from"], TextBox9=MARCH["to"], TextBox12="SOD"))
    assert [(r[0], r[6], r[7], r[8]) for r in rows(text)] == [
        ("SOD0001", "220.00", "172.00", "48.00"), ("SOD0003", "450.00", "0.00", "450.00"), ("SOD0004", "240.00", "0.00", "240.00")]


def test_sales_amount_report_by_due_date_and_by_delivery_date():
    s, _ = sign_on("admin")
    dates = dict(txtSHRQFM1=MARCH["from"], txtSHRQTO1=MARCH["to"], txtHKBH1="KH001")
    due = report(s, LAUNCHER, "btnXSJEBB", **dates).text
    assert "订单预计销售金额报表" in due and "(预计销售金额表)客户名称： 华电" in due
    assert '<TD align="middle">SOD0001</TD>\t\t\t\t\t<TD align="middle">$220.00</TD>' in due and "￥4,400.00" in due
    delivered = sheet(report(s, LAUNCHER, "ImageButton1", rbtnlstType="1", **dates))
    assert "订单销售金额报表" in delivered and "$172.00" in delivered and "￥3,440.00" in delivered
    page = report(s, "/WebForm/xSOReport1.aspx", "ImageButton14", txtCust="KH002", txtRequestDateFM=MARCH["from"],
                  txtRequestDateTO=MARCH["to"])
    assert page.url.startswith(BASE + "/Report/rptGetSaleAmountByGoodCustType.aspx") and "$0.00" in page.text


def test_launcher_exports_of_send_statistics_and_sales_amounts():
    s, _ = sign_on("admin")
    stats = click(s, LAUNCHER, "ImageButton15", TextBox8=MARCH["from"], TextBox17="2025-12-30").content.decode("utf-16")
    assert any(line.split("\t")[:7] == ["KH001", "华电", "2", "150", "110", "1", "50.00"] for line in stats.splitlines())
    page = "/WebForm/xSOReport1.aspx"
    by_type = click(s, page, "Button2=x", TextBox8=MARCH["from"], TextBox17=MARCH["to"]).content.decode("utf-16")
    assert any(line.split("\t")[:3] == ["KH001", "华电", "WH"] and "172.00" in line for line in by_type.splitlines())
    amounts = click(s, page, "ImageButton13", txtCust="KH001", txtRequestDateFM=MARCH["from"], txtRequestDateTO=MARCH["to"],
                    ddlCurrency="USD").content.decode("utf-16")
    assert any("SHD-SOD02" in line and line.split("\t")[-3:-1] == ["USD", "12.82"] for line in amounts.splitlines())
