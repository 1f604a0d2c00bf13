<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar">数据源 <select onchange="AjaxFun('Tem/StyleModule/Lists.aspx','action=view&MdbId='+this.value,' ','.Rnr')"><% foreach (Web.Model.Admin.Tem.Mdb m in new Web.DAL.Admin.Tem.Mdb().ReadlistAll()) { %><option value="<%= m.Id %>"<%= m.Id == MdbId ? " selected=\"selected\"" : "" %>><%: m.Title %>（<%: m.Shortname %>）</option><% } %></select>
<% if (IsAdd) { %><input type="button" value="添加" onclick="StyleModuleEdit('','<%= MdbId %>')" /><input type="button" value="在线样式" onclick="CreateWindow('Tem/StyleModule/Add_Lists.aspx?action=view&MdbId=<%= MdbId %>','在线样式模块',null,720,400)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="var i=GridReadID('#flex1');if(i)StyleModuleEdit(i.split(',')[0])" /><% } %>
<input type="button" value="查看" onclick="var i=GridReadID('#flex1');if(i)CreateWindow('Tem/StyleModule/Lists_View.aspx?yid='+i.split(',')[0],'样式模块',null,760,450)" />
<% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/StyleModule/Del.aspx')" /><% } %></div>
<form id="StyleModuleForm" style="display:none;border:1px solid #ccc;padding:6px;margin:6px 0" onsubmit="StyleModuleSave();return false;">
<input type="hidden" id="xID" value="" />
<p><label>名称 <input type="text" id="xTitle" name="title" size="40" /></label>
<label>数据源 <select id="xT11_0" name="Mdbid"><% foreach (Web.Model.Admin.Tem.Mdb m in new Web.DAL.Admin.Tem.Mdb().ReadlistAll()) { %><option value="<%= m.Id %>"<%= m.Id == MdbId ? " selected=\"selected\"" : "" %>><%: m.Title %>（<%: m.Shortname %>）</option><% } %></select></label>
<label><input type="checkbox" id="xT11_1" name="istem" value="1" /> 模板专用</label></p>
<p>字段写作 &lt;velbevio type="word" name="简称.字段"/&gt;</p>
<p><label>头部（HeaderItem）<br /><textarea id="xT11_6" name="Header" rows="2" cols="100" style="width:98%" onfocus="TextClick(this)"></textarea></label></p>
<p><label>循环体（Item）<br /><textarea id="xT11_2" name="itemhtml" rows="4" cols="100" style="width:98%" onfocus="TextClick(this)"></textarea></label></p>
<p><label>交替循环体（AlterItem，可空）<br /><textarea id="xT11_3" name="alter" rows="2" cols="100" style="width:98%" onfocus="TextClick(this)"></textarea></label></p>
<p><label>分隔（SeparItem，可空）<br /><textarea id="xT11_5" name="Separ" rows="1" cols="100" style="width:98%" onfocus="TextClick(this)"></textarea></label></p>
<p><label>尾部（FooterItem）<br /><textarea id="xT11_7" name="Footer" rows="2" cols="100" style="width:98%" onfocus="TextClick(this)"></textarea></label></p>
<p><label>无记录时（NoItem）<br /><textarea id="xT11_4" name="NoItem" rows="2" cols="100" style="width:98%" onfocus="TextClick(this)"></textarea></label></p>
<p><label>CSS<br /><textarea id="xT14" name="css1" rows="4" cols="100" style="width:98%" onfocus="TextClickCss(this)"></textarea></label></p>
<p><input type="submit" value="保存样式模块" /> <input type="button" value="取消" onclick="$('#StyleModuleForm').hide()" /></p>
</form>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?MdbId=<%= Server.UrlEncode(MdbId.ToString()) %>',dataType:'json',colModel:[{display:'ID',name:'Id',width:50,sortable:true,align:'left'},{display:'名称',name:'Title',width:200,sortable:true,align:'left'},{display:'isuser',name:'isuser',width:60,hide:true},{display:'模板专用',name:'IsTem',width:70,align:'center',process:ShowTrueOrFalse},{display:'目录',name:'Path',width:100,align:'left'},{display:'IsSysID',name:'IsSysID',width:60,hide:true}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.StyleModule().ViewList(MdbId) %><% } %>