<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup1" %>
<%@ Register TagPrefix="uc" TagName="Bottom" Src="Bottom.ascx" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>安装向导 - 使用协议</title></head>
<body>
<h1>安装向导</h1>
<h2>第二步：使用协议</h2>
<p>未输入授权密钥时，本系统以非商业免费版（Free Version）运行。</p>
<p><a href="Default.aspx">上一步</a> <a href="Setup2.aspx">同意并继续</a></p>
<uc:Bottom ID="Bottom1" runat="server" />
</body></html>
