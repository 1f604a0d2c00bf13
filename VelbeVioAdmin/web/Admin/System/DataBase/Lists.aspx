<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Lists" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>数据库管理</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加数据库连接" onclick="CreateWindow('System/DataBase/Add_DataBase.aspx','添加数据库连接','System/DataBase/Add_DataBase.aspx?action=save',600,200)" /><% } %><% if (IsModi) { %><input type="button" id="icon_AutoTaskbutton" value="<%= Web.UI.Admin.System.AutoTask.ReadRunTime("0", "", "设置自动备份功能") %>" onclick="CreateWindow('System/DataBase/Modi_AutoTask.aspx','自动备份','System/DataBase/Modi_AutoTask.aspx?action=save',600,320)" /><% } %></div>
<p>自动执行：<%= Base.Fun.fun.pnumeric(AutoTaskPlay) ? "每 " + AutoTaskPlay + " 分钟检查一次" : "未开启（网站信息设置-自动执行）" %></p>
<table id="DataBaseList">
<tr><th>序号</th><th>连接名称</th><th>位置</th><th>大小</th><th>说明</th><th>操作</th></tr>
<%= Web.UI.Admin.System.DataBase.DataList(IsAdd, IsModi, IsDel) %>
</table>
<iframe id="DownFileWin" name="DownFileWin" style="display:none"></iframe>
</body></html>
