<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Recycle" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Recycle</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="v_SearchStr"><%= SearchStr %></div>
<div id="v_SearchStrAll"><%= SearchStrAll %></div>
<div id="v_UploadWebUrl"><%= UploadWebUrl %></div>
<div id="v_UploadUrl"><%= UploadUrl %></div>
<div id="v_ModelID"><%= ModelID %></div>
<div id="v_tableName"><%= tableName %></div>
<table id="flex<%= classID %>_<%= Type %>"></table>
<script type="text/javascript">$('#flex<%= classID %>_<%= Type %>').flexigrid({url:'<%= Request.Path %>?ArtiID=<%= Server.UrlEncode(ArtiID.ToString()) %>&NoTreeList=<%= Server.UrlEncode(NoTreeList.ToString()) %>&Type=<%= Server.UrlEncode(Type.ToString()) %>&classID=<%= Server.UrlEncode(classID.ToString()) %>',dataType:'json',colModel:[<%= Web.UI.Admin.Arti.ShowPageHeads(classID, Type, "") %>],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>,sortname:'<%= sortname %>',sortorder:'<%= sortorder %>'});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Arti.ShowPageLists(classID, true, Type, "", ArtiID, sortname, sortorder, ref page, ref tableName) %><% } %>