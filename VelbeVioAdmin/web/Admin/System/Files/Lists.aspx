<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Files.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><input type="button" value="引用日志" onclick="GridModiy($('#flex1'),'System/Files/Lists_Log.aspx','引用此文件的内容',null,600,300)" /> <input type="button" value="占用大小" onclick="AjaxFun('System/Files/Lists_Size.aspx','','正在统计，请稍候...')" /><% if (IsModi) { %> <label><input type="checkbox" onclick="AjaxFun('System/Files/Modi.aspx','',' ')"<%= Web.UI.Admin.System.SiteInfo.GetIsAutoDel() == "1" ? " checked=\"checked\"" : "" %> />没有内容引用的文件自动删除</label><% } %><% if (IsDel) { %> <input type="button" value="删除" onclick="GridDel($('#flex1'),'System/Files/Del.aspx')" /><% } %></div>
<div id="v_UploadUrl"><%= UploadUrl %></div>
<div id="v_UploadWebUrl"><%= UploadWebUrl %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?FileUrl=<%= Server.UrlEncode(FileUrl.ToString()) %>',dataType:'json',colModel:[{display:'ID',name:'FileID',width:60,sortable:true,align:'left'},{display:'文件',name:'FileUrl',width:360,sortable:true,align:'left',process:function(v){return v+(/\.(txt|js|xml|css|html|htm)$/i.test(v)?' <a href="#" onclick="CreateWindow(\'AdminFun/File/Modi.aspx?FileName='+encodeURIComponent(v).replace(/'/g,'%27')+'\',\'修改文件\',\'AdminFun/File/Modi.aspx?action=save\',700,460);return false;">编辑</a>':'');}},{display:'引用数',name:'Num',width:60,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.BLL.Admin.Arti_Related_File().View(Web.UI.Admin.System.SiteInfo.GetPageSize(), FileUrl) %><% } %>