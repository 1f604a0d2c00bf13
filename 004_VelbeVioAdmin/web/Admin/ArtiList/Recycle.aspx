<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Recycle" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Recycle</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="v_SearchStr"><%= SearchStr %></div>
<div id="v_TabA"><%= TabA %></div>
<div id="v_UploadUrl"><%= UploadUrl %></div>
<div id="v_UploadWebUrl"><%= UploadWebUrl %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?Type=<%= Server.UrlEncode(Type.ToString()) %>&modelID=<%= Server.UrlEncode(modelID.ToString()) %>',dataType:'json',colModel:[<%= Web.UI.Admin.Arti.ShowModelHeads(modelID, Type) %>],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>,sortname:'<%= sortname %>',sortorder:'<%= sortorder %>'});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Arti.ShowModelLists(modelID, true, Type, sortname, sortorder, ref page) %><% } %>