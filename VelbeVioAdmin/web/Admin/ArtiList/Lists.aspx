<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div><%= TabA %></div>
<div id="SearchArti"><%= SearchStr %></div>
<table id="flex1"></table>
<script type="text/javascript">var ModelID = '<%= modelID %>', WebPathUrl = '<%= WebPathUrl %>', UploadUrl = '<%= UploadUrl %>', UploadWebUrl = '<%= UploadWebUrl %>';
var MoreString = [<%= MoreString %>];
ArtiListFun(ModelID, { type: <%= Type %>, modi: <%= IsModi ? 1 : 0 %>, del: <%= IsDel ? 1 : 0 %>, operate: <%= IsOperate ? 1 : 0 %>, view: WebPathUrl });
// 列的显示、宽度、顺序与排序存为本用户的设置（Arti/Operate_Visible.aspx；升序存为0）；还原默认后重开本模型的列表
var ArtiListView = 'Classid=<%= modelID %>&ListType=1&Type=<%= Type %>';
function ArtiListButton(com, grid) {
    if (com == 'Delete') GridDel($('#flex1'), 'ArtiList/Del.aspx?Type=<%= Type %>&modelID=<%= modelID %>');
    else if (com == 'Clear') AjaxFun('Arti/Operate_Visible.aspx', 'action=clear&' + ArtiListView, ' ', function () { AjaxFun('ArtiList/Lists.aspx', 'action=view&Type=<%= Type %>&modelID=<%= modelID %>', ' ', '.Rnr'); }, null, null, null, null, null, true);
    else if (com == 'More') { var b = $(grid).find('span.more'); if (!b.data('menu')) menuAdmin.init().add(b.data('menu', 1)[0], new popUpMenu(MoreString)); b.trigger('mouseenter'); }
}
$('#flex1').flexigrid({url:'<%= Request.Path %>?Type=<%= Server.UrlEncode(Type.ToString()) %>&modelID=<%= Server.UrlEncode(modelID.ToString()) %>',dataType:'json',colModel:[<%= Web.UI.Admin.Arti.ShowModelHeads(modelID, Type) %>],
buttons:[<% if (IsDel) { %>{name:'Delete',displayname:'删除',bclass:'delete',onpress:ArtiListButton},<% } %>{name:'More',displayname:'更多…',bclass:'more',onpress:ArtiListButton},{name:'Clear',displayname:'还原默认',bclass:'clear',onpress:ArtiListButton}],
showTableVisible:true,saveOrderWidth:function(v){AjaxFun('Arti/Operate_Visible.aspx',ArtiListView+'&'+v);},
oncolschecked:function(o){AjaxFun('Arti/Operate_Visible.aspx','action=view&'+ArtiListView+'&fieldid='+o.name+'&value='+o.checked);},
onChangeSort:function(n,o){AjaxFun('Arti/Operate_Visible.aspx','action=orderby&'+ArtiListView+'&sortname='+n+'&sortorder='+(o=='asc'?0:1));},
showcheckbox:true,usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>,sortname:'<%= sortname %>',sortorder:'<%= sortorder %>',<%= onrowchecked %>});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Arti.ShowModelLists(modelID, false, Type, sortname, sortorder, ref page) %><% } %>