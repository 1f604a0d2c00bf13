<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Modi_Reduction" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>选择要还原的数据库</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="WebFileListReduction" method="post" action="">
<%= str %>
</form>
</body></html>
