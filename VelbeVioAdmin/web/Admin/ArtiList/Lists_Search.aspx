<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Lists_Search" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Search</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<input type="hidden" name="ModelID" value="<%: ModelID %>" />
<input type="hidden" name="Type" value="<%: Type %>" />
<div id="v_SearchStrAll"><%= SearchStrAll %></div>
</body></html>
