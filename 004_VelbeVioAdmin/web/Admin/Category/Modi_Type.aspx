<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Modi_Type" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Type</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<input type="hidden" name="ModelID" value="<%: ModelID %>" />
<input type="hidden" name="Type" value="<%: Type %>" />
<div id="v_ClassName"><%= ClassName %></div>
</form>
</body></html>
