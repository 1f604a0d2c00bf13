<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modiy_Html" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modiy_Html</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>模板 HTML<br /><textarea name="htmlcontent" id="htmlcontent" rows="24" cols="110" style="width:98%"><%= htmlcontent %></textarea></label></p>
<p><input type="button" value="标签代码" onclick="AjaxFun('Tem/Label/Lists_View.aspx','ListObj=1&amp;NavigateObj=1&amp;SeoObj=1&amp;IfObj=1&amp;ForObj=1&amp;ORObj=1',' ','#LabelList')" /> 点选标签插入到光标处。</p>
<div id="LabelList"></div>
<input type="hidden" name="id" value="<%: id %>" />
</form>
</body></html>
