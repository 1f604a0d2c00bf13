<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'ArtiList/Del.aspx?modelID=<%= modelID %>&Type=<%= Type %>')" /><% } %></div>
<div id="v_UploadUrl"><%= UploadUrl %></div>
<div id="v_UploadWebUrl"><%= UploadWebUrl %></div>
<div id="v_WebPathUrl"><%= WebPathUrl %></div>
<div id="v_MoreString"><%= MoreString %></div>
<div id="v_SearchStr"><%= SearchStr %></div>
<div id="v_TabA"><%= TabA %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?Type=<%= Server.UrlEncode(Type.ToString()) %>&modelID=<%= Server.UrlEncode(modelID.ToString()) %>',dataType:'json',colModel:[<%= Web.UI.Admin.Arti.ShowModelHeads(modelID, Type) %>],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>,sortname:'<%= sortname %>',sortorder:'<%= sortorder %>',<%= onrowchecked %>});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Arti.ShowModelLists(modelID, false, Type, sortname, sortorder, ref page) %><% } %>