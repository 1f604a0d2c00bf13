<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Recycle" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Recycle</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div><b>回收站</b> <a href="#" onclick="AjaxFun('ArtiList/Lists.aspx','action=view&Type=<%= Type %>&modelID=<%= modelID %>',' ','.Rnr');return false;">返回列表</a></div>
<div id="SearchArti"><%= SearchStr %></div>
<table id="flex1"></table>
<script type="text/javascript">var ModelID = '<%= modelID %>';
ArtiListFun(ModelID, { type: <%= Type %>, recycle: 1 });
function RecycleButton(com) {
    if (com == 'Restore') GridProperty($('#flex1'), 'ArtiList/Restore.aspx?Type=<%= Type %>&modelID=<%= modelID %>');
    else if (com == 'Delete') GridDel($('#flex1'), 'ArtiList/Del.aspx?action=recycle&Type=<%= Type %>&modelID=<%= modelID %>');
}
$('#flex1').flexigrid({url:'<%= Request.Path %>?Type=<%= Server.UrlEncode(Type.ToString()) %>&modelID=<%= Server.UrlEncode(modelID.ToString()) %>',dataType:'json',colModel:[<%= Web.UI.Admin.Arti.ShowModelHeads(modelID, Type) %>],
buttons:[{name:'Restore',displayname:'还原',bclass:'restore',onpress:RecycleButton},{name:'Delete',displayname:'彻底删除',bclass:'delete',onpress:RecycleButton}],
showcheckbox:true,usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>,sortname:'<%= sortname %>',sortorder:'<%= sortorder %>'});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Arti.ShowModelLists(modelID, true, Type, sortname, sortorder, ref page) %><% } %>