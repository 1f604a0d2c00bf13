<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Special/Add.aspx?parentid=<%= parentid %>','添加专题','Special/Add_Two.aspx?parentid=<%= parentid %>',500,260)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="var i=GridReadID('#flex1');if(i)CreateWindow('Special/Modi.aspx?SpecialId='+i,'修改专题','Special/Modi.aspx?action=save&SpecialId='+i,800,500);" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="var i=GridReadID('#flex1');if(i)Dialog.confirm('确定删除此专题及专题内的内容吗？',function(){AjaxFun('Special/Del.aspx','SpecialId='+i,' ',function(){$('#flex1').flexReload();});});" /><% } %></div>
<div id="v_ModelList"><%= ModelList %></div>
<div id="v_FParentid"><%= FParentid %></div>
<div id="v_ArtiIsView"><%= ArtiIsView %></div>
<div id="v_ArtiIsDel"><%= ArtiIsDel %></div>
<div id="v_IsCreate"><%= IsCreate %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?SpecialName=<%= Server.UrlEncode(SpecialName.ToString()) %>&parentid=<%= Server.UrlEncode(parentid.ToString()) %>',dataType:'json',colModel:[{display:'Specialid',name:'Specialid',width:120,sortable:true,align:'left'},{display:'OrderId',name:'OrderId',width:120,sortable:true,align:'left'},{display:'SpecialName',name:'SpecialName',width:120,sortable:true,align:'left'},{display:'Hits',name:'Hits',width:120,sortable:true,align:'left'},{display:'IsNavi',name:'IsNavi',width:120,sortable:true,align:'left'},{display:'IsRec',name:'IsRec',width:120,sortable:true,align:'left'},{display:'Type',name:'Type',width:120,sortable:true,align:'left'},{display:'ModelId',name:'ModelId',width:120,sortable:true,align:'left'},{display:'childnum',name:'childnum',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Special().View(parentid, SpecialName) %><% } %>