<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>模板组：<b><%: classname %></b></p>
<p><label>模板名称 <input type="text" name="Title" value="" /></label></p>
<p><label>目录 <input type="text" name="Path" value="" /></label></p>
<p><label>附属于 <select name="Listid"><option value="0">无</option><% foreach (Web.Model.Admin.Tem.List m in new Web.BLL.Admin.Tem.List().ReadListNoID(classid, "0")) { %><option value="<%: m.Id %>"><%: m.Title %></option><% } %></select></label> <label>生成文件名（如 rss.xml） <input type="text" name="FileName" value="" /></label></p>
<input type="hidden" name="classid" value="<%: classid %>" />
</form>
</body></html>
