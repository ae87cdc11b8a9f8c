"""The jobs of the start chain: sign-on, login, main frame, homepage, rights, switching role, changing the password."""
from webforms import BASE, session, sign_on, postback, targets


def test_sign_on_reaches_the_main_frame_and_its_menu():
    s, r = sign_on("admin")
    assert r.status_code == 302 and r.headers["Location"] == "/"
    frame = s.get(BASE + "/")
    assert "src='/WebForm/Homepage.aspx'" in frame.text
    assert '<a href="/WebForm/ChangeRole.aspx" target="MainFrame">切换角色</a>' in frame.text
    assert "系统管理员，欢迎您使用本系统" in frame.text


def test_login_button_runs_the_licence_check_which_refuses():
    s = session()
    page = s.get(BASE + "/LoginPage.aspx")
    r = postback(s, page, NAME="admin", PasswordBox="admin", **{"LoginButton.x": "5", "LoginButton.y": "5"})
    assert r.status_code == 200 and '<span id="lblDisplay" style="color:Red;">用户名或密码错误！</span>' in r.text
    assert "Location" not in r.headers


def test_unknown_user_gets_the_no_role_message_and_no_session():
    s, r = sign_on("nobody")
    assert r.status_code == 200 and "该用户未设置角色" in r.text
    assert s.get(BASE + "/", allow_redirects=False).headers["Location"].endswith("LoginPage.aspx")


def test_homepage_lists_the_users_functions_and_opens_one():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/Homepage.aspx")
    assert "系统管理员的工作主页" in page.text
    assert "top.document.title='我的工作主页（Contoso 总部）----Fabrikam ERP V3.0" in page.text
    for name in ("我的工作主页", "切换角色", "修改密码"):
        assert name in page.text
    r = postback(s, page, targets(page)[1])
    assert r.headers["Location"] == "/WebForm/ChangeRole.aspx"


def test_a_page_without_the_right_answers_no_right():
    s, _ = sign_on("guest")
    assert '<a href="/WebForm/Homepage.aspx"' not in s.get(BASE + "/").text
    assert "对不起，您没有访问本页面的权限！" in s.get(BASE + "/WebForm/Homepage.aspx").text


def test_switching_role():
    s, _ = sign_on("admin")
    page = s.get(BASE + "/WebForm/ChangeRole.aspx")
    assert "系统管理员" in page.text and "系统维护员" in page.text
    r = postback(s, page, targets(page)[1])
    assert r.headers["Location"] == "/WebForm/ChangePassword.aspx"


def test_changing_the_password_stores_it():
    s, _ = sign_on("admin")
    url = BASE + "/WebForm/ChangePassword.aspx"
    assert "txtOldPass" in s.get(url).text

    def change(old, new, again):
        page = s.get(url, headers={"Referer": BASE + "/"})
        return postback(s, page, txtOldPass=old, txtNewPass=new, txtSecondPass=again,
                        **{"ibtChange.x": "1", "ibtChange.y": "1"}).text

    assert "两次输入的新密码不符" in change("admin", "a1", "a2")
    assert "更改密码操作失败" in change("wrong", "a1", "a1")
    assert "你已经成功更改你的密码" in change("admin", "a1", "a1")
    assert "你已经成功更改你的密码" in change("a1", "admin", "admin")


def test_hiding_and_showing_the_menu_tree():
    s, _ = sign_on("admin")
    hidden = postback(s, s.get(BASE + "/"), "UCFoot1$lbtnVisible")
    assert 'id="pnlLeft"' not in hidden.text and "显示菜单树" in hidden.text
    shown = postback(s, hidden, "UCFoot1$lbtnVisible")
    assert '<a href="/WebForm/ChangeRole.aspx" target="MainFrame">切换角色</a>' in shown.text


def test_a_page_without_a_session_sends_to_the_login_page():
    r = session().get(BASE + "/WebForm/Homepage.aspx", allow_redirects=False)
    assert r.headers["Location"] == "/Include/WaitAndRedirect.aspx?ReturnUrl=/LoginPage.aspx"
    assert "win.location='/LoginPage.aspx'" in session().get(BASE + r.headers["Location"]).text
