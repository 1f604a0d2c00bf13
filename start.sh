#!/bin/bash
# Builds the program, assembles the site in .run/site, starts MariaDB (if not running),
# fastcgi-mono-server4 and nginx on 127.0.0.1 and prints the address to open.
# Settings: PORT (default 8080), FCGI_PORT (default 9001), DB_USER/DB_PASS (default velbevio/velbevio),
# RUN_DIR (default .run: the site folder, logs and process ids), VENDOR_PORT (8071, the vendor stand-in).
#   ./start.sh        start (a second run leaves running servers as they are)
#   ./start.sh stop   end what this script started
cd "$(dirname "$0")"
ROOT=$(pwd); RUN=${RUN_DIR:-$ROOT/.run}; SITE=$RUN/site
PORT=${PORT:-8080}; FCGI_PORT=${FCGI_PORT:-9001}
export MONO_IOMAP=all
exec 3>&- # a caller's lock (flock keeps it on fd 3) must not pass to the servers started below
alive() { [ -f "$RUN/$1.pid" ] && kill -0 "$(cat "$RUN/$1.pid")" 2>/dev/null; }
if [ "$1" = "stop" ]; then
  for p in nginx fastcgi smtp three vendor; do alive $p && kill "$(cat "$RUN/$p.pid")"; rm -f "$RUN/$p.pid"; done
  if [ -f "$RUN/mysqld.pid" ]; then mysqladmin shutdown 2>/dev/null || kill "$(cat "$RUN/mysqld.pid")"; rm -f "$RUN/mysqld.pid"; fi
  echo "stopped"; exit 0
