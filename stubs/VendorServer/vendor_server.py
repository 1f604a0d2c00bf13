#!/usr/bin/python3
"""Stand-in for the vendor's servers (upgrade, version check, plugin shop, style-module library, keyword list).
The code names them by host names ending in ".example"; Base.Network.Down.VendorUrl sends such an address to
this server (appSettings "VendorServer", e.g. http://127.0.0.1:8071/) as /<host>/<path>?<query>.
It answers from the files under DIR (default: files/ beside this script), laid out as <host>/<path>:
  - a file is sent as it is (the query is ignored; names match without regard to case, as on the vendor's
    Windows servers): e.g. live.vendor.example/VelbeVio/Version.txt, update.vendor.example/Velbevio/1.1.zip;
  - a folder with ?Action=A,B (or ?action=) answers <root> with the <list> element of each file A.xml, B.xml
    of that folder (the plugin and style-module details);
  - a folder without it answers its index.xml (the plugin and style-module lists);
  - NAME.zip, where only the folder NAME is held, is that folder's content as a zip (upgrade and plugin packages).
Anything else is 404. Usage: /usr/bin/python3 stubs/VendorServer/vendor_server.py [--host 127.0.0.1] [--port 8071] [--dir DIR]"""
import argparse, io, os, urllib.parse, zipfile
from http.server import HTTPServer, BaseHTTPRequestHandler


def find(root, parts):
    """The path under root whose names match parts without regard to case, or None."""
    path = root
    for name in parts:
        if not os.path.isdir(path):
            return None
        match = [n for n in os.listdir(path) if n.lower() == name.lower()]
        if not match:
            return None
        path = os.path.join(path, match[0])
    return path


def zipped(folder):
    data = io.BytesIO()
    with zipfile.ZipFile(data, "w", zipfile.ZIP_DEFLATED) as z:
        for top, dirs, files in os.walk(folder):
            for name in sorted(files):
                full = os.path.join(top, name)
                z.write(full, os.path.relpath(full, folder))
    return data.getvalue()


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        parts = [urllib.parse.unquote(p) for p in url.path.split("/") if p]
        if any(p in ("..", ".") for p in parts):
            return self.send_error(404)
        path, folder = find(self.server.root, parts), None
        if path is None and parts and parts[-1].lower().endswith(".zip"):
            folder = find(self.server.root, parts[:-1] + [parts[-1][:-4]])
            path = folder + ".zip" if folder and os.path.isdir(folder) else None
        query = {k.lower(): v for k, v in urllib.parse.parse_qsl(url.query)}
        body = None
        if path and folder:
            body = zipped(folder)
        elif path and os.path.isfile(path):
            body = open(path, "rb").read()
        elif path and os.path.isdir(path) and query.get("action"):
            items = [find(path, [name.strip() + ".xml"]) for name in query["action"].split(",") if name.strip()]
            body = b"<root>" + b"".join(open(i, "rb").read().strip() for i in items if i) + b"</root>"
        elif path and os.path.isdir(path) and find(path, ["index.xml"]):
            body = open(find(path, ["index.xml"]), "rb").read()
        if body is None:
            return self.send_error(404)
        self.send_response(200)
        self.send_header("Content-Type", "application/zip" if path.lower().endswith(".zip") else "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, fmt, *args):
        print("%s %s" % (self.address_string(), fmt % args), flush=True)


if __name__ == "__main__":
    a = argparse.ArgumentParser()
    a.add_argument("--host", default="127.0.0.1")
    a.add_argument("--port", type=int, default=8071)
    a.add_argument("--dir", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "files"))
    o = a.parse_args()
    server = HTTPServer((o.host, o.port), Handler)
    server.root = o.dir
    server.serve_forever()
