<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WorkFlow.Modi" %>
<% int level = int.Parse(Base.Fun.fun.IsZero(AuditLevel)); if (level < 1) level = 1; %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>工作流</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<table>
<tr><th align="right">名称：</th><td><input type="text" name="Title" value="<%: Title %>" size="40" /></td></tr>
<tr><th align="right">说明：</th><td><textarea name="Content" rows="3" cols="50"><%: Content %></textarea></td></tr>
<tr><th align="right">审核级数：</th><td><select name="AuditLevel" onchange="WorkFlowLevel(this.value)"><% for (int i = 1; i <= 9; i++) { %><option value="<%= i %>"<%= i == level ? " selected=\"selected\"" : "" %>><%= i %>级</option><% } %></select>
<label><input type="radio" name="AuditType" value="1"<%= AuditType != "0" ? " checked=\"checked\"" : "" %> />逐级审核</label> <label><input type="radio" name="AuditType" value="0"<%= AuditType == "0" ? " checked=\"checked\"" : "" %> />任一审核人审核</label>
<label><input type="checkbox" name="IsOpen" value="1"<%= IsOpen != "0" ? " checked=\"checked\"" : "" %> />启用</label></td></tr>
<%= Web.UI.Admin.System.Workflow.ViewRoleUser(id, level) %>
</table>
</form>
</body></html>
