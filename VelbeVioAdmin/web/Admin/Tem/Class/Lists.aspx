<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Tem/Class/Add.aspx?mdbid=<%= MdbId %>','添加模板组','Tem/Class/Add.aspx?action=save&mdbid=<%= MdbId %>',600,400)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'Tem/Class/Modi.aspx?mdbid=<%= MdbId %>','修改模板组','Tem/Class/Modi.aspx?action=save&mdbid=<%= MdbId %>',600,400)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/Class/Del.aspx?mdbid=<%= MdbId %>')" /><% } %>
<input type="button" value="模板" onclick="var i=GridReadID('#flex1');if(i)AjaxFun('Tem/List/Lists.aspx','action=view&amp;id='+i.split(',')[0],' ','.Rnr')" />
<input type="button" value="全局样式" onclick="var i=GridReadID('#flex1');if(i)AjaxFun('Tem/Class/Lists_Css.aspx','action=view&amp;ID='+i.split(',')[0],' ','.Rnr')" />
<% if (IsModi) { %><input type="button" value="设为默认" onclick="var i=GridReadID('#flex1');if(i)AjaxFun('Tem/Class/Operate.aspx','action=isyes&amp;id='+i.split(',')[0],' ',function(){$('#flex1').flexReload();})" /><% } %>
<input type="button" value="导出" onclick="var i=GridReadID('#flex1');if(i)AjaxFun('Tem/Class/Operate_Export.aspx','id='+i.split(',')[0],'正在导出，请稍候...')" />
<% if (IsAdd) { %><input type="button" value="导入" onclick="CreateWindow('Tem/Class/Operate_Import.aspx','导入模板组','Tem/Class/Operate_Import.aspx?action=three',600,400)" /><% } %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?MdbId=<%= Server.UrlEncode(MdbId.ToString()) %>&classid=<%= Server.UrlEncode(classid.ToString()) %>',dataType:'json',colModel:[{display:'ID',name:'Id',width:50,sortable:true,align:'left'},{display:'模板组',name:'Title',width:200,sortable:true,align:'left',process:function(v,id){return '<a href="#" onclick="AjaxFun(\'Tem/List/Lists.aspx\',\'action=view&amp;id='+id+'\',\' \',\'.Rnr\');return false;">'+v+'</a>';}},{display:'默认',name:'IsSys',width:60,sortable:true,align:'center',process:ShowTrueOrFalse},{display:'目录',name:'Path',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.Class().ViewList(MdbId) %><% } %>