<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup_Restore" %>
<%@ Register TagPrefix="uc" TagName="Bottom" Src="Bottom.ascx" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>安装向导 - 还原数据</title></head>
<body>
<h1>安装向导</h1>
<h2>还原数据库</h2>
<form id="form1" method="post" action="Setup_Restore.aspx">
<% if (FileStr.Length > 0) { %><%= FileStr %>
<p><input type="submit" value="还原所选备份" /></p><% } else { %><p>DbBack 目录中没有备份文件。</p><% } %>
</form>
<p><a href="Login.aspx">不还原，直接完成安装</a></p>
<uc:Bottom ID="Bottom1" runat="server" />
</body></html>
