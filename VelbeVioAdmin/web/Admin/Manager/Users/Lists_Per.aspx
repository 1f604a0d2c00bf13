<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Lists_Per" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Per</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="PerSearch">表 <select name="TableName"><% foreach (Web.Model.Admin.Content.Model m in new Web.BLL.Admin.Content.Model().Content_ModelList(Web.UI.Admin.System.SiteInfo.CacheTime)) { if (m.Type == Web.Model.Admin.Content.Model.TypeEnum.内容类型) { %><option value="<%: m.TableName %>"<%= m.TableName == TableName ? " selected=\"selected\"" : "" %>><%: m.ModelName %></option><% } } %></select>
从 <input type="text" name="Stime" size="10" value="<%: Stime %>" /> 到 <input type="text" name="Etime" size="10" value="<%: Etime %>" />
<input type="button" value="查询" onclick="FormListSearch('PerSearch','#flex1')" /> <input type="button" value="导出Excel" onclick="AjaxFun('Manager/Users/Lists_Excel.aspx','ID=<%= UserID %>&amp;'+ReadInputValue('PerSearch'),' ')" /></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?Etime=<%= Server.UrlEncode(Etime.ToString()) %>&Stime=<%= Server.UrlEncode(Stime.ToString()) %>&TableName=<%= Server.UrlEncode(TableName.ToString()) %>&ID=<%= UserID %>',dataType:'json',colModel:[{display:'ID',name:'ID',width:60,sortable:true,align:'left'},{display:'Title',name:'Title',width:300,sortable:true,align:'left'},{display:'ClassID',name:'ClassID',width:80,sortable:true,align:'left'},{display:'AddTime',name:'AddTime',width:140,sortable:true,align:'left'},{display:'Hits',name:'Hits',width:60,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,autoload:false});FormListSearch('PerSearch','#flex1');</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Manager.UserLogTotal.Lists(UserID, TableName, Stime, Etime) %><% } %>