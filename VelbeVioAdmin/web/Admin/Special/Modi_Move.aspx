<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Modi_Move" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Move</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>移到专题 <select name="FSpecialid"><% foreach (Web.Model.Admin.Special s in new Web.BLL.Admin.Special().ReadAllBasicList()) { %><option value="<%= s.SpecialId %>"><%: s.SpecialName %>（<%= s.SpecialId %>）</option><% } %></select></label></p>
<input type="hidden" name="SpecialId" value="<%: SpecialId %>" />
</form>
</body></html>
