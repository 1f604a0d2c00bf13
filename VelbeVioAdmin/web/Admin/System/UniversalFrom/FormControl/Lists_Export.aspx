<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.FormControl.Lists_Export" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>导出数据</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>导出：<label><input type="radio" name="ExportType" value="0" checked="checked" />第 <input type="text" name="page" value="1" size="3" /> 页</label>
<label><input type="radio" name="ExportType" value="1" />前 <input type="text" name="num" value="100" size="4" /> 条</label>
<label><input type="radio" name="ExportType" value="2" />第1页至上面的页</label>
<label><input type="radio" name="ExportType" value="3" />上面的页及以后</label>
<% if (id.Length > 0) { %><label><input type="radio" name="ExportType" value="4" />选中的记录</label><input type="hidden" name="id" value="<%: id %>" /><% } %></p>
<fieldset><legend>字段</legend><ul style="list-style:none;margin:0;padding:0"><%= listr %></ul></fieldset>
</form>
</body></html>
