<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Default" %>
<%@ Register TagPrefix="uc" TagName="Bottom" Src="Bottom.ascx" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>安装向导</title></head>
<body>
<h1>安装向导</h1>
<h2>第一步：欢迎使用</h2>
<p>本向导将配置数据库连接、建立数据表、导入初始数据并建立管理员帐号。</p>
<% if (SetupVelbeVio == "1") { %><p>数据库已配置过，下一步可修改数据库连接。</p><% } %>
<p><a href="Setup1.aspx">开始安装</a></p>
<uc:Bottom ID="Bottom1" runat="server" />
</body></html>
