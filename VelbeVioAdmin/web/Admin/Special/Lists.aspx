<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div><% if (parentid != "0") { %><a href="#" onclick="AjaxFun('Special/Lists.aspx','action=view&parentid=<%= FParentid %>',' ','.Rnr');return false;">返回上一级</a> <% } %><b><%: parentid == "0" ? "专题" : Web.UI.Admin.Special.GetSpecialName(parentid) %></b></div>
<table id="flex1"></table>
<script type="text/javascript">var ModelList = <%= ModelList.Length > 0 ? ModelList : "{}" %>;
function SpecialButton(com) {
    var g = $('#flex1'), i = com == 'Add' || com == 'Sort' || com == 'Merge' ? '' : GridReadID(g);
    if (com == 'Add') CreateWindow('Special/Add.aspx?parentid=<%= parentid %>', '添加专题', 'Special/Add_Two.aspx?parentid=<%= parentid %>', 500, 260);
    else if (com == 'Sort') AjaxFun('Special/Order.aspx', ReadInputValue('flex1') + '&Specialid=<%= parentid %>', ' ', function () { g.flexReload(); });
    else if (com == 'Merge') SpecialMerge();
    else if (!i) return;
    else if (i.indexOf(',') > 0) Dialog.alert('请只选择一个专题。');
    else if (com == 'Modiy') SpecialModi(i);
    else if (com == 'Delete') Dialog.confirm('确定删除此专题及专题内的内容吗？', function () { AjaxFun('Special/Del.aspx', 'SpecialId=' + i, ' ', function () { g.flexReload(); }); });
    else if (com == 'Move') SpecialMove(i);
    else if (com == 'Clear') SpecialClear(i);
}
$('#flex1').flexigrid({url:'<%= Request.Path %>?SpecialName=<%= Server.UrlEncode(SpecialName.ToString()) %>&parentid=<%= Server.UrlEncode(parentid.ToString()) %>',dataType:'json',
colModel:[{display:'ID',name:'Specialid',width:50,sortable:true,align:'left'},{display:'排序',name:'OrderId',width:60,align:'left',process:SpecialOrderFun},{display:'专题名称',name:'SpecialName',width:200,align:'left',process:SpecialNameFun},{display:'人气',name:'Hits',width:50,align:'left'},{display:'导航',name:'IsNavi',width:40,align:'center',process:SpecialPropertyFun},{display:'推荐',name:'IsRec',width:40,align:'center',process:SpecialPropertyFun},{display:'类型',name:'Type',width:60,align:'left',process:function(v){return ['内部','单页','外部'][v]||v;}},{display:'模型',name:'ModelId',width:80,align:'left',process:function(v){return ModelList['ModelID_'+v]||'';}}],
buttons:[<% if (IsAdd) { %>{name:'Add',displayname:'添加',bclass:'add',onpress:SpecialButton},<% } %><% if (IsModi) { %>{name:'Modiy',displayname:'修改',bclass:'modiy',onpress:SpecialButton},<% } %><% if (IsDel) { %>{name:'Delete',displayname:'删除',bclass:'delete',onpress:SpecialButton},{name:'Clear',displayname:'清空内容',bclass:'delete',onpress:SpecialButton},<% } %><% if (IsOrder || SuperAdmin) { %>{name:'Sort',displayname:'排序',bclass:'Sort',onpress:SpecialButton},<% } %><% if (SuperAdmin) { %>{name:'Move',displayname:'移动',bclass:'move',onpress:SpecialButton},{name:'Merge',displayname:'合并',bclass:'merge',onpress:SpecialButton}<% } %>],
showcheckbox:true,usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Special().View(parentid, SpecialName) %><% } %>