fi
mkdir -p "$RUN" "$SITE/bin"
dotnet build CMS.slnx -nologo -v q || exit 1
# the site: views and install data as they lie under VelbeVioAdmin/web, plus every built assembly in bin/
# (the installer rewrites web.config and the settings page js/FrontJS.js: a site's own is kept)
[ -f "$SITE/web.config" ] && cp "$SITE/web.config" "$RUN/web.config.keep"
[ -f "$SITE/Admin/CkEditor/config.js" ] && cp "$SITE/Admin/CkEditor/config.js" "$RUN/CkEditor.config.js.keep"
[ -f "$SITE/js/FrontJS.js" ] && cp "$SITE/js/FrontJS.js" "$RUN/FrontJS.js.keep"
cp -r VelbeVioAdmin/web/. "$SITE/"
[ -f "$RUN/web.config.keep" ] && mv "$RUN/web.config.keep" "$SITE/web.config"
[ -f "$RUN/FrontJS.js.keep" ] && mv "$RUN/FrontJS.js.keep" "$SITE/js/FrontJS.js"
[ -e "$SITE/Js" ] || ln -s js "$SITE/Js"
for d in $(sed -n 's|.*Path="\([^/]*\)/.*|\1|p' CMS.slnx); do cp -u "$d"/bin/Debug/*.dll "$SITE/bin/" 2>/dev/null; done
# the FTP sync console (DoMain.CreateConSoleFile runs bin/FtpCmd.exe <site root> <job file>)
cp -u FtpCmd/bin/Debug/FtpCmd.exe FtpCmd/bin/Debug/FtpCmd.exe.config "$SITE/bin/"
# the keyword segmenter's dictionaries (NuGet jieba.NET, copied to the build output) under the site folder
cp -ru WebUIAdmin/bin/Debug/Resources "$SITE/"
# the admin's jQuery (and jQuery UI's sortable, the file-list fields' reorder) comes from the npm registry (VelbeVioAdmin/package.json)
if [ -f VelbeVioAdmin/package.json ]; then
  [ -d VelbeVioAdmin/node_modules/jquery ] && [ -d VelbeVioAdmin/node_modules/ckeditor4 ] && [ -d VelbeVioAdmin/node_modules/flatpickr ] && [ -d VelbeVioAdmin/node_modules/jquery-ui ] || (cd VelbeVioAdmin && npm install --no-audit --no-fund >/dev/null) || exit 1
  mkdir -p "$SITE/Admin/js" && cp VelbeVioAdmin/node_modules/jquery/dist/jquery.min.js VelbeVioAdmin/node_modules/jquery-ui/dist/jquery-ui.min.js "$SITE/Admin/js/"
  # the date picker (WdatePicker) and the editor (CkeditorView); the settings page rewrites CkEditor/config.js: a site's own is kept
  cp VelbeVioAdmin/node_modules/flatpickr/dist/flatpickr.min.js VelbeVioAdmin/node_modules/flatpickr/dist/flatpickr.min.css "$SITE/Admin/js/"
  cp VelbeVioAdmin/node_modules/flatpickr/dist/l10n/zh.js "$SITE/Admin/js/flatpickr.zh.js"
  # the front forms' script (js/Form/FormJScript.js) loads jQuery and the date picker from /js/
  (cd "$SITE/Admin/js" && cp jquery.min.js flatpickr.min.js flatpickr.min.css flatpickr.zh.js "$SITE/js/")
  mkdir -p "$SITE/Admin/CkEditor" && (cd VelbeVioAdmin/node_modules/ckeditor4 && cp -rn ckeditor.js config.js contents.css styles.js adapters lang plugins skins vendor "$SITE/Admin/CkEditor/")
  [ -f "$RUN/CkEditor.config.js.keep" ] && mv "$RUN/CkEditor.config.js.keep" "$SITE/Admin/CkEditor/config.js"
fi
[ -e "$SITE/Bin" ] || ln -s bin "$SITE/Bin"
[ -d "$SITE/Admin/System" ] && { [ -e "$SITE/Admin/SysTem" ] || ln -s System "$SITE/Admin/SysTem"; }
mkdir -p "$SITE/Admin/js"; [ -e "$SITE/Admin/Js" ] || ln -s js "$SITE/Admin/Js"
# database
mysqladmin ping >/dev/null 2>&1 || STARTED_DB=1
bash tools/mariadb.sh || exit 1
[ -n "$STARTED_DB" ] && pgrep -o mysqld > "$RUN/mysqld.pid"
# the local mail sink (the site's SMTP server 127.0.0.1:2525): each mail lands in $RUN/mail
alive smtp || { mkdir -p "$RUN/mail"; nohup /usr/bin/python3 tools/smtp_sink.py --host 127.0.0.1 --port ${SMTP_PORT:-2525} --dir "$RUN/mail" > "$RUN/smtp.log" 2>&1 & echo $! > "$RUN/smtp.pid"; }
# the QQ/Sina sign-in stand-in (appSettings ThreeLoginUrl, http://127.0.0.1:8072/)
alive three || { nohup /usr/bin/python3 stubs/WebLogin/three_login.py --host 127.0.0.1 --port ${THREE_PORT:-8072} > "$RUN/three.log" 2>&1 & echo $! > "$RUN/three.pid"; }
# the vendor's servers' stand-in (upgrade, plugins, style modules, keywords; appSettings VendorServer, http://127.0.0.1:8071/)
alive vendor || { nohup /usr/bin/python3 stubs/VendorServer/vendor_server.py --host 127.0.0.1 --port ${VENDOR_PORT:-8071} > "$RUN/vendor.log" 2>&1 & echo $! > "$RUN/vendor.pid"; }
# application server and web server
if ! alive fastcgi; then
  nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT /printlog=false > "$RUN/fastcgi.log" 2>&1 &
  echo $! > "$RUN/fastcgi.pid"
fi
if ! alive nginx; then
  sed -e "s#@SITE@#$SITE#g; s#@RUN@#$RUN#g; s#@PORT@#$PORT#g; s#@FCGI_PORT@#$FCGI_PORT#g" tools/nginx.conf > "$RUN/nginx.conf"
  nginx -c "$RUN/nginx.conf" -p "$RUN" || exit 1
fi
for i in $(seq 1 90); do [ "$(curl -s -o /dev/null -w "%{http_code}" "http://127.0.0.1:$PORT/Install/Default.aspx")" != 502 ] && break; sleep 1; done
echo "Open http://127.0.0.1:$PORT/Install/Default.aspx (the install wizard; the admin is at http://127.0.0.1:$PORT/Admin/)"
