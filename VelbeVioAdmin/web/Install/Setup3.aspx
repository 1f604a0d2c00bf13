<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup3" %>
<%@ Register TagPrefix="uc" TagName="Bottom" Src="Bottom.ascx" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>安装向导 - 数据库</title>
<script type="text/javascript">
function $i(id) { return document.getElementById(id); }
function startInstall() {
  var f = $i('form1'), d = ['set=1'];
  for (var i = 0; i < f.elements.length; i++) {
    var e = f.elements[i];
    if (!e.name || ((e.type == 'checkbox' || e.type == 'radio') && !e.checked)) continue;
    d.push(encodeURIComponent(e.name) + '=' + encodeURIComponent(e.value));
  }
  $i('submit1').disabled = true;
  $i('msg').style.display = 'block';
  $i('msg').innerHTML = '正在安装，请稍候……';
  var x = new XMLHttpRequest();
  x.open('POST', 'Setup3.aspx', true);
  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onreadystatechange = function () { if (x.readyState == 4) $i('msg').innerHTML = x.responseText || ('错误：' + x.status); };
  x.send(d.join('&'));
  return false;
}
function closediv() { $i('msg').style.display = 'none'; $i('submit1').disabled = false; }
</script>
</head>
<body>
<h1>安装向导</h1>
<h2>第四步：<%= SetupVelbeVioName %></h2>
<form id="form1" method="post" action="Setup3.aspx" onsubmit="return startInstall();">
<p><label>数据库类型 <select name="DbType" id="DbType">
<option value="MySql"<%= ConnStringVersion == "MySql" ? " selected" : "" %>>MySql</option>
<option value="SqlServer"<%= ConnStringVersion == "SqlServer" ? " selected" : "" %>>SqlServer</option>
<option value="SQLite"<%= ConnStringVersion == "SQLite" ? " selected" : "" %>>SQLite</option>
<option value="Access"<%= ConnStringVersion == "Access" ? " selected" : "" %>>Access</option>
</select></label></p>
<p><label>服务器 <input type="text" id="datasource" runat="server" /></label></p>
<p><label>数据库名 <input type="text" id="initialcatalog" runat="server" /></label></p>
<p><label>用户名 <input type="text" id="userid" runat="server" /></label></p>
<p><label>密码 <input type="password" id="password" runat="server" /></label></p>
<p><label>数据库文件（Access/SQLite） <input type="text" id="AccessPath" runat="server" /></label></p>
<p><label>表前缀 <input type="text" name="TablePrefix" value="" /></label></p>
<p><label>授权密钥 <input type="text" id="VelbeVio_RunKey" runat="server" /></label></p>
<p><label><input type="checkbox" name="autocreate" value="1" checked="checked" /> 自动建立数据库</label></p>
<p><label><input type="checkbox" name="testdata" value="1" /> 安装测试数据及模板</label></p>
<p><a href="Setup2.aspx">上一步</a> <input type="submit" id="submit1" value="<%= SetupVelbeVioName %>" /></p>
</form>
<div id="msg" style="display:none;"></div>
<uc:Bottom ID="Bottom1" runat="server" />
</body></html>
