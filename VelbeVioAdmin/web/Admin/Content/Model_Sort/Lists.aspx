<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UI.Permissions" %>
<% string modelID = Base.Fun.Fetch.getpost("modelID"); if (!Base.Fun.fun.pnumeric(modelID)) { VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。"); Response.End(); }
   if (Base.Fun.Fetch.getpost("action") == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>索引</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><b><%: Web.UI.Admin.Content.Model.GetModelName(modelID) %></b> 索引：
<% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Content/Model_Sort/Add.aspx?modelID=<%= modelID %>','添加索引','Content/Model_Sort/Add.aspx?action=save&modelID=<%= modelID %>',600,450)" /><% } %>
<% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Content/Model_Sort/Del.aspx')" /><% } %>
<input type="button" value="返回" onclick="ModelBack(<%= (int)Web.UI.Admin.Content.Model.GetModelTableType(modelID) %>)" /></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?modelID=<%= modelID %>',dataType:'json',colModel:[{display:'ID',name:'ID',width:50,align:'left'},{display:'索引名称',name:'Name',width:160,align:'left'},{display:'索引键列',name:'Column1',width:200,align:'left'},{display:'包含性列',name:'Column2',width:200,align:'left'}],usepager:true,rp:100});</script>
</body></html>
<% } else { %><%= new Web.BLL.Admin.Content.Model_Sort().View(modelID) %><% } %>
