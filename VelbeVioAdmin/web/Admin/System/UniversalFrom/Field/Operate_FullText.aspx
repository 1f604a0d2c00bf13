<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Field.Operate_FullText" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>全文检索</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="modelID" value="<%: Request["modelID"] %>" />
<asp:Repeater ID="ColumnList" runat="server"><ItemTemplate><p><label><input type="checkbox" name="columnsID" value="<%# Eval("Name") %>"<%# Checked(Eval("IsFullTextIndexed").ToString()) %> /> <%# Eval("Name") %></label></p></ItemTemplate></asp:Repeater>
</form>
</body></html>
