#!/usr/bin/python3
"""Stand-in for the QQ and Sina Weibo sign-in services (the endpoint that stubs/WebLogin/Three/ThreeEndpoint.cs
calls, named by appSettings "ThreeLoginUrl", e.g. http://127.0.0.1:8072/). No real provider and no stored user:
the authorize page asks for a nickname and a gender, and every later answer is made from what was given there,
carried inside the code and the access token.
  qq/authorize?redirect_uri&state        form; then 302 to redirect_uri#access_token=T&expires_in=&state=
  qq/me?access_token=T                   {"client_id","openid"}      (openid = MD5 of the nickname)
  qq/get_user_info?access_token=T        {"ret":0,"nickname","gender"}   (gender 男/女)
  sina/authorize?redirect_uri&state      form; then 302 to redirect_uri?code=C&state=
  sina/access_token (POST code=C)        {"access_token","expires_in","uid"}   (uid = digits from the nickname's MD5)
  sina/get_token_info (POST access_token) {"uid"}
  sina/users/show.json?access_token&uid  {"id","screen_name","gender"}   (gender m/f/n)
Usage: /usr/bin/python3 stubs/WebLogin/three_login.py [--host 127.0.0.1] [--port 8072]"""
import argparse, base64, hashlib, html, json, urllib.parse
from http.server import ThreadingHTTPServer, BaseHTTPRequestHandler


def token(nickname, gender):
    """The code or access token: the given nickname and gender, base64url-encoded."""
    return base64.urlsafe_b64encode(json.dumps([nickname, gender]).encode()).decode().rstrip("=")


def given(t):
    """(nickname, gender) of a token, or None."""
    try:
        n, g = json.loads(base64.urlsafe_b64decode(t + "=" * (-len(t) % 4)).decode())
        return (n, g) if n else None
    except Exception:
        return None


def openid(nickname):
    return hashlib.md5(nickname.encode()).hexdigest().upper()


def uid(nickname):
    return str(int(hashlib.md5(nickname.encode()).hexdigest()[:7], 16))


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body, ctype="application/json; charset=utf-8", location=None):
        data = body.encode()
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        if location:
            self.send_header("Location", location)
        self.end_headers()
        self.wfile.write(data)

    def json(self, obj):
        self.answer(200, json.dumps(obj, ensure_ascii=False) if obj else '{"error":"invalid token"}')

    def authorize(self, site, q):
        """The sign-in page; with a nickname, back to the site's redirect_uri."""
        redirect, state, nickname = q.get("redirect_uri", ""), q.get("state", ""), q.get("nickname", "").strip()
        if redirect and nickname:
            gender = q.get("gender", "")
            t = token(nickname, {"QQ": {"m": "男", "f": "女"}, "Sina": {"m": "m", "f": "f"}}[site].get(gender, "n" if site == "Sina" else ""))
            if site == "QQ":
                target = redirect + "#" + urllib.parse.urlencode({"access_token": t, "expires_in": "7776000", "state": state})
            else:
                target = redirect + ("&" if "?" in redirect else "?") + urllib.parse.urlencode({"code": t, "state": state})
            self.answer(302, "", "text/plain", target)
            return
        hidden = "".join('<input type="hidden" name="%s" value="%s" />' % (html.escape(k), html.escape(v)) for k, v in q.items() if k not in ("nickname", "gender"))
        self.answer(200, """<!DOCTYPE html><html><head><meta charset="utf-8" /><title>%s登录（本机替身）</title></head><body>
<h3>%s登录（本机替身，不连接真实服务）</h3><form method="get" action="">%s
<p>昵称 <input type="text" name="nickname" /></p><p>性别 <select name="gender"><option value="">不填</option><option value="m">男</option><option value="f">女</option></select></p>
<p><input type="submit" value="授权并登录" /></p></form></body></html>""" % (site, site, hidden), "text/html; charset=utf-8")

    def route(self, q):
        path = urllib.parse.urlparse(self.path).path.strip("/").lower()
        if path == "qq/authorize":
            return self.authorize("QQ", q)
        if path == "sina/authorize":
            return self.authorize("Sina", q)
        g = given(q.get("access_token") or q.get("code") or "")
        if path == "qq/me":
            return self.json(g and {"client_id": q.get("client_id", ""), "openid": openid(g[0])})
        if path == "qq/get_user_info":
            return self.json(g and {"ret": 0, "nickname": g[0], "gender": g[1]})
        if path == "sina/access_token":
            return self.json(g and {"access_token": token(*g), "expires_in": "157679999", "uid": uid(g[0])})
        if path == "sina/get_token_info":
            return self.json(g and {"uid": uid(g[0])})
        if path == "sina/users/show.json":
            return self.json(g and {"id": uid(g[0]), "screen_name": g[0], "gender": g[1]})
        self.answer(404, '{"error":"not found"}')

    def do_GET(self):
        self.route(dict(urllib.parse.parse_qsl(urllib.parse.urlparse(self.path).query)))

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode()
        q = dict(urllib.parse.parse_qsl(urllib.parse.urlparse(self.path).query))
        q.update(urllib.parse.parse_qsl(body))
        self.route(q)

    def log_message(self, fmt, *args):
        pass


if __name__ == "__main__":
    a = argparse.ArgumentParser()
    a.add_argument("--host", default="127.0.0.1")
    a.add_argument("--port", type=int, default=8072)
    o = a.parse_args()
    ThreadingHTTPServer((o.host, o.port), Handler).serve_forever()
