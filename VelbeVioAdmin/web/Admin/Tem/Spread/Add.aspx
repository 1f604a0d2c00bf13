<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>数据源 <select onchange="$('#CssParent').load('Tem/StyleModule/Lists_Option.aspx',{id:this.value})"><option value="">请选择</option><% foreach (Web.Model.Admin.Tem.Mdb m in new Web.DAL.Admin.Tem.Mdb().ReadlistAll()) { %><option value="<%= m.Id %>"><%: m.Title %>（<%: m.Shortname %>）</option><% } %></select></label>
<label>样式模块 <select name="CssParent" id="CssParent"></select></label></p>
<p><label>样式名（class） <input type="text" name="CssName" value="" /></label></p>
<p><label>CSS<br /><textarea name="CssContent" rows="12" cols="80" style="width:98%" onfocus="TextClickCss(this)"></textarea></label></p>
<input type="hidden" name="id" value="<%: id %>" />
</form>
</body></html>
