<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Lists" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>网站备份</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="新建备份" onclick="CreateWindow('System/WebFile/Add.aspx','备份网站文件','System/WebFile/Add.aspx?action=save',700,360,null,null,null,null,null,null,function(){AjaxFun('System/WebFile/Lists.aspx','',' ','.Rnr');})" /><% } %><% if (IsModi) { %><input type="button" id="icon_AutoTaskbutton" value="<%= Web.UI.Admin.System.AutoTask.ReadRunTime("1", "", "设置自动备份功能") %>" onclick="CreateWindow('System/WebFile/Modi.aspx','自动备份网站文件','System/WebFile/Modi.aspx?action=save',700,420)" /><% } %></div>
<p>自动执行：<%= Base.Fun.fun.pnumeric(AutoTaskPlay) ? "每 " + AutoTaskPlay + " 分钟检查一次" : "未开启（网站信息设置-自动执行）" %></p>
<table id="WebFileList">
<tr><th>序号</th><th>备份文件</th><th>时间</th><th>操作</th></tr>
<%= Web.UI.Admin.NoTable.WebFile.WebBakList(IsDel, IsModi, IsOperate) %>
</table>
<iframe id="DownFileWin" name="DownFileWin" style="display:none"></iframe>
</body></html>
