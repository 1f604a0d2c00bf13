<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Modi_Merge" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Merge</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>源栏目（合并后删除） <select name="YClassid"><%= cat.ViewOption(Base.Fun.Fetch.getpost("ClassID")) %></select></label></p>
<p><label>目标栏目 <select name="MClassid"><%= cat.ViewOption("") %></select></label></p>
</form>
</body></html>
