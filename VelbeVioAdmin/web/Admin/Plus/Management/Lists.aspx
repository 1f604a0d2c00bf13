<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>插件管理</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<% if (IsType == "www") { %>
<div class="toolbar"><input type="button" value="已安装的插件" onclick="AjaxFun('Plus/Management/Lists.aspx','action=view',' ','.Rnr')" /></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?IsType=www',dataType:'json',colModel:[{display:'序号',name:'Id',width:40,align:'left'},{display:'名称',name:'Title',width:140,align:'left'},{display:'说明',name:'Content',width:260,align:'left'},{display:'版本',name:'Version',width:60,align:'left'},{display:'最低程序版本',name:'MinVer',width:80,align:'left'},{display:'数据库',name:'Sql',width:60,align:'left'},{display:'安装',name:'Down',width:60,align:'left',process:PlusDownLink}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
<% } else { %>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="安装插件" onclick="CreateWindow('Plus/Management/Add.aspx','安装插件','Plus/Management/Add.aspx?action=two',600,200)" /><input type="button" value="在线插件" onclick="AjaxFun('Plus/Management/Lists.aspx','action=view&IsType=www',' ','.Rnr')" /><% } %><input type="button" value="帮助" onclick="GridModiy($('#flex1'),'Plus/Management/Lists_Help.aspx','插件帮助',null,600,300)" /><input type="button" value="插入代码" onclick="PlusInsertCode($('#flex1'))" /><% if (IsModi) { %><input type="button" value="升级" onclick="var i=GridReadID($('#flex1'));if(i)AjaxFun('Plus/Management/Lists_Upgrade.aspx','id='+i,'正在检查升级，请稍候......')" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Plus/Management/Del.aspx')" /><% } %></div>
<table id="flex1"></table>
<script type="text/javascript">var PlusPathList = {<% foreach (Web.Model.Admin.Plus.Management m in new Web.BLL.Admin.Plus.Management().ReadList()) { %>'<%= m.ID %>':'<%= Base.Fun.JScript.htmltojavascriptNoD(m.Path) %>',<% } %>'':''};
$('#flex1').flexigrid({url:'<%= Request.Path %>?Title=<%= Server.UrlEncode(Title.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:40,sortable:true,align:'left'},{display:'名称',name:'Title',width:160,sortable:true,align:'left'},{display:'说明',name:'Content',width:300,sortable:true,align:'left'},{display:'版本',name:'Version',width:60,sortable:true,align:'left'},{display:'安装时间',name:'AddTime',width:140,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
<% } %>
</body></html>
<% } else { %><%= new Web.UI.Admin.Plus.Management().View(Title, IsType) %><% } %>
