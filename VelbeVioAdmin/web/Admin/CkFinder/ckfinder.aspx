<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.CkFinder.ckfinder" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>ckfinder</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
</form>
</body></html>
