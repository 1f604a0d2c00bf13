<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Lists_Css" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Css</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Tem/Class/Add_Css.aspx?ClassID=<%= ClassID %>','添加样式','Tem/Class/Add_Css.aspx?action=save&ClassID=<%= ClassID %>',700,500)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="var i=GridReadID('#flex1');if(i)CreateWindow('Tem/Class/Modi_Css.aspx?ClassID=<%= ClassID %>&FileName='+encodeURIComponent(i),'修改样式','Tem/Class/Modi_Css.aspx?action=save&ClassID=<%= ClassID %>&FileName='+encodeURIComponent(i),700,500);" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/Class/Del_Css.aspx?ClassID=<%= ClassID %>')" /><% } %></div>
<div id="v_ClassID"><%= ClassID %></div>
<div id="v_TableName"><%= TableName %></div>
<table id="flex1Css"></table>
<script type="text/javascript">$('#flex1Css').flexigrid({url:'<%= Request.Path %>?ID=<%= ClassID %>',dataType:'json',colModel:[{display:'ID',name:'ID',width:120,sortable:true,align:'left'},{display:'Name',name:'Name',width:120,sortable:true,align:'left'},{display:'IsDefault',name:'IsDefault',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.Class().ViewCssList(ClassID) %><% } %>