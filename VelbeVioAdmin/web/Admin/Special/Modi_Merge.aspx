<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Modi_Merge" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Merge</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>源专题（合并后删除） <select name="YClassid"><% foreach (Web.Model.Admin.Special s in new Web.BLL.Admin.Special().ReadAllBasicList()) { %><option value="<%= s.SpecialId %>"><%: s.SpecialName %>（<%= s.SpecialId %>）</option><% } %></select></label></p>
<p><label>目标专题 <select name="MClassid"><% foreach (Web.Model.Admin.Special s in new Web.BLL.Admin.Special().ReadAllBasicList()) { %><option value="<%= s.SpecialId %>"><%: s.SpecialName %>（<%= s.SpecialId %>）</option><% } %></select></label></p>
</form>
</body></html>
