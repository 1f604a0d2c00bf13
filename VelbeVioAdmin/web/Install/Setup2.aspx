<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup2" %>
<%@ Register TagPrefix="uc" TagName="Bottom" Src="Bottom.ascx" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>安装向导 - 运行环境</title></head>
<body>
<h1>安装向导</h1>
<h2>第三步：运行环境</h2>
<p>运行库版本：<%= System.Environment.Version %></p>
<p>站点目录：<%= Server.MapPath("~/") %>（须可写：web.config、Install、Template、DbBack、UpLoadFile 等）</p>
<p><a href="Setup1.aspx">上一步</a> <a href="Setup3.aspx">下一步</a></p>
<uc:Bottom ID="Bottom1" runat="server" />
</body></html>
