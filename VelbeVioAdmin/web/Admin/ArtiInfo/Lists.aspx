<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Lists" %>
<% Web.Model.Admin.ArtiFun.Info_Setup owner = Web.UI.Admin.ArtiFun.Info_Setup.ReadWhereSetup(FieldType, Type, ClassID);
   string q = "FieldType=" + Server.UrlEncode(FieldType) + "&Type=" + owner.Type + "&ClassID=" + owner.ClassID + "&View=" + View + "&ObjName=" + Server.UrlEncode(ObjName); %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div>选项：<b><%: FieldType %></b>（<%= owner.ClassID == "0" ? "全站共用" : (owner.Type == "1" ? "专题" : "栏目") + owner.ClassID + "独立" %>）</div>
<table id="Classflex1"></table>
<script type="text/javascript">
function InfoButton(com) {
    var g = $('#Classflex1'), ids;
    if (com == 'Add') CreateWindow('ArtiInfo/Add.aspx?<%= q %>', '添加选项', 'ArtiInfo/Add.aspx?action=save&<%= q %>', 500, 160);
    else if (com == 'Modiy') GridModiy(g, 'ArtiInfo/Modi.aspx?<%= q %>', '修改选项', 'ArtiInfo/Modi.aspx?action=save&<%= q %>', 500, 160);
    else if (com == 'Delete') GridDel(g, 'ArtiInfo/Del.aspx?<%= q %>');
    else if (com == 'Sort') {
        ids = g.find('tr[data-id]').map(function () { return { id: $(this).attr('data-id'), o: parseFloat($(this).find('input.orders').val()) || 0 }; }).get().sort(function (a, b) { return a.o - b.o; });
        AjaxFun('ArtiInfo/Order.aspx', '<%= q %>&orderid=' + $.map(ids, function (x) { return x.id; }).join(','), ' ');
    }
<% if (Base.Fun.fun.pnumeric(ClassID) && ClassID != "0") { %>    else if (com == 'Setup') CreateWindow('ArtiInfo/Operate.aspx?FieldType=<%= Server.UrlEncode(FieldType) %>&Type=<%= Type %>&ClassID=<%= ClassID %>&View=<%= View %>', '本栏目的选项设置', 'ArtiInfo/Operate.aspx?action=save&FieldType=<%= Server.UrlEncode(FieldType) %>&Type=<%= Type %>&ClassID=<%= ClassID %>&View=<%= View %>', 400, 160, null, null, null, null, null, null, function () { location.reload(); });
<% } %>}
$('#Classflex1').flexigrid({url:'<%= Request.Path %>?<%= q %>',dataType:'json',
colModel:[{display:'ID',name:'Id',width:40,align:'left'},{display:'名称',name:'Title',width:200,align:'left'},{display:'地址',name:'Url',width:200,align:'left'},{display:'排序',name:'Orders',width:60,align:'left',process:function(v){return '<input type="text" size="3" class="orders" value="'+v+'" />';}},{display:'引用',name:'Num',width:50,align:'left'}],
buttons:[<% if (IsAdd) { %>{name:'Add',displayname:'添加',bclass:'add',onpress:InfoButton},<% } %><% if (IsModi) { %>{name:'Modiy',displayname:'修改',bclass:'modiy',onpress:InfoButton},{name:'Sort',displayname:'排序',bclass:'Sort',onpress:InfoButton},<% } %><% if (IsDel) { %>{name:'Delete',displayname:'删除',bclass:'delete',onpress:InfoButton},<% } %>{name:'Setup',displayname:'本栏目设置',bclass:'setup',hide:<%= Base.Fun.fun.pnumeric(ClassID) && ClassID != "0" ? "false" : "true" %>,onpress:InfoButton}],
showcheckbox:true,usepager:false});</script>
</body></html>
<% } else { System.Collections.Generic.List<Web.Model.Admin.ArtiFun.Info> rows = Web.UI.Admin.ArtiFun.Info.ReadList(FieldType, Type, ClassID); %>{"page":1,"total":<%= rows.Count %>,"rows":[<% for (int i = 0; i < rows.Count; i++) { Web.Model.Admin.ArtiFun.Info m = rows[i]; %><%= i > 0 ? "," : "" %>{"id":"<%= m.Id %>","cell":["<%= m.Id %>",<%= HttpUtility.JavaScriptStringEncode(m.Title, true) %>,<%= HttpUtility.JavaScriptStringEncode(m.Url, true) %>,"<%= m.Orders %>","<%= m.Num %>"]}<% } %>]}<% } %>