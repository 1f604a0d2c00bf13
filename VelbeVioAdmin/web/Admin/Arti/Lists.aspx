<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Lists" %>
<% string grid = "flex" + classID + "_" + Type + (Base.Fun.fun.pnumeric(FieldID) ? "_" + FieldID : ""); %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>栏目文档</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="v_CategoryMenu"><b><%: Type == "1" ? Web.UI.Admin.Special.GetSpecialName(classID) : Web.UI.Admin.Category.GetClassName(classID) %></b></div>
<div id="SearchArti"><%= SearchStr %></div>
<% if (SearchStrAll.Length > 0) { %><div><a href="#" onclick="$('#SearchAll_<%= grid %>').toggle();return false;">高级搜索</a></div><div id="SearchAll_<%= grid %>" style="display:none"><%= SearchStrAll %><input type="button" value="搜索" onclick="FormListSearch('SearchAll_<%= grid %>','#<%= grid %>');" /></div><% } %>
<table id="<%= grid %>"></table>
<script type="text/javascript">var WebPathUrl = '<%= WebPathUrl %>', UploadUrl = '<%= UploadUrl %>', UploadWebUrl = '<%= UploadWebUrl %>', ModelID = '<%= ModelID %>', WorkFlowID = '<%= WorkFlowID %>', IsCreateHtml = '<%= IsCreateHtml %>', OrderID = <%= OrderID ? 1 : 0 %>, IsPrivileges = '<%= IsPrivileges %>', TableName = '<%= TableName %>';
var MoreString = [<%= MoreString %>];
// 所属栏目：CategoryMenu 的上级栏目/专题 {ClassID,ClassName,Depth} 自上而下列在本栏目前，各链到其下级列表
$.each([<%= CategoryMenu %>].sort(function (a, b) { return a.Depth - b.Depth; }), function (i, c) {
    $('#v_CategoryMenu b').before($('<a href="#"/>').html(c.ClassName).on('click', function () { AjaxFun(<%= Type == "1" ? "'Special/Lists.aspx', 'action=view&parentid='" : "'Category/Lists.aspx', 'action=view&NoTreeList=1&classid='" %> + c.ClassID, ' ', '.Rnr'); return false; }), ' &gt; ');
});
<%= FieldModelStr %>
ArtiListFun(ModelID, { classId: <%= classID %>, type: <%= Type %>, modi: <%= IsModi ? 1 : 0 %>, del: <%= IsDel ? 1 : 0 %>, order: OrderID, operate: <%= IsOperate ? 1 : 0 %>, w: <%= wz["modi"].WinWidth %>, h: <%= wz["modi"].WinHeight %>, view: WebPathUrl });
// 列的显示、宽度、顺序与排序存为本用户的设置（Arti/Operate_Visible.aspx）
var View_<%= grid %> = 'Classid=<%= classID %>&ListType=0&Type=<%= Type %>';
function ArtiButton_<%= grid %>(com, grid) {
    var g = $('#<%= grid %>');
    if (com == 'Add') CategoryAddArti(<%= classID %>, <%= Type %>, '', '', null, <%= wz["add"].WinWidth %>, <%= wz["add"].WinHeight %>);
    else if (com == 'Modiy') CategoryModiArti(<%= classID %>, g, <%= Type %>, 1, 0, <%= wz["modi"].WinWidth %>, <%= wz["modi"].WinHeight %>);
    else if (com == 'Delete') GridDel(g, 'Arti/Del.aspx?Type=<%= Type %>&ClassID=<%= classID %>');
    else if (com == 'Sort') AjaxFun('Arti/Order.aspx?Type=<%= Type %>&ClassID=<%= classID %>', ReadInputValue('<%= grid %>'), ' ', function () { g.flexReload(); });
    else if (com == 'Clear') AjaxFun('Arti/Operate_Visible.aspx', 'action=clear&' + View_<%= grid %>, ' ');
    else if (com == 'More') { var b = $(grid).find('span.more'); if (!b.data('menu')) menuAdmin.init().add(b.data('menu', 1)[0], new popUpMenu(MoreString)); b.trigger('mouseenter'); }
}
$('#<%= grid %>').flexigrid({<%= onrowchecked %>url:'<%= Request.Path %>?classID=<%= classID %>&Type=<%= Type %>&FieldID=<%= FieldID %>&ArtiID=<%= ArtiID %>&recycle=<%= recycle %>&NoTreeList=<%= NoTreeList %>&IsNoReturnTree=<%= IsNoReturnTree ? 1 : 0 %>',dataType:'json',colModel:[<%= Web.UI.Admin.Arti.ShowPageHeads(classID, Type, FieldID) %>],
buttons:[<% if (IsAdd) { %>{name:'Add',displayname:'添加',bclass:'add',onpress:ArtiButton_<%= grid %>},<% } %><% if (IsModi) { %>{name:'Modiy',displayname:'修改',bclass:'modiy',onpress:ArtiButton_<%= grid %>},<% } %><% if (IsDel) { %>{name:'Delete',displayname:'删除',bclass:'delete',onpress:ArtiButton_<%= grid %>},<% } %><% if (OrderID && IsOrder) { %>{name:'Sort',displayname:'排序',bclass:'Sort',onpress:ArtiButton_<%= grid %>},<% } %>{name:'More',displayname:'更多…',bclass:'more',onpress:ArtiButton_<%= grid %>},{name:'Clear',displayname:'还原默认',bclass:'clear',onpress:ArtiButton_<%= grid %>}],
showTableVisible:true,saveOrderWidth:function(v){AjaxFun('Arti/Operate_Visible.aspx',View_<%= grid %>+'&'+v);},
oncolschecked:function(o){AjaxFun('Arti/Operate_Visible.aspx','action=view&'+View_<%= grid %>+'&fieldid='+o.name+'&value='+o.checked);},
onChangeSort:function(n,o){AjaxFun('Arti/Operate_Visible.aspx','action=orderby&'+View_<%= grid %>+'&sortname='+n+'&sortorder='+o);},
showcheckbox:true,usepager:true,rp:<%= PageSize %>,newp:<%= page %>,sortname:'<%= sortname %>',sortorder:'<%= sortorder %>'});</script>
</body></html>
