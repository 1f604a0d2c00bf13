<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Operate_Create" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Operate_Create</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<input type="hidden" name="Type" value="<%: Type %>" />
</form>
</body></html>
