<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Lists_Log" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>备份记录</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><input type="button" value="返回数据库列表" onclick="AjaxFun('System/DataBase/Lists.aspx','',' ','.Rnr')" /><% if (IsAdd) { %><input type="button" value="备份(Zip)" onclick="AjaxFun('System/DataBase/Add.aspx','type=1&mdbname=<%= Server.UrlEncode(MdbName) %>','正在备份Zip，请稍候...',function(t,a){if(a&&a[0]!='0')AjaxFun('System/DataBase/Lists_Log.aspx?action=view','mdbname=<%= Server.UrlEncode(MdbName) %>',' ','.Rnr');})" /><% } %></div>
<p>数据库连接：<%: MdbName %></p>
<table id="DataBaseLog">
<tr><th>序号</th><th>备份文件</th><th>时间</th><th>操作</th></tr>
<%= Web.UI.Admin.System.DataBase.DataBakList(MdbName, IsAdd, IsModi, IsDel, IsOperate) %>
</table>
<iframe id="DownFileWin" name="DownFileWin" style="display:none"></iframe>
</body></html>
