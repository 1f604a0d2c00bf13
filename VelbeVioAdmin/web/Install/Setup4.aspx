<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup4" %>
<%@ Register TagPrefix="uc" TagName="Bottom" Src="Bottom.ascx" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>安装向导 - 管理员</title></head>
<body>
<h1>安装向导</h1>
<h2>第五步：创建管理员</h2>
<% if (Message.Length > 0) { %><p id="msg" style="color:Red;"><%= Server.HtmlEncode(Message) %></p><% } %>
<form id="form1" method="post" action="Setup4.aspx">
<input type="hidden" name="testdata" value="<%= testdata %>" />
<p><label>用户名 <input type="text" name="userName" /></label></p>
<p><label>密码 <input type="password" name="uPass" /></label></p>
<p><label>确认密码 <input type="password" name="userCPass" /></label></p>
<p><label>电子邮件 <input type="text" name="Email" /></label></p>
<p><input type="submit" value="创建管理员并导入数据" /></p>
</form>
<uc:Bottom ID="Bottom1" runat="server" />
</body></html>
