#!/usr/bin/env python3
"""Stand-in for the three outside hosts that the site reaches, in one small server on loopback:
- the registration service at the registerUrl setting (Register.aspx.cs posts its form there, in gb2312):
  checks the key, answers 1 (account taken), 5 (nickname taken), 2 (spreader not found) or 3 (account
  created in the site's database); 0 for a wrong key;
- the download host (setting downloadRoot) and the game-info page (setting gameInfoUrl): the files under
  stubs/hosts/, by their path.
Usage: hosts.py SITE. Host, port, Md5Key and the database come from SITE's Web.config and App_Data."""
import hashlib, http.server, os, sqlite3, sys, xml.etree.ElementTree as ET
from urllib.parse import parse_qs, urlsplit

site = sys.argv[1]
settings = {e.get("key"): e.get("value") for e in ET.parse(os.path.join(site, "Web.config")).iter("add") if e.get("key")}
register = urlsplit(settings["registerUrl"])
database = os.path.join(site, "App_Data", "game.db")


def encrypt_password(text):
    return hashlib.md5(text.encode("utf-8")).hexdigest().upper()


def register_account(form):
    field = lambda name: form.get(name, [""])[0]
    accounts, password, spreader, ip = field("accounts"), field("loginPass"), field("spreader"), field("IP")
    if field("key") != encrypt_password(settings["Md5Key"] + accounts + password + spreader + ip):
        return "0"
    with sqlite3.connect(database) as db:
        taken = lambda sql, *values: db.execute(sql, values).fetchone()[0] > 0
        if taken("SELECT COUNT(*) FROM AccountsInfo WHERE Accounts=?", accounts):
            return "1"
        if taken("SELECT COUNT(*) FROM AccountsInfo WHERE NickName=?", field("nickname")):
            return "5"
        if spreader and not taken("SELECT COUNT(*) FROM AccountsInfo WHERE UserID=? OR Accounts=?", spreader, spreader):
            return "2"
        db.execute("INSERT INTO AccountsInfo (GameID, Accounts, NickName, LogonPass, InsurePass, RegisterIP, SpreaderID) "
                   "SELECT IFNULL(MAX(GameID), 100000) + 1, ?, ?, ?, ?, ?, (SELECT UserID FROM AccountsInfo WHERE UserID=? OR Accounts=?) FROM AccountsInfo",
                   (accounts, field("nickname"), encrypt_password(password), encrypt_password(password), ip, spreader, spreader))
    return "3"


class Hosts(http.server.SimpleHTTPRequestHandler):
    def __init__(self, *args, **kwargs):
        super().__init__(*args, directory=os.path.join(os.path.dirname(os.path.abspath(__file__)), "hosts"), **kwargs)

    def do_POST(self):
        if urlsplit(self.path).path != register.path:
            return self.send_error(404)
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("gb2312")
        answer = register_account(parse_qs(body, keep_blank_values=True, encoding="gb2312")).encode("gb2312")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=gb2312")
        self.send_header("Content-Length", str(len(answer)))
        self.end_headers()
        self.wfile.write(answer)


http.server.ThreadingHTTPServer((register.hostname, register.port), Hosts).serve_forever()
