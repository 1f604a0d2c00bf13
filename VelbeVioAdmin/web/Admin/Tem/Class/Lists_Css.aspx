<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Lists_Css" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Css</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Tem/Class/Add_Css.aspx?ClassID=<%= ClassID %>','添加样式','Tem/Class/Add_Css.aspx?action=save&ClassID=<%= ClassID %>',700,500)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="var i=GridReadID('#flex1Css');if(i)CreateWindow('Tem/Class/Modi_Css.aspx?ClassID=<%= ClassID %>&FileName='+encodeURIComponent(i),'修改样式','Tem/Class/Modi_Css.aspx?action=save&ClassID=<%= ClassID %>&FileName='+encodeURIComponent(i),700,500);" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1Css'),'Tem/Class/Del_Css.aspx?ClassID=<%= ClassID %>')" /><% } %>
<% if (IsModi) { %><input type="button" value="设为默认" onclick="var i=GridReadID('#flex1Css');if(i)AjaxFun('Tem/Class/Operate_Css.aspx','ClassID=<%= ClassID %>&amp;FileName='+encodeURIComponent(i.split(',')[0]),' ',function(){$('#flex1Css').flexReload();})" /><% } %>
<input type="button" value="返回模板组" onclick="AjaxFun('Tem/Class/Lists.aspx','action=view',' ','.Rnr')" /></div>
<table id="flex1Css"></table>
<script type="text/javascript">$('#flex1Css').flexigrid({url:'<%= Request.Path %>?ID=<%= ClassID %>',dataType:'json',colModel:[{display:'序号',name:'ID',width:50,align:'left'},{display:'样式文件',name:'Name',width:200,align:'left'},{display:'默认',name:'IsDefault',width:60,align:'center',process:ShowTrueOrFalse}],title:'模板组全局样式（Template/目录/*.css，默认的一份合成 Style/all.Css）',usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.Class().ViewCssList(ClassID) %><% } %>