<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><b><%: classname %> / <%: listname %></b> 的区块：<% if (IsAdd) { %><input type="button" value="添加" onclick="TemBlockEdit('')" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="var i=GridReadID('#flex1');if(i)TemBlockEdit(i.split(',')[0])" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/Tem/Del.aspx')" /><% } %>
<input type="button" value="模板" onclick="AjaxFun('Tem/List/Lists.aspx','action=view&id=<%= classid %>',' ','.Rnr')" /></div>
<form id="TemBlockForm" style="display:none;border:1px solid #ccc;padding:6px;margin:6px 0" onsubmit="TemBlockSave('<%= listid %>');return false;">
<input type="hidden" id="xID" value="" />
<p><label>区块名称 <input type="text" id="xT0" name="title" size="40" /></label>
<label>类型 <select id="xT0_1" name="isjs"><option value="0">静态</option><option value="1">JS</option><option value="2">动态</option></select></label></p>
<p><label>HTML（可含 velbevio 标签）<br /><textarea id="xT1" name="Content" rows="12" cols="100" style="width:98%" onfocus="TextClick(this)"></textarea></label></p>
<p><label>CSS<br /><textarea id="xT3" name="Css" rows="6" cols="100" style="width:98%" onfocus="TextClickCss(this)"></textarea></label></p>
<p><input type="submit" value="保存区块" /> <input type="button" value="取消" onclick="$('#TemBlockForm').hide()" /></p>
</form>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?id=<%= listid %>',dataType:'json',colModel:[{display:'ID',name:'Id',width:50,sortable:true,align:'left'},{display:'区块名称',name:'Title',width:200,sortable:true,align:'left'},{display:'类型',name:'IsJs',width:60,align:'left',process:function(v){return ['静态','JS','动态'][v]||v;}},{display:'插入模板的标签',name:'Label',width:300,align:'left',process:function(v){return $('<div/>').text(v).html();}},{display:'引用数',name:'countNum',width:60,align:'left'},{display:'loadjs',name:'loadjs',width:60,hide:true}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.Tem().ViewList(listid) %><% } %>