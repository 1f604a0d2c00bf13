#!/bin/bash
# Walks the install wizard over HTTP as a new user would and checks the result.
# Usage: tests/install_check.sh BASE_URL NEW_DATABASE   (e.g. http://127.0.0.1:8080 velbevio_install)
# Needs a freshly started site without Install/lock.config. SITE (default .run/site) is the site folder,
# DB_USER/DB_PASS (default velbevio/velbevio) the local MariaDB user. Exits non-zero on the first failure.
BASE=${1:?base url}; DB=${2:?database name}
SITE=${SITE:-$(cd "$(dirname "$0")/.." && pwd)/.run/site}
DB_USER=${DB_USER:-velbevio}; DB_PASS=${DB_PASS:-velbevio}
I=$BASE/Install; JAR=$(mktemp); trap 'rm -f "$JAR"' EXIT
fail() { echo "install_check: FAIL: $*"; exit 1; }
get() { curl -s -c "$JAR" -b "$JAR" "$@"; }
post() { local url=$1; shift; curl -s -c "$JAR" -b "$JAR" -e "$url" "$url" "$@"; }
sql() { mysql -N -u"$DB_USER" -p"$DB_PASS" -h127.0.0.1 -e "$1" 2>/dev/null; }
form() { echo "set=1&DbType=MySql&datasource=127.0.0.1&initialcatalog=$DB&userid=$DB_USER&password=$1&TablePrefix=&VelbeVio_RunKey=Free+Version&autocreate=1"; }

sql "DROP DATABASE IF EXISTS \`$DB\`"
for p in Default Setup1 Setup2 Setup3; do
  [ "$(get -o /dev/null -w '%{http_code}' "$I/$p.aspx")" = 200 ] || fail "$p.aspx"
done
r=$(post "$I/Setup3.aspx" --data "$(form wrong-password)")
echo "$r" | grep -q "重新操作" || fail "Setup3 with a wrong password: $r"
[ -z "$(sql "SHOW DATABASES LIKE '$DB'")" ] || fail "Setup3 with a wrong password created the database"
r=$(post "$I/Setup3.aspx" --data "$(form "$DB_PASS")")
echo "$r" | grep -q 'Setup4.aspx' || fail "Setup3: $r"
get "$I/Setup4.aspx" | grep -q 'name="userName"' || fail "Setup4.aspx form"
r=$(post "$I/Setup4.aspx" -o /dev/null -w '%{redirect_url}' --data "testdata=&userName=admin&uPass=Admin-123&userCPass=Admin-123&Email=admin%40example.com")
case $r in *Setup_End.aspx?error=false) ;; *) fail "Setup4 did not lead to Setup_End: $r";; esac
get -o /dev/null "$I/Setup_End.aspx?error=false"
n=0
for s in site_param menu label news newslabel page user other end; do
  n=$((n+1)); r=$(post "$I/Setup_End.aspx" --data "error=false&start=1&set=$s")
  case $r in "$n/9，"*) ;; *) fail "Setup_End step $s: $r";; esac
done
r=$(get -o /dev/null -w '%{http_code} %{redirect_url}' "$I/Login.aspx")
case $r in "302 "*/Admin) ;; *) fail "Login.aspx: $r";; esac
r=$(get -L -o /dev/null -w '%{http_code}' "$BASE/Admin")
[ "$r" = 200 ] || fail "/Admin answered $r"
pass=$(echo -n Admin-123 | md5sum | cut -c1-32 | tr a-f A-F)
[ "$(sql "SELECT COUNT(*) FROM \`$DB\`.Manager_Users WHERE UserName='admin' AND UserPass='$pass' AND RoleIDS='1'")" = 1 ] || fail "admin row"
for t in Manager_Roles WebSiteInfo Manager_MenuClass Manager_MenuFiles Content_Model Tem_Mdb_List Manager_Page All_UserSetup; do
  [ "$(sql "SELECT COUNT(*) FROM \`$DB\`.$t")" -gt 0 ] 2>/dev/null || fail "no rows in $t"
done
[ -f "$SITE/Install/lock.config" ] || fail "no $SITE/Install/lock.config"
get "$I/Default.aspx" | grep -q "lock.config" || fail "a second visit to Default.aspx is not stopped by the lock"
echo "install_check: ok ($DB)"
