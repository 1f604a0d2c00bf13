<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Recycle" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Recycle</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div><b>回收站</b> <a href="#" onclick="ArtiViewList(<%= classID %>,<%= Type %>);return false;">返回列表</a></div>
<div id="SearchArti"><%= SearchStr %></div>
<table id="flex<%= classID %>_<%= Type %>"></table>
<script type="text/javascript">var ModelID = '<%= ModelID %>', UploadUrl = '<%= UploadUrl %>', UploadWebUrl = '<%= UploadWebUrl %>';
ArtiListFun(ModelID, { classId: <%= classID %>, type: <%= Type %>, recycle: 1 });
function RecycleButton(com) {
    var g = $('#flex<%= classID %>_<%= Type %>');
    if (com == 'Restore') GridProperty(g, 'Arti/Restore.aspx?Type=<%= Type %>&ClassID=<%= classID %>');
    else if (com == 'Delete') GridDel(g, 'Arti/Del.aspx?action=recycle&Type=<%= Type %>&ClassID=<%= classID %>');
}
$('#flex<%= classID %>_<%= Type %>').flexigrid({url:'<%= Request.Path %>?ArtiID=<%= Server.UrlEncode(ArtiID.ToString()) %>&NoTreeList=<%= Server.UrlEncode(NoTreeList.ToString()) %>&Type=<%= Server.UrlEncode(Type.ToString()) %>&classID=<%= Server.UrlEncode(classID.ToString()) %>',dataType:'json',colModel:[<%= Web.UI.Admin.Arti.ShowPageHeads(classID, Type, "") %>],
buttons:[{name:'Restore',displayname:'还原',bclass:'restore',onpress:RecycleButton},{name:'Delete',displayname:'彻底删除',bclass:'delete',onpress:RecycleButton}],
showcheckbox:true,usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>,sortname:'<%= sortname %>',sortorder:'<%= sortorder %>'});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Arti.ShowPageLists(classID, true, Type, "", ArtiID, sortname, sortorder, ref page, ref tableName) %><% } %>