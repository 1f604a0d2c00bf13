<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup_End" %>
<%@ Register TagPrefix="uc" TagName="Bottom" Src="Bottom.ascx" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>安装向导 - 导入数据</title></head>
<body>
<h1>安装向导</h1>
<h2>第六步：导入初始数据</h2>
<div id="msg"></div>
<p id="next" style="display:none;"><a href="Login.aspx">完成安装，进入管理后台</a></p>
<uc:Bottom ID="Bottom1" runat="server" />
<script type="text/javascript">
var steps = ['site_param', 'menu', 'label', 'news', 'newslabel', 'page', 'user', 'other', 'end'];
function run(i) {
  var msg = document.getElementById('msg');
  if (i >= steps.length) { document.getElementById('next').style.display = 'block'; return; }
  var x = new XMLHttpRequest();
  x.open('POST', 'Setup_End.aspx', true);
  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onreadystatechange = function () {
    if (x.readyState != 4) return;
    var t = x.status == 200 ? x.responseText : '发生错误.' + x.status;
    if (steps[i] == 'end' && t == '') t = '9/9，配置信息生成成功。';
    msg.innerHTML += '<p>' + t + '</p>';
    if (t.indexOf('发生错误') != 0) run(i + 1);
  };
  x.send('error=false&start=1&set=' + steps[i]);
}
run(0);
</script>
</body></html>
