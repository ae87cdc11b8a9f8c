"""Reaches the started site (./start.sh; WEB2004_URL, else http://127.0.0.1:8080) as a browser does."""
import html
import os
import re

import requests

BASE = os.environ.get("WEB2004_URL", "http://127.0.0.1:8080").rstrip("/")


def session():
    """A browser's session; the pages are UTF-8 (their meta tag says so)."""
    s = requests.Session()
    s.hooks["response"].append(lambda r, *args, **kwargs: setattr(r, "encoding", "utf-8"))
    return s


def sign_on(user):
    """The login page's integrated sign-on: the host hands the Authorization header to it as AUTH_PASSWORD."""
    s = session()
    r = s.get(BASE + "/LoginPage.aspx", allow_redirects=False,
              headers={"Authorization": 'Digest username="DOMAIN\\%s", realm="web2004"' % user})
    return s, r


def postback(s, page, target="", referer=None, **values):
    """Posts a page's form back: its hidden fields, the given values and __EVENTTARGET."""
    data = {m.group(1): html.unescape(m.group(2)) for m in
            re.finditer(r'<input type="hidden" name="([^"]+)" id="[^"]*" value="([^"]*)"', page.text)}
    data.update(values)
    data["__EVENTTARGET"] = target
    headers = {"Referer": referer} if referer else {}
    return s.post(page.url, data=data, allow_redirects=False, headers=headers)


def targets(page):
    """The __doPostBack targets of a page's links, in order."""
    return re.findall(r"__doPostBack\(&#39;([^&]+)&#39;", page.text)


def fields(page):
    """What a browser posts of a form besides its hidden fields: enabled text boxes, text areas, checked boxes
    and radio buttons, and the selected option of each list."""
    data = {}
    for tag in re.findall(r"<input [^>]*>", page.text):
        name, kind = re.search(r'name="([^"]+)"', tag), re.search(r'type="([^"]+)"', tag)
        value = re.search(r'value="([^"]*)"', tag)
        if not name or "disabled" in tag or not kind:
            continue
        if kind.group(1) == "text" or (kind.group(1) in ("checkbox", "radio") and "checked" in tag):
            data[name.group(1)] = html.unescape(value.group(1)) if value else ("on" if kind.group(1) == "checkbox" else "")
    for attrs, body in re.findall(r"<textarea ([^>]*)>(.*?)</textarea>", page.text, re.S):
        if "disabled" not in attrs:  # a browser drops only the newline that follows the tag
            data[re.search(r'name="([^"]+)"', attrs).group(1)] = re.sub(r"\A\r?\n", "", html.unescape(body))
    for name, body in re.findall(r'<select name="([^"]+)"[^>]*>(.*?)</select>', page.text, re.S):
        chosen = re.search(r'<option selected="selected" value="([^"]*)"', body) or re.search(r'<option value="([^"]*)"', body)
        if chosen:
            data[name] = html.unescape(chosen.group(1))
    return data


def row_link(page, grid, text, column=0):
    """The postback target of the link in the given column of the grid row that shows the text."""
    for row in re.findall(r"<tr.*?</tr>", page.text, re.S):
        found = re.findall(r"__doPostBack\(&#39;(%s\$ctl\d+\$ctl\d+)&#39;" % grid, row)
        if found and ("<td>%s</td>" % text in row or ">%s</a>" % text in row):
            return found[column]


def click(s, page, button, **values):
    """A button of the page's UCButtonList (ibtInsert, ibtUpdate, ibtDelete, ibtSave ...) pressed with the values."""
    return postback(s, page, **dict(fields(page), **values), **{"myUCButtonList$" + button: "x"})


def pick(s, page, grid, text):
    return postback(s, page, row_link(page, grid, text), **fields(page))


def links(page):
    return re.findall(r">([^<>]+)</a>", page.text)


def alerts(page):
    return re.findall(r"alert\('([^']*)'\)", page.text)
