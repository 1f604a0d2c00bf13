<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.FtpLog.Lists_View" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_View</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>Name: <%: flModel.Name %></p>
<p>addTime: <%: flModel.addTime %></p>
<p>ErrorMess: <%: flModel.ErrorMess %></p>
<div id="v_FtpContent"><%= flModel.FtpContent %></div>
</form>
</body></html>
