<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_View" %>
<% string yid = Base.Fun.Fetch.getpost("yid"); Web.Model.Admin.Tem.StyleModule sm = Base.Fun.fun.pnumeric(yid) ? new Web.UI.Admin.Tem.StyleModule().View(yid) : null; Web.Model.Admin.Tem.Mdb md = sm == null ? null : new Web.UI.Admin.Tem.Mdb().View(sm.Mdbid); %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>样式模块效果</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="" onsubmit="StyleModuleViewShow();return false;">
<input type="hidden" name="id" value="<%: id %>" />
<input type="hidden" name="yid" value="<%: sm == null ? "" : sm.Id %>" />
<input type="hidden" name="ShortName" value="<%: md == null ? "" : md.Shortname %>" />
<p>样式模块：<b><%: sm == null ? "" : sm.Title %></b>（数据源 <%: md == null ? "" : md.Title %>），在模板中显示 5 条：</p>
<p class="ListViewTem">模板组 <select name="ClassId" id="ClassId" onchange="LoadChange(this,'Tem/List/Lists_Option.aspx?ListType=1','#ListId')"><option value="">请选择模板组</option><%= groupclass %></select>
模板 <select name="listid" id="ListId" onchange="LoadTemSpread('.ListViewTem #SpId',this.value)"><option value="">请选择模板</option><%= classlist %></select>
扩展样式 <select name="spid" id="SpId"><option value="">请选择扩展样式</option><%= temclass %></select>
<input type="submit" value="查看效果" /></p>
</form>
<iframe name="StyleModuleViewFrame" id="StyleModuleViewFrame" src="<%= url %>" style="width:100%;height:330px;border:1px solid #ccc"></iframe>
<script type="text/javascript">StyleModuleViewShow(true);</script>
</body></html>
