<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><b><%: classname %></b> 的模板：<% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Tem/List/Add.aspx?classid=<%= classid %>','添加模板','Tem/List/Add.aspx?action=save&classid=<%= classid %>',600,400)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'Tem/List/Modi.aspx','修改模板','Tem/List/Modi.aspx?action=save',600,400)" />
<input type="button" value="HTML" onclick="GridModiy($('#flex1'),'Tem/List/Modiy_Html.aspx','模板 HTML','Tem/List/Modiy_Html.aspx?action=save',900,560)" />
<input type="button" value="CSS" onclick="GridModiy($('#flex1'),'Tem/List/Modi_Css.aspx','模板样式','Tem/List/Modi_Css.aspx?action=save',800,500)" />
<input type="button" value="预览参数" onclick="GridModiy($('#flex1'),'Tem/List/Modi_Setup.aspx','预览参数','Tem/List/Modi_Setup.aspx?action=save',500,260)" />
<input type="button" value="可视化编辑" onclick="var i=GridReadID('#flex1');if(i)TemFrameEdit('Tem/List/Modiy_Module.aspx?listid='+i.split(',')[0],'可视化编辑')" />
<input type="button" value="布局编辑" onclick="var i=GridReadID('#flex1');if(i)TemFrameEdit('Tem/List/Modi_shape.aspx?id='+i.split(',')[0],'布局编辑')" /><% } %>
<input type="button" value="预览" onclick="var i=GridReadID('#flex1');if(i)window.open('Tem/List/Lists_View.aspx?listid='+i.split(',')[0])" />
<input type="button" value="生成单页" title="模板生成到网站根目录下它的生成文件名，没有时为 目录名.html（如首页 index.html）" onclick="var i=GridReadID('#flex1');if(i)CreateHtml('action=index&id='+i.split(',')[0],1)" />
<input type="button" value="SQL时间" onclick="var i=GridReadID('#flex1');if(i)window.open('Tem/List/Modi_SqlTime.aspx?listid='+i.split(',')[0])" />
<% if (TemIsView) { %><input type="button" value="区块" onclick="var i=GridReadID('#flex1');if(i)AjaxFun('Tem/Tem/Lists.aspx','action=view&id='+i.split(',')[0],' ','.Rnr')" /><% } %>
<% if (SpreadIsView) { %><input type="button" value="扩展样式" onclick="var i=GridReadID('#flex1');if(i)AjaxFun('Tem/Spread/Lists.aspx','action=view&id='+i.split(',')[0],' ','.Rnr')" /><% } %>
<% if (IsAdd) { %><input type="button" value="另存为" onclick="GridModiy($('#flex1'),'Tem/List/Add_Other.aspx','模板另存为','Tem/List/Add_Other.aspx?action=save',500,260)" /><% } %>
<input type="button" value="导出" onclick="AjaxFun('Tem/List/Operate_Export.aspx','id=<%= classid %>','正在导出，请稍候...')" />
<% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/List/Del.aspx')" /><% } %>
<input type="button" value="模板组" onclick="AjaxFun('Tem/Class/Lists.aspx','action=view',' ','.Rnr')" /></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?listid=<%= Server.UrlEncode(listid.ToString()) %>&id=<%= classid %>',dataType:'json',colModel:[{display:'ID',name:'Id',width:50,sortable:true,align:'left'},{display:'Classid',name:'Classid',width:60,hide:true},{display:'目录',name:'Path',width:120,sortable:true,align:'left'},{display:'模板名称',name:'Title',width:200,sortable:true,align:'left'},{display:'不用全局样式',name:'isnoclasscss',width:90,align:'center',process:ShowTrueOrFalse},{display:'系统',name:'IsSys',width:50,align:'center',process:ShowTrueOrFalse},{display:'副本于',name:'title',width:120,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.BLL.Admin.Tem.List().View(Web.UI.Admin.System.SiteInfo.GetPageSize(), classid) %><% } %>