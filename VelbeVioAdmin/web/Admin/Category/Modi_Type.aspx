<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Modi_Type" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Type</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<p>栏目 <b><%: ClassName %></b></p>
<p><label>Type <select name="Type"><% foreach (var t in new[] { "0", "1", "2" }) { %><option value="<%= t %>"<%= t == Type ? " selected=\"selected\"" : "" %>><%= Web.Model.Admin.Category.TypeList[int.Parse(t)] %></option><% } %></select></label></p>
<p><label>ModelID <select name="ModelID"><option value="0"></option><%= Web.UI.Admin.Content.Model.GetModelOptions(ModelID) %></select></label></p>
</form>
</body></html>
