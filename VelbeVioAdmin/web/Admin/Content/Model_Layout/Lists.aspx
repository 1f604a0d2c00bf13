<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Layout.Lists" %>
<% if (action == "view") { string q = "ModelID=" + modelID + "&catetype=" + catetype + "&classid=" + classid; %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>布局</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><b><%: modelName %></b> <%: className %> 布局：
<% if (IsAdd) { %><select id="LayoutType"><option value="0">后台添加</option><option value="1">后台修改</option><option value="2">后台查看</option><option value="3">前台添加</option><option value="4">前台修改</option><option value="5">前台查看</option></select>
<input type="button" value="添加" onclick="CreateWindow('Content/Model_Layout/Add.aspx?<%= q %>&Type='+$('#LayoutType').val(),'添加布局','Content/Model_Layout/Add.aspx?action=save&<%= q %>&Type='+$('#LayoutType').val(),900,500,null,null,null,null,null,null,null,null,null,ModelLayoutPost)" /><% } %>
<% if (IsModi) { %><input type="button" value="修改" onclick="var id=GridReadID($('#flexLayout'));if(id)CreateWindow('Content/Model_Layout/Modi.aspx?layoutid='+id,'修改布局','Content/Model_Layout/Modi.aspx?action=save&layoutid='+id,900,500,null,null,null,null,null,null,null,null,null,ModelLayoutPost)" /><% } %>
<% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flexLayout'),'Content/Model_Layout/Del.aspx')" /><% } %>
<% if (Type == Web.Model.Admin.Content.Model.TypeEnum.FormModel) { %><input type="button" value="前台代码" onclick="var id=GridReadID($('#flexLayout'));if(id)CreateWindow('System/UniversalFrom/Layout/Lists_WebView.aspx?ID='+id,'前台代码',null,800,500)" /><% } %>
<input type="button" value="返回" onclick="ModelBack(<%= (int)Type %>)" /></div>
<table id="flexLayout"></table>
<script type="text/javascript">$('#flexLayout').flexigrid({url:'<%= Request.Path %>?classid=<%= Server.UrlEncode(classid.ToString()) %>&modelID=<%= Server.UrlEncode(modelID.ToString()) %>&type=<%= Server.UrlEncode(catetype) %>',dataType:'json',colModel:[{display:'ID',name:'Id',width:50,sortable:true,align:'left'},{display:'角色',name:'RoleName',width:120,sortable:true,align:'left'},{display:'类型',name:'Type',width:90,sortable:true,align:'left',process:function(v){return {'0':'后台添加','1':'后台修改','2':'后台查看','3':'前台添加','4':'前台修改','5':'前台查看','10':'列表'}[v]||v;}},{display:'窗口高',name:'WinHeight',width:60,sortable:true,align:'left'},{display:'窗口宽',name:'WinWidth',width:60,sortable:true,align:'left'},{display:'可移动',name:'WinMove',width:60,sortable:true,align:'left'}],singleSelect:true,usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Content.Model_Layout.View(modelID, catetype, classid) %><% } %>
