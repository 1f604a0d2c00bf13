<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>模板名称 <input type="text" name="Title" value="<%: Title %>" /></label></p>
<p><label>附属于 <select name="ListID"><option value="0">无</option><% foreach (Web.Model.Admin.Tem.List m in new Web.BLL.Admin.Tem.List().ReadListNoID(classid, id)) { %><option value="<%: m.Id %>"<%= m.Id == listid ? " selected=\"selected\"" : "" %>><%: m.Title %></option><% } %></select></label> <label>生成文件名 <input type="text" name="FileName" value="<%: filename %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
</form>
</body></html>